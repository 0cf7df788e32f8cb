/*
 * Shows upload progress while SendReport runs; ErrorReporter sets the bar, percent label, status
 * text and button text through BeginInvoke. Its button, and closing the window, both end the
 * process.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlarmReporting {
    ////////////////////////////////////////
    // 送信進捗フォーム
    ////////////////////////////////////////
    public class ProgressForm : Form
    {
        private IContainer components;
        internal System.Windows.Forms.Label StatusLabel;
        internal System.Windows.Forms.ProgressBar ProgressBar;
        internal System.Windows.Forms.Label PercentLabel;
        internal System.Windows.Forms.Button CloseButton;

        ////////////////////////////////////////
        // コンストラクタ
        ////////////////////////////////////////
        internal ProgressForm()
        {
            // The Handle read after this call creates the window handle, so BeginInvoke calls from
            // the worker thread are accepted before the form is shown.
            InitializeComponent();
            // BeginInvokeを使えるようにハンドルを作成する
            IntPtr hWnd = this.Handle;
        }

        // 中止・閉じる
        private void CloseButtonClick(object sender, EventArgs e)
        {
            this.Visible = false;
            AppEnvironment.Exit(0);
        }

        // フォームを閉じる
        private void ProgressFormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive, and Exit then ends the process with code
            // 0.
            e.Cancel = true;
            this.Visible = false;
            AppEnvironment.Exit(0);
        }

        ////////////////////////////////////////
        // リソース
        ////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.StatusLabel = new System.Windows.Forms.Label();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.PercentLabel = new System.Windows.Forms.Label();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(10, 13);
            this.StatusLabel.Name = "label1";
            this.StatusLabel.Size = new System.Drawing.Size(142, 12);
            this.StatusLabel.TabIndex = 0;
            this.StatusLabel.Text = "エラー情報を送信しています...";
            // 
            // progressBar1
            // 
            this.ProgressBar.Location = new System.Drawing.Point(12, 28);
            this.ProgressBar.Name = "progressBar1";
            this.ProgressBar.Size = new System.Drawing.Size(260, 20);
            this.ProgressBar.TabIndex = 1;
            // 
            // label2
            // 
            this.PercentLabel.Location = new System.Drawing.Point(243, 13);
            this.PercentLabel.Name = "label2";
            this.PercentLabel.Size = new System.Drawing.Size(30, 12);
            this.PercentLabel.TabIndex = 2;
            this.PercentLabel.Text = "0%";
            this.PercentLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button1
            // 
            this.CloseButton.Location = new System.Drawing.Point(197, 54);
            this.CloseButton.Name = "button1";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "中止";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // ERP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 88);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.PercentLabel);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.StatusLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(300, 125);
            this.Name = "ERP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "緊急地震速報アラーム+";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
