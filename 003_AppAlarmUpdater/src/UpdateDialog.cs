using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.AlarmUpdater {
	// バージョン選択画面
	class UpdateDialog : Form {
		internal Label StatusLabel;
		internal ListBox VersionList;
		internal TextBox DetailsText;
		internal Label TargetLabel;
		internal Button UpdateButton;
		internal Button QuitButton;

		Action<int> on_select;
		Action on_confirm, on_cancel, on_dismiss;

		public UpdateDialog(Action<int> select, Action confirm, Action cancel, Action dismiss) {
			on_select = select;
			on_confirm = confirm;
			on_cancel = cancel;
			on_dismiss = dismiss;
			InitializeComponent();
			// 表示前に作業スレッドから BeginInvoke されるのでハンドルを作成する
			IntPtr hWnd = this.Handle;
		}

		// 選んだ版の情報は通信するので別スレッドで取得する
		void VersionListSelectedIndexChanged(object sender, EventArgs e) {
			if(VersionList.SelectedIndex >= 0)
				on_select.BeginInvoke(VersionList.SelectedIndex, on_select.EndInvoke, null);
		}

		void UpdateButtonClick(object sender, EventArgs e) {
			on_confirm();
		}

		void QuitButtonClick(object sender, EventArgs e) {
			on_cancel();
		}

		void UpdateDialogClosing(object sender, FormClosingEventArgs e) {
			on_dismiss();
		}

		void InitializeComponent() {
			this.StatusLabel = new Label();
			this.VersionList = new ListBox();
			this.DetailsText = new TextBox();
			this.TargetLabel = new Label();
			this.UpdateButton = new Button();
			this.QuitButton = new Button();
			this.SuspendLayout();

			this.StatusLabel.AutoSize = true;
			this.StatusLabel.Location = new Point(12, 12);

			this.VersionList.Location = new Point(12, 32);
			this.VersionList.Size = new Size(456, 80);
			this.VersionList.TabIndex = 0;
			this.VersionList.SelectedIndexChanged += new EventHandler(this.VersionListSelectedIndexChanged);

			this.DetailsText.Location = new Point(12, 120);
			this.DetailsText.Size = new Size(456, 160);
			this.DetailsText.Multiline = true;
			this.DetailsText.ReadOnly = true;
			this.DetailsText.ScrollBars = ScrollBars.Vertical;
			this.DetailsText.TabIndex = 1;

			this.TargetLabel.AutoSize = true;
			this.TargetLabel.Location = new Point(12, 292);

			this.UpdateButton.Location = new Point(288, 287);
			this.UpdateButton.Size = new Size(95, 25);
			this.UpdateButton.TabIndex = 2;
			this.UpdateButton.Text = "アップデート";
			this.UpdateButton.Enabled = false;
			this.UpdateButton.Click += new EventHandler(this.UpdateButtonClick);

			this.QuitButton.Location = new Point(389, 287);
			this.QuitButton.Size = new Size(80, 25);
			this.QuitButton.TabIndex = 3;
			this.QuitButton.Text = "キャンセル";
			this.QuitButton.Click += new EventHandler(this.QuitButtonClick);

			this.ClientSize = new Size(480, 324);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.VersionList);
			this.Controls.Add(this.DetailsText);
			this.Controls.Add(this.TargetLabel);
			this.Controls.Add(this.UpdateButton);
			this.Controls.Add(this.QuitButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "緊急地震速報アラーム+ アップデート";
			this.FormClosing += new FormClosingEventHandler(this.UpdateDialogClosing);
			this.ResumeLayout(false);
		}
	}
}
