/*
 * Asks the user whether to send the error report. Submit hides the form and runs the callback
 * supplied by ErrorReporter asynchronously through the delegate's BeginInvoke. Declining, or
 * closing the window, ends the process with exit code 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlarmReporting {
    ////////////////////////////////////////
    // 送信確認フォーム
    ////////////////////////////////////////
    public class ErrorForm : Form
    {
        private SubmitCallback submitCallback;
        private IContainer components;
        internal System.Windows.Forms.Label MessageLabel;
        internal System.Windows.Forms.Label DetailLabel;
        internal System.Windows.Forms.Button SubmitButton;
        internal System.Windows.Forms.Button DoNotSendButton;
        internal System.Windows.Forms.Label PsLabel;
        internal System.Windows.Forms.Label InfoLabel;

        ////////////////////////////////////////
        // コンストラクタ
        ////////////////////////////////////////
        public ErrorForm(SubmitCallback callback)
        {
            InitializeComponent();
            // BeginInvokeを使えるようにハンドルを作成する
            IntPtr hWnd = this.Handle;
            // The Handle read just above forces the window handle to exist, so ErrorReporter can
            // BeginInvoke onto this form before it has ever been shown.
            submitCallback = callback;
        }

        // 送信しない
        private void CancelClick(object sender, EventArgs e)
        {
            this.Visible = false;
            AppEnvironment.Exit(0);
        }

        // 送信する
        private void SubmitClick(object sender, EventArgs e)
        {
            this.Visible = false;
            // The callback runs on a thread-pool thread, which keeps the UI thread free to update
            // the progress form; SubmitCompleted is called when the callback returns.
            submitCallback.BeginInvoke(new AsyncCallback(SubmitCompleted), null);
        }

        // フォームを閉じる
        private void ErrorFormClosing(object sender, FormClosingEventArgs e)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorForm));
            this.MessageLabel = new System.Windows.Forms.Label();
            this.DetailLabel = new System.Windows.Forms.Label();
            this.SubmitButton = new System.Windows.Forms.Button();
            this.DoNotSendButton = new System.Windows.Forms.Button();
            this.PsLabel = new System.Windows.Forms.Label();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // 
            // label_msg1
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.Location = new System.Drawing.Point(12, 12);
            this.MessageLabel.Name = "label_msg1";
            this.MessageLabel.Size = new System.Drawing.Size(154, 12);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "予期せぬエラーが発生しました。";
            // 
            // label_msg2
            // 
            this.DetailLabel.AutoSize = true;
            this.DetailLabel.Location = new System.Drawing.Point(12, 27);
            this.DetailLabel.Name = "label_msg2";
            this.DetailLabel.Size = new System.Drawing.Size(258, 12);
            this.DetailLabel.TabIndex = 2;
            this.DetailLabel.Text = "品質改善のため、エラー情報の送信にご協力ください。";
            // 
            // button_submit
            // 
            this.SubmitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmitButton.Location = new System.Drawing.Point(139, 79);
            this.SubmitButton.Name = "button_submit";
            this.SubmitButton.Size = new System.Drawing.Size(140, 25);
            this.SubmitButton.TabIndex = 4;
            this.SubmitButton.Text = "エラー情報を送信する";
            this.SubmitButton.UseVisualStyleBackColor = true;
            this.SubmitButton.Click += new System.EventHandler(this.SubmitClick);
            // 
            // button_cancel
            // 
            this.DoNotSendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DoNotSendButton.Location = new System.Drawing.Point(285, 79);
            this.DoNotSendButton.Name = "button_cancel";
            this.DoNotSendButton.Size = new System.Drawing.Size(80, 25);
            this.DoNotSendButton.TabIndex = 5;
            this.DoNotSendButton.Text = "送信しない";
            this.DoNotSendButton.UseVisualStyleBackColor = true;
            this.DoNotSendButton.Click += new System.EventHandler(this.CancelClick);
            // 
            // label_ps
            // 
            this.PsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PsLabel.AutoSize = true;
            this.PsLabel.Location = new System.Drawing.Point(12, 62);
            this.PsLabel.Name = "label_ps";
            this.PsLabel.Size = new System.Drawing.Size(85, 12);
            this.PsLabel.TabIndex = 6;
            this.PsLabel.Text = "が送信されます。";
            // 
            // label1
            // 
            this.InfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.InfoLabel.AutoSize = true;
            this.InfoLabel.Location = new System.Drawing.Point(12, 47);
            this.InfoLabel.Name = "label1";
            this.InfoLabel.Size = new System.Drawing.Size(354, 12);
            this.InfoLabel.TabIndex = 7;
            this.InfoLabel.Text = "なお、環境情報(OS)と停止原因、設定ファイル(個人情報は削除されます)";
            // 
            // ER
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(375, 114);
            this.Controls.Add(this.InfoLabel);
            this.Controls.Add(this.PsLabel);
            this.Controls.Add(this.DoNotSendButton);
            this.Controls.Add(this.SubmitButton);
            this.Controls.Add(this.DetailLabel);
            this.Controls.Add(this.MessageLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ER";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "緊急地震速報アラーム+";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        // 送信処理の完了
        private void SubmitCompleted(IAsyncResult result)
        {
            // EndInvoke completes the asynchronous call, and an exception thrown by the callback
            // is rethrown here on the thread-pool thread.
            submitCallback.EndInvoke(result);
        }

        public delegate void SubmitCallback();
    }
}
