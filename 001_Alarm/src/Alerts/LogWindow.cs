/*
 * Shows text lines in a read-only multiline box and keeps them scrolled to the end. Any thread can
 * queue lines with AppendLine and then call RequestRefresh, which runs the current refresh
 * delegate on the UI thread. The first refresh clears the box, writes one line and switches the
 * delegate to RefreshAppend, which drains the queue and trims the oldest lines once a length cap
 * is passed. Closing by the user only hides the window, a finished resize reports the bounds
 * through a callback, and Ctrl+arrow keys jump between header-marked blocks in the text.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace Alerts
{
	/// <summary>
	/// Heartアプリケーションフォーム
	/// </summary>
	public class LogWindow : Form
	{
		public delegate void RefreshAction();

		/// <summary>
		/// Starts as RefreshFirst and becomes RefreshAppend after the first line is written, so
		/// RequestRefresh needs no branching of its own.
		/// </summary>
		RefreshAction refreshAction;
		object syncRoot;

		//
		//処理実行デリゲート
		//
		public delegate void SaveBoundsCallback(Point location, Size size);
		SaveBoundsCallback saveBounds;

		ConcurrentQueue<string> pendingLines;
		/// <summary>
		/// CompareExchange moves state from StateInitial to StateRunning only once, so the box is
		/// cleared at most once.
		/// </summary>
		const int StateInitial = 1;
		const int StateRunning = 0;
		int state = StateInitial;
		int maxTextLength = 32000;

		private TextBox textBox;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// リソースをクリーンアップする
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogWindow));
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox.Size = new System.Drawing.Size(404, 382);
			this.textBox.TabIndex = 0;
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
			// 
			// WMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(404, 382);
			this.Controls.Add(textBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WMain";
			this.Text = "緊急地震速報アラーム+";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogWindow_FormClosing);
			this.ResizeEnd += new System.EventHandler(this.LogWindow_ResizeEnd);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LogWindow(SaveBoundsCallback callback)
		{
			InitializeComponent();
			// Reading Handle creates the window handle now, so InvokeRequired and BeginInvoke work
			// before the form is first shown.
			IntPtr handle = this.Handle;
			// A separating space is added only when TitleSuffix is not empty.
			this.Text = Application.ProductName + " v " + Application.ProductVersion + " " + AppEnvironment.TitleEdition + (AppEnvironment.TitleSuffix != "" ? " " : "") + AppEnvironment.TitleSuffix;
			pendingLines = new ConcurrentQueue<string>();
			refreshAction = RefreshFirst;
			syncRoot = new object();
			saveBounds = callback;
		}

		public void AppendLine(string line)
		{
			// Only queues the line; nothing reaches the box until RequestRefresh is called.
			pendingLines.Enqueue(line);
		}

		public void RequestRefresh()
		{
			if (this.InvokeRequired)
			{
				// The delegate value is read at call time and the UI thread runs it later; the
				// caller does not wait for it.
				IAsyncResult result = this.BeginInvoke(refreshAction);
			}
			else
			{
				refreshAction();
			}
		}

                private void ScrollCaret()
                {
                        textBox.SelectionStart = textBox.Text.Length;
                        textBox.ScrollToCaret();
                }

                private void OnSaveBoundsCompleted(IAsyncResult result)
                {
                        saveBounds.EndInvoke(result);
                }

                private void RefreshFirst()
                {
                        string line = "";

                        // ★テキストボックスの拡張（青空地震計(EqMon script) アラーム＆避難誘導） 緊急地震速報の履歴 ＆ 内容を表示
                        if (!pendingLines.IsEmpty && Interlocked.CompareExchange(ref state, StateRunning, StateInitial) == StateInitial)
                        {
                                textBox.Text = ""; //　★テキストボックスを初期化
                                try
                                {
                                        if (pendingLines.TryDequeue(out line)) textBox.AppendText(line); //　★テキストボックスの末尾にイベントを追記
                                        // ★ここまで変更
                                        refreshAction = RefreshAppend;
                                }
                                catch (Exception) { }
                        }

                        ScrollToEnd();
                        // Once the delegate has been switched, this calls RefreshAppend for any
                        // lines still queued, so they are added in the same pass.
                        if (pendingLines.Count > 0) refreshAction();
                }
		/// <summary>
		/// アプリケーションUIスレッド更新
		/// </summary>
		private void RefreshAppend()
		{
			string line;

			// ★テキストボックスの拡張（青空地震計(EqMon script) アラーム＆避難誘導） 緊急地震速報の履歴 ＆ 内容を表示
			while (true)
			{
				try
				{
					// The "\r\n" goes before each line, so lines are separated with no trailing
					// line break.
					if (pendingLines.TryDequeue(out line)) textBox.AppendText("\r\n" + line); //　★テキストボックスの末尾にイベントを追記
					else break;
				}
				catch (Exception) { break; }
			}

			// ★古い順のイベントを切り捨てる
                        if (textBox.MaxLength > 0)
                        {
                                // The limit is the smaller of MaxLength and maxTextLength. For
                                // example, with MaxLength 32767 and maxTextLength 32000 the limit
                                // is 32000.
                                int limit = textBox.MaxLength > maxTextLength ? maxTextLength : textBox.MaxLength;
                                // Each pass drops the first line and its "\r\n". For example, at
                                // 32050 characters with a 100-character first line, 102 characters
                                // go and 31948 remain.
                                while (textBox.TextLength > limit)
                                {
                                        int lineEnd = textBox.Text.IndexOf("\r\n");
                                        // Text with no "\r\n" cannot be trimmed, so it stays even
                                        // if it is over the limit.
                                        if (lineEnd == -1) { break; }
                                        textBox.Text = textBox.Text.Substring(lineEnd + "\r\n".Length);
                                }
                        }
                        // ★ここまで追加

                        ScrollToEnd();
                }

		public void ScrollToEnd()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke((MethodInvoker)this.ScrollCaret);
			}
			else
			{
				textBox.SelectionStart = textBox.Text.Length;
				textBox.ScrollToCaret();
			}
		}

		/// <summary>
		/// フォーム閉じるイベント
		/// </summary>
		private void LogWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			switch (e.CloseReason)
			{
			  // Only a user close is cancelled and turned into a hide; other close reasons let the
			  // form close.
			  case CloseReason.UserClosing:
				e.Cancel = true;
				this.Visible = false;
				break;
			}
		}

		/// <summary>
		/// リサイズイベント
		/// </summary>
		private void LogWindow_ResizeEnd(object sender, EventArgs e)
		{
			// sender is this form. The callback runs asynchronously, and OnSaveBoundsCompleted
			// calls EndInvoke when it finishes.
			saveBounds.BeginInvoke(((LogWindow)sender).Location, ((LogWindow)sender).Size, OnSaveBoundsCompleted, null);
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs args)
		{
			// ★テキストボックスの拡張（青空地震計(EqMon script) アラーム＆避難誘導） 緊急地震速報の履歴 ＆ 内容を表示
			// ctrl + ↑（上） / ctrl + ↓（下） / ctrl + alt + ↑（上） / ctrl + alt + ↓（下）のキーで、情報毎にスクロールする
			if (args.KeyCode == Keys.Up && (args.Modifiers & Keys.Control) == Keys.Control)
			{
				textBox.ScrollToCaret();
				string text = textBox.Text;
				int caret = textBox.SelectionStart;
				// LastIndexOf searches backward from the caret for the nearest warning header and
				// the nearest drill header.
				int warningStart = text.LastIndexOf("-------------------------------------------------------\r\n\u3000緊急地震速報", caret);
				int drillStart = text.LastIndexOf("-------------------------------------------------------\r\n\u3000[訓練", caret);
				if ((args.Modifiers & Keys.Alt) == Keys.Alt)
				{
					if (warningStart > -1)
					{
						textBox.SelectionStart = warningStart;
						textBox.ScrollToCaret();
					}
				}
				else
				{
					int target = -1;
					// Picks whichever header starts later, the one closest above the caret. The
					// two are equal only when both are -1, and then nothing moves.
					if (warningStart > drillStart) target = warningStart;
					else if (warningStart < drillStart) target = drillStart;

					if (target > -1)
					{
						textBox.SelectionStart = target;
						textBox.ScrollToCaret();
					}
				}
			}
			else if (args.KeyCode == Keys.Down && (args.Modifiers & Keys.Control) == Keys.Control)
			{
				textBox.ScrollToCaret();
				string text = textBox.Text;
				int caret = textBox.SelectionStart;
				// Starting one character past the caret keeps a header right at the caret from
				// matching again.
				int searchFrom = caret < text.Length ? caret + 1 : caret;
				int warningStart = text.IndexOf("-------------------------------------------------------\r\n\u3000緊急地震速報", searchFrom);
				int drillStart = text.IndexOf("-------------------------------------------------------\r\n\u3000[訓練", searchFrom);
				int warningEnd = warningStart > -1 ? text.IndexOf("-----------------------------------------緊急地震速報--", warningStart) : -1;
				int drillEnd = drillStart > -1 ? text.IndexOf("-----------------------------------[訓練]緊急地震速報--", drillStart) : -1;
				if ((args.Modifiers & Keys.Alt) == Keys.Alt)
				{
					if (warningStart > -1 && warningEnd > -1)
					{
						// Scrolls first to a point past the block's end marker and then back to
						// its header, so the end of the block is brought into view before its
						// start.
						textBox.SelectionStart = warningEnd + 49;
						textBox.ScrollToCaret();
						textBox.SelectionStart = warningStart;
						textBox.ScrollToCaret();
					}
				}
				else
				{
					if (warningStart < 0 && drillStart < 0) return;
					// Moves to the warning block when it comes before any drill header, but only
					// if its end marker was found.
					if ((drillStart < 0 || warningStart < drillStart) && warningEnd > -1)
					{
						textBox.SelectionStart = warningEnd + 49;
						textBox.ScrollToCaret();
						textBox.SelectionStart = warningStart;
						textBox.ScrollToCaret();
					}
					else if ((warningStart < 0 || warningStart > drillStart) && drillEnd > -1)
					{
						textBox.SelectionStart = drillEnd + 47;
						textBox.ScrollToCaret();
						textBox.SelectionStart = drillStart;
						textBox.ScrollToCaret();
					}
				}
			}
			// ★ここまで追加
		}
	}
}
