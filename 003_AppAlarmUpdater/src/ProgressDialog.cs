using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.AlarmUpdater {
	// 更新の進捗画面
	class ProgressDialog : Form {
		internal Label FileStatusLabel;
		internal ProgressBar Progress;
		internal Label PercentLabel;
		internal TextBox LogText;
		internal Button LaunchButton;
		internal Button CloseButton;

		Action on_launch, on_close, on_shutdown;

		public ProgressDialog(Action launch, Action close, Action shutdown) {
			on_launch = launch;
			on_close = close;
			on_shutdown = shutdown;
			InitializeComponent();
			// 表示前に作業スレッドから BeginInvoke されるのでハンドルを作成する
			IntPtr hWnd = this.Handle;
		}

		// @brief ログの末尾を表示する
		public void ScrollLogToEnd() {
			LogText.SelectionStart = LogText.Text.Length;
			LogText.ScrollToCaret();
		}

		void LaunchButtonClick(object sender, EventArgs e) {
			on_launch();
		}

		void CloseButtonClick(object sender, EventArgs e) {
			on_close();
		}

		void ProgressDialogClosing(object sender, FormClosingEventArgs e) {
			on_shutdown();
		}

		void InitializeComponent() {
			this.FileStatusLabel = new Label();
			this.Progress = new ProgressBar();
			this.PercentLabel = new Label();
			this.LogText = new TextBox();
			this.LaunchButton = new Button();
			this.CloseButton = new Button();
			this.SuspendLayout();

			this.FileStatusLabel.AutoSize = true;
			this.FileStatusLabel.Location = new Point(12, 12);

			this.PercentLabel.Location = new Point(418, 12);
			this.PercentLabel.Size = new Size(50, 15);
			this.PercentLabel.Text = "0%";
			this.PercentLabel.TextAlign = ContentAlignment.TopRight;

			this.Progress.Location = new Point(12, 32);
			this.Progress.Size = new Size(456, 20);

			this.LogText.Location = new Point(12, 60);
			this.LogText.Size = new Size(456, 150);
			this.LogText.Multiline = true;
			this.LogText.ReadOnly = true;
			this.LogText.ScrollBars = ScrollBars.Vertical;

			this.LaunchButton.Location = new Point(288, 218);
			this.LaunchButton.Size = new Size(95, 25);
			this.LaunchButton.Text = "アラームを起動";
			this.LaunchButton.Enabled = false;
			this.LaunchButton.Click += new EventHandler(this.LaunchButtonClick);

			this.CloseButton.Location = new Point(389, 218);
			this.CloseButton.Size = new Size(80, 25);
			this.CloseButton.Text = "中止";
			this.CloseButton.Click += new EventHandler(this.CloseButtonClick);

			this.ClientSize = new Size(480, 255);
			this.Controls.Add(this.FileStatusLabel);
			this.Controls.Add(this.PercentLabel);
			this.Controls.Add(this.Progress);
			this.Controls.Add(this.LogText);
			this.Controls.Add(this.LaunchButton);
			this.Controls.Add(this.CloseButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "緊急地震速報アラーム+ アップデート";
			this.FormClosing += new FormClosingEventHandler(this.ProgressDialogClosing);
			this.ResumeLayout(false);
		}
	}
}
