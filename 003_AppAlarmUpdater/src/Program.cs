/*
 * Runs a single-instance updater that fetches a release list from an update server and lets the
 * user pick a version. It then waits until the alarm executable can be opened for writing,
 * downloads a zip package and extracts it over the program directory. Main takes a named mutex,
 * reads the command-line mode and builds an Updater. The Updater is driven by a state field
 * guarded by work_lock, which the dialog callbacks and short-lived background worker threads both
 * read and change. Any unhandled exception writes a log, shows a message box, starts a helper
 * program and exits with status 1.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Ionic.Zip;

namespace App.AlarmUpdater {
	// メインクラス
	static class Program {
		// 通信オブジェクト
		public static IpcClient Client;

		// ロジックオブジェクト
		public static Updater ActiveUpdater;

		// 更新後継続するか
		public static bool ContinueMode;

		// アップデーター自身の更新か
		public static bool UpdaterUpdateMode;

		// プロセスチェック用Mutex
		private static Mutex mutex;

		// @brief メイン
		[STAThread]
		static void Main(string[] args) {
			// Both handlers lead into Crash, so exceptions on the UI thread and on any other
			// thread end the same way.
			Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);

			// アプリケーションを実行する
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// The named mutex lets one updater run at a time; a second instance waits up to 5000
			// ms for it and quits silently if it still cannot acquire it. An
			// AbandonedMutexException is swallowed because WaitOne grants ownership to the caller
			// in that case, so the run continues as if acquired.
			mutex = new Mutex(false, "eewa_v3_alarm_update");
			try {
				if(!mutex.WaitOne(5000, false))
					return; // 5秒経っても実行中であれば起動できなかったことにする。
			} catch(AbandonedMutexException) { }

			// Paths are set up before anything below reads AppPaths, including the crash log path
			// used by Crash.
			AppPaths.Initialize();

			// 通信クラスのインスタンスを作る
			Client = new IpcClient(OnMessageReceived);

			// 引数チェック
			if(args.Length >= 1) {
				// Only the first argument is examined. -updateupdater switches to temporary paths
				// and passes StartupMode.un_needed to StartupGate. -continue skips StartupGate and
				// starts the worker at once. Any other value leaves both flags false.
				switch(args[0]) {
				case "-updateupdater":
					UpdaterUpdateMode = true;
					AppPaths.SetUpTempPaths();
					break;

				case "-continue":
					ContinueMode = true;
					break;
				}
			}

			// ロジッククラスの初期化
			ActiveUpdater = new Updater(ContinueMode, (UpdaterUpdateMode) ? StartupGate.StartupMode.un_needed : StartupGate.StartupMode.unknown);

			// UIクラスの起動
			Application.Run();

			// Application.Run has no main form, so it returns only if the message loop is told to
			// exit; the named mutex is then released and closed so another updater can acquire it.
			try {
			}
			finally {
				mutex.ReleaseMutex();
				mutex.Close();
			}
		}
		// @brief アプリケーションのスレッド例外を管理する
		public static void OnThreadException(object sender, ThreadExceptionEventArgs ex) {
			Crash(ex.Exception);
		}
		// @brief アプリケーションの例外を管理する
		public static void OnUnhandledException(object sender, UnhandledExceptionEventArgs ex) {
			// ExceptionObject is cast to Exception because Crash reads its StackTrace, ToString
			// and Message.
			Crash((Exception) ex.ExceptionObject);
		}
		// @brief アプリケーションの異常を管理する
		private static void Crash(Exception ex) {
			// Every reporting step sits inside a catch-all, so a failure while logging or starting
			// the helper still reaches Exit(1).
			try {
				if(!Directory.Exists(AppPaths.StartupPath))
					Directory.CreateDirectory(AppPaths.StartupPath);

				// The log is opened with append set to false, so each crash overwrites the
				// previous log instead of adding to it.
				using(StreamWriter sw = new StreamWriter(AppPaths.StartupPath + Path.DirectorySeparatorChar + "error_alarm_update.log", false)) {
					sw.WriteLine("------------------------------------------------");
					sw.WriteLine(string.Format("Execption {0}", DateTime.Now.ToString()));
					sw.WriteLine(ex.StackTrace);
					sw.WriteLine("------------------------------------------------");
					sw.WriteLine(ex.ToString());
					sw.WriteLine("------------------------------------------------");
				}

				MessageBox.Show("アプリケーション例外が発生しました。\n\n" + ex.Message, "緊急地震速報アラーム+ エラー", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

				// In updater-update mode the helper receives the extra argument tmp; otherwise it
				// receives alarm_update followed by a trailing space.
				if(UpdaterUpdateMode) {
					Process.Start(Path.Combine(AppPaths.ProgramDirectory, "alarm_crp.exe"), "alarm_update tmp");
				} else {
					Process.Start(Path.Combine(AppPaths.ProgramDirectory, "alarm_crp.exe"), "alarm_update ");
				}
			} catch(Exception) { }

			// Environment.Exit ends the whole process at once, including any background worker
			// thread.
			Exit(1);
		}

		// @brief 受信したメッセージをロジックに渡す
		public static void OnMessageReceived(string msg) {
			// Messages that arrive before the Updater is assigned are dropped.
			if(ActiveUpdater != null) {
				ActiveUpdater.ReceiveMessage(msg);
			}
		}

		// @brief 終了する
		public static void Exit(int status) {
			// Every exit path in this program, normal or crash, ends here, and the call does not
			// return.
			Environment.Exit(status);
		}
	}

	// ロジッククラス
	class Updater {
		// ロジック管理
		StartupGate logic_mgr;

		// UI管理
		UpdateDialog ui_vermgr;
		/// <summary>
		/// ui_vermgr shows the release list and notes, and ui_instmgr shows download and extraction
		/// progress. Worker threads only touch them through BeginInvoke or Invoke.
		/// </summary>
		ProgressDialog ui_instmgr;

		// 設定クラス
		public AlarmReporting.ConfigReader Config;

		// スレッド実行時ロック
		object work_lock;

		// 動作状態
		UpdateState work_state;

		// 通信用
		WebClient wc;

		// 更新情報
		ReleaseList releases;

		// ダウンロード対象
		int target;

		// 更新情報URL
		string update_info_request;

		// 更新情報の問い合わせID
		string download_request;

		// エラーメッセージ
		string error_message;

		// エラーの補足
		string error_detail;

		// @brief パラメータ指定コンストラクタ
		public Updater(bool is_continue, StartupGate.StartupMode mode) {
			// ロジック開始前に初期化しておくこと
			work_lock = new object();
			// Start2 is the entry state: the first WorkerMain pass fetches update information.
			work_state = UpdateState.Start2;
			// Config supplies the proxy setting that every WebClient below applies.
			Config = AlarmReporting.SettingsLoader.Load();
			// Before each risky step, the error strings are overwritten with that step's text, so
			// InfoError and Failed show the message of the step that threw.
			error_message = "";
			error_detail = "";

			// メッセージ処理用
			ui_vermgr	 = new UpdateDialog(
			SelectVersion,
			Confirm,
			Cancel,
			Dismiss);

			// Each dialog receives delegates back into this object. Callbacks that read work_state
			// do so while holding work_lock.
			ui_instmgr = new ProgressDialog(
				LaunchAlarm,
				HandleClose,
				Shutdown
			);

			// With -continue the version check is skipped and a worker starts at Start2 right
			// away; otherwise StartupGate reports its result through OnStartupResult.
			if(is_continue) {
				// チェックしない
				StartWorker();
			} else {
				// 最新が入っているか調べる
				logic_mgr = new StartupGate(mode, OnStartupResult);
				logic_mgr.Run();
			}
		}


		// @brief バージョン確認ロジック終了UIメソッド
		public void OnStartupResult(StartupGate.StartupResult ret) {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);

			// Only newest starts the worker. redo, already_up and manual_required end the process
			// with status 0. Any other result value does nothing here.
			switch(ret) {
			case StartupGate.StartupResult.newest:
				StartWorker();
				break;

			case StartupGate.StartupResult.redo:
			case StartupGate.StartupResult.already_up:
			case StartupGate.StartupResult.manual_required:
				Program.Exit(0);
				break;
			}
		}

		// @brief バージョン選択UIメソッド
		public void SelectVersion(int num) {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			// The blocking HTTP request below runs while holding work_lock, so Confirm, Cancel and
			// the other callbacks wait until it finishes.
			lock(work_lock) {
				// target is stored whatever the state is; the WaitingForAlarmExit step later uses
				// it to pick the package version.
				target = num;
				switch(work_state) {
				case UpdateState.Start2:
				case UpdateState.VersionFetched:
					try {
						string release_notes = "";
						// Any earlier download folder is removed before the notes are fetched.
						if(Directory.Exists(AppPaths.DownloadDirectory))
							Directory.Delete(AppPaths.DownloadDirectory, true);
						// 「バージョン情報取得中にエラーが発生しました。」
						error_message = "バージョン情報取得中にエラーが発生しました。";
						// Setting TopMost to true and then false brings the dialog to the front
						// without leaving it always on top.
						ui_vermgr.BeginInvoke(new MethodInvoker(() => {
							ui_vermgr.TopMost = true;
							ui_vermgr.TopMost = false; // 無理やり持ってくる
						}));

						using(WebClient wc = new WebClient()) {
							wc.Headers.Add("user-agent", "eewa2_updater v" + Application.ProductVersion);
							wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
							wc.Proxy = WebRequest.GetSystemWebProxy();
							// The system proxy is the default; when the configured server is
							// enabled, its address and port replace it.
							if(Config.Server.Enabled) {
								wc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
							}

							// The query carries the chosen version's full string, the OS, the
							// architecture, the hardware id as UTF-8 bytes in Base64, the updater
							// version and the id obtained in Start2. It needs update_info_request,
							// download_request and releases to have been set by Start2. If they
							// were not, or num is out of range, the exception ends up in
							// InfoError.
							using(Stream st = wc.OpenRead(update_info_request + "?mode=select&target=" + releases.Entries[num].Version.ToFullString() + "&os=" + AppPaths.OsName + "&arc=" + AppPaths.Architecture + "&uniq=" + Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(AppPaths.HardwareId)) + "&ver=" + AppPaths.ProductVersionInfo.ToFullString() + "&id=" + download_request))
							using(StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8)) {
								// Newlines become CRLF so the multi-line text box shows the line
								// breaks.
								release_notes = sr.ReadToEnd().Replace("\n", "\r\n").Trim(AppPaths.TrimChars); // \nをcrnlに
							}
						}

						ui_vermgr.BeginInvoke(new MethodInvoker(() => {
							ui_vermgr.DetailsText.Text = release_notes;
							ui_vermgr.TargetLabel.Text = string.Format("v {0} にアップデートします。", releases.Entries[num].Version.ToDisplayString());
							ui_vermgr.UpdateButton.Enabled = true;
						}));
					} catch(Exception) {
						// A failed notes fetch switches to InfoError and jumps straight into that
						// case to show the error while the lock is still held.
						SetWorkState(UpdateState.InfoError);
						goto case UpdateState.InfoError;
					}

					break;

				// Once in InfoError, choosing another version only shows the error again and keeps
				// the Update button disabled.
				case UpdateState.InfoError:
					ui_vermgr.BeginInvoke(new MethodInvoker(() => {
						ui_vermgr.StatusLabel.Text = error_message;
						ui_vermgr.UpdateButton.Enabled = false;
						ui_vermgr.QuitButton.Text = "閉じる";
						ui_vermgr.TopMost = true;
						ui_vermgr.TopMost = false; // 無理やり持ってくる
					}));
					break;
				}
			}
		}

		// @brief 更新開始UIメソッド
		public void Confirm() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			lock(work_lock) {
				switch(work_state) {
				// Only VersionFetched starts the installation: the version dialog is hidden, the
				// state moves to WaitingForAlarmExit, and a new worker begins that step. Every
				// other state ignores the call, so repeated clicks cannot start a second install
				// worker.
				case UpdateState.VersionFetched:
					ui_vermgr.BeginInvoke(new MethodInvoker(() => {
						ui_vermgr.Visible = false;
					}));
					SetWorkState(UpdateState.WaitingForAlarmExit);
					StartWorker();
					break;

				case UpdateState.Start2:
				case UpdateState.WaitingForAlarmExit:
				case UpdateState.PackageDownloaded:
				case UpdateState.Installed:
				case UpdateState.InfoError:
				case UpdateState.Failed:
					break;
				}
			}
		}

		// @brief キャンセルUIメソッド
		public void Cancel() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			lock(work_lock) {
				// Cancel exits only while a version is being chosen or after a failure. During
				// WaitingForAlarmExit, PackageDownloaded and Installed it does nothing.
				switch(work_state) {
				case UpdateState.Start2:
				case UpdateState.VersionFetched:
				case UpdateState.InfoError:
					ui_vermgr.BeginInvoke(new MethodInvoker(() => {
						ui_vermgr.Visible = false;
					}));
					Program.Exit(0);
					break;

				case UpdateState.Failed:
					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.Visible = false;
					}));
					Program.Exit(0);
					break;
				}
			}
		}

		// @brief 画面を閉じたときのUIメソッド
		public void Dismiss() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			// Exits with status 0 in any state. Taking the lock first makes it wait for a callback
			// that already holds the lock.
			lock(work_lock) {
				Program.Exit(0);
			}
		}

		// @brief アラーム起動UIメソッド
		public void LaunchAlarm() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			lock(work_lock) {
				// Launching is allowed only after extraction has finished and set Installed.
				if(work_state != UpdateState.Installed)
					return;

				ui_instmgr.BeginInvoke(new MethodInvoker(() => {
					ui_instmgr.Visible = false;
				}));

				// If alarm.exe fails to start, the error is ignored and the updater exits anyway.
				try {
					ProcessHelper.Start(Path.Combine(AppPaths.ProgramDirectory, "alarm.exe"));
				} catch(Exception) {
				}

				Program.Exit(0);
			}
		}

		// @brief 閉じるUIメソッド
		public void HandleClose() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			lock(work_lock) {
				// PackageDownloaded has no case, so closing during extraction does nothing. While
				// waiting for the alarm, after install or after failure it exits. In InfoError it
				// hides the version dialog and exits. Start2 and VersionFetched ignore it.
				switch(work_state) {
				case UpdateState.WaitingForAlarmExit:
				case UpdateState.Installed:
				case UpdateState.Failed:
					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.Visible = false;
					}));
					Program.Exit(0);
					break;

				case UpdateState.InfoError:
					ui_vermgr.BeginInvoke(new MethodInvoker(() => {
						ui_vermgr.Visible = false;
					}));
					Program.Exit(0);
					break;

				case UpdateState.Start2:
				case UpdateState.VersionFetched:
					break;
				}
			}
		}

		// @brief 進捗画面を閉じたときのUIメソッド
		public void Shutdown() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			// Like Dismiss, it exits regardless of the state once it holds the lock.
			lock(work_lock) {
				Program.Exit(0);
			}
		}

		// @brief メッセージ受信
		public void ReceiveMessage(string msg) {
		}

		// @brief 作業スレッドを起動する
		void StartWorker() {
			// Each call creates a new background thread, which does not keep the process alive.
			// One is started per phase: by the constructor or OnStartupResult for Start2, by
			// Confirm for WaitingForAlarmExit, and by OnDownloadCompleted for extraction or
			// failure.
			Thread thr = new Thread(WorkerLoop);
			thr.IsBackground = true;
			thr.Start();
		}

		// @brief 作業スレッド
		void WorkerLoop() {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			// Passes repeat while WorkerMain returns true. A step that fails returns true once, so
			// the next pass runs the InfoError or Failed case, which returns false and ends the
			// thread.
			do {
			} while(WorkerMain());
		}

		// @brief ファイルダウンロード中UIメソッド
		void OnDownloadProgress(object sender, DownloadProgressChangedEventArgs ex) {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			ui_instmgr.BeginInvoke(new MethodInvoker(() => {
				ui_instmgr.FileStatusLabel.Text = "ダウンロード中... ("+ex.BytesReceived.ToString()+"/"+ ex.TotalBytesToReceive.ToString()+")";

				// The download fills the first half of the bar, for example 80 percent received
				// shows as 40. Extraction later fills 50 to 100.
				ui_instmgr.Progress.Value = ex.ProgressPercentage / 2;
				ui_instmgr.PercentLabel.Text = ui_instmgr.Progress.Value.ToString()+"%";
			}));
		}


		// @brief ファイルダウンロード完了UIメソッド
		void OnDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs ex) {
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.OnUnhandledException);
			// Success is judged by update.zip existing with a length above zero; a missing or
			// empty file sets Failed.
			if(File.Exists(Path.Combine(AppPaths.DownloadDirectory, "update.zip"))) {
				FileInfo fi = new FileInfo(Path.Combine(AppPaths.DownloadDirectory, "update.zip"));
				if(fi.Length > 0) {
					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.LogText.Text += "完了。\r\n";
						ui_instmgr.ScrollLogToEnd();
						ui_instmgr.Progress.Value = 50; // halfway
						ui_instmgr.PercentLabel.Text = ui_instmgr.Progress.Value.ToString()+"%";
					}));

					// 動作状態を「展開中」にする
					SetWorkState(UpdateState.PackageDownloaded);
				} else {
					SetWorkState(UpdateState.Failed);
				}
			} else {
				SetWorkState(UpdateState.Failed);
			}

			// The worker that began the download has already returned, so a fresh worker runs
			// extraction or reports the failure.
			StartWorker();
		}

		// @brief 動作状態を変更する
		void SetWorkState(UpdateState state) {
			// A callback that already holds work_lock can call this, because a Monitor lock can be
			// taken again by the thread that owns it.
			lock(work_lock) {
				work_state = state;
			}
		}

		// @brief 動作状態に応じた処理を行う，続けて処理する場合はtrueを返す
		bool WorkerMain() {
			// The snapshot is taken without the lock, so a callback that changes the state
			// meanwhile only affects the next pass.
			UpdateState state = work_state; // ロックを外して判定するため

			switch(state) {
			case UpdateState.Start2:
				try {
					// current_version stays empty when alarm.exe is missing, so no list entry is
					// marked as current.
					string current_version = "";
					error_message = "更新情報取得中にエラーが発生しました。";
					error_detail = "";

					if(File.Exists(Path.Combine(AppPaths.ProgramDirectory, "alarm.exe"))) {
						FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Path.Combine(AppPaths.ProgramDirectory, "alarm.exe"));
						current_version = fvi.ProductVersion;
					}

					// The list and Update button stay disabled until the releases arrive, and the
					// dialog is shown and brought forward.
					ui_vermgr.BeginInvoke(new MethodInvoker(() => {
						ui_vermgr.VersionList.Enabled = false;
						ui_vermgr.UpdateButton.Enabled = false;
						ui_vermgr.StatusLabel.Text = "更新情報を取得しています...";
						ui_vermgr.Visible = true;
						ui_vermgr.TopMost = true;
						ui_vermgr.TopMost = false; // 無理やり持ってくる
					}));

					string temp;
					using(wc = new WebClient()) {
						wc.Headers.Add("user-agent", "eewa2_updater v" + Application.ProductVersion);
						wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
						wc.Proxy = WebRequest.GetSystemWebProxy();
						if(Config.Server.Enabled) {
							wc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
						}

						using(Stream st = wc.OpenRead(AppPaths.UpdateUrl + "update/update_info_location.php")) {
							using(StreamReader sr = new StreamReader(st, System.Text.Encoding.ASCII)) {
								temp = sr.ReadToEnd().Trim(AppPaths.TrimChars);
							}
						}

						// update_info_location.php must return at least two lines: the
						// release-info URL and an id sent back later as the id parameter. A single
						// line makes tx[1] throw, which leads to InfoError.
						string[] tx = temp.Split(new Char[] {'\n'});
						update_info_request = tx[0].Trim(AppPaths.TrimChars);
						download_request = tx[1].Trim(AppPaths.TrimChars);

						// ここから通信
						wc.Headers.Add("user-agent", "eewa2_updater v" + Application.ProductVersion);
						wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
						wc.Proxy = WebRequest.GetSystemWebProxy();
						if(Config.Server.Enabled) {
							wc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
						}

						using(Stream st = wc.OpenRead(update_info_request + "?mode=all&ver=" + AppPaths.ProductVersionInfo.ToFullString() + "&os=" + AppPaths.OsName + "&arc=" + AppPaths.Architecture + "&uniq=" + Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(AppPaths.HardwareId)) + "&id=" + download_request))
						using(StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8)) {
							temp = sr.ReadToEnd().Replace("\n", "\r\n").Trim(AppPaths.TrimChars); // \nをcrnlに
						}
					}
					// mode=all asks for every release. ReleaseList parses the CRLF-converted text,
					// and only a Status of released lets the entries be listed.
					releases = new ReleaseList(temp);

					if(releases.Status == "released") {
						ui_vermgr.BeginInvoke(new MethodInvoker(() => {
							for(int i = 0 ; i < releases.Entries.Count ; ++i) {
								ReleaseEntry entry = releases.Entries[i];
								// Entries are shown with their display version and a yyyy/MM/dd
								// date. Entry 0 is labelled latest, so the server's order decides
								// that label. An entry whose full version equals alarm.exe's
								// ProductVersion is labelled current, and one that is both gets
								// the combined label.
								string ss = "v " + entry.Version.ToDisplayString() + " (" + entry.Date.ToString("yyyy/MM/dd") + ") ";
								bool is_latest = i == 0;
								bool is_current = entry.Version.ToFullString() == current_version;
								if(is_latest || is_current) {
									if(is_latest && is_current) {
										ss += " - 現在のバージョン(最新)";
									} else if(is_latest) {
										ss += " - 最新バージョン";
									} else if(is_current) {
										ss += " (現在のバージョン)";
									}
								}

								ui_vermgr.VersionList.Items.Add(ss);
							}

							// With no entries the list stays disabled and a no-versions message is
							// shown instead.
							if(releases.Entries.Count > 0) {
								ui_vermgr.StatusLabel.Text = "アップデート先のバージョンを選択してください。";
								ui_vermgr.VersionList.SelectedIndex = 0;
								ui_vermgr.VersionList.Enabled = true;
							} else {
								ui_vermgr.StatusLabel.Text = "利用可能なバージョンはありません。";
							}
						}));
					} else {
						ui_vermgr.BeginInvoke(new MethodInvoker(() => {
							ui_vermgr.StatusLabel.Text = "利用可能なバージョンはありません。";
						}));
					}

					// The worker ends in VersionFetched; the next step waits for SelectVersion and
					// Confirm.
					SetWorkState(UpdateState.VersionFetched);
					return false;
				} catch(Exception) {
					// Any failure in fetching or parsing leads to InfoError; the break returns
					// true so the next pass shows it.
					SetWorkState(UpdateState.InfoError);
				}

				break;

			case UpdateState.WaitingForAlarmExit:
				// アラームの終了を待つ。
				try {
					error_message = "アラームの終了待機中にエラーが発生しました。";
					error_detail = "";
					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.LogText.Text = "アップデートを開始します。\r\n";
						ui_instmgr.LogText.Text += "アラームの終了を待っています...";
						ui_instmgr.ScrollLogToEnd();
						ui_instmgr.Visible = true;
						ui_vermgr.TopMost = true;
						ui_vermgr.TopMost = false; // 無理やり持ってくる
					}));

					// アラームの停止を要求する。
					Program.Client.SendRequest(
						"eewa2_alarm_message_handler_u8O6GC8jt38SUV14NWMH1edWfHM33Yjy",
						"ExitForUpdate");

					// After the IPC exit request, alarm.exe is checked every 100 ms until it is
					// gone or can be opened for read-write, which needs the running alarm to have
					// released it. The loop has no time limit.
					while(true) {
						if(!File.Exists(Path.Combine(AppPaths.ProgramDirectory, "alarm.exe")))
							break;
						try {
							using(FileStream fs = new FileStream(Path.Combine(AppPaths.ProgramDirectory, "alarm.exe"), FileMode.Open, FileAccess.ReadWrite)) {
								if(fs.CanWrite)
									break;
							}
						} catch(Exception) {
						}

						System.Threading.Thread.Sleep(100);
					}

					// From here on a failure is reported as a download error.
					error_message = "パッケージのダウンロード中にエラーが発生しました。";
					error_detail = "";

					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.LogText.Text += "完了。\r\n";
						ui_instmgr.LogText.Text += "パッケージをダウンロードしています...";
						ui_instmgr.ScrollLogToEnd();
					}));

					string download_list_url, download_key, download_url;
					using(wc = new WebClient()) {
						wc.Headers.Add("user-agent", "eewa2_updater v" + Application.ProductVersion);
						wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
						wc.Proxy = WebRequest.GetSystemWebProxy();
						if(Config.Server.Enabled) {
							wc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
						}

						using(Stream st = wc.OpenRead(AppPaths.UpdateUrl + "update/update_package_location.php")) {
							using(StreamReader sr = new StreamReader(st, System.Text.Encoding.ASCII)) {
								download_list_url = sr.ReadToEnd().Trim(AppPaths.TrimChars);
							}
						}
					}

					// update_package_location.php must likewise return the package URL on the
					// first line and a key on the second.
					string[] download_pkg_text_lines = download_list_url.Split(new Char[] {'\n'});
					download_url = download_pkg_text_lines[0].Trim(AppPaths.TrimChars);
					download_key = download_pkg_text_lines[1].Trim(AppPaths.TrimChars);

					// This WebClient is not in a using block because the download is asynchronous.
					// It stays in the wc field, and the PackageDownloaded step disposes it.
					wc = new WebClient();
					wc.Headers.Add("user-agent", "eewa2_updater v" + Application.ProductVersion);
					wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
					wc.Proxy = WebRequest.GetSystemWebProxy();
					if(Config.Server.Enabled) {
						wc.Proxy = new WebProxy(Config.Server.IpAddress, Config.Server.Port);
					}

					wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnDownloadProgress);
					wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(OnDownloadCompleted);

					// The download folder is recreated empty so that a leftover update.zip cannot
					// pass the check in OnDownloadCompleted.
					if(Directory.Exists(AppPaths.DownloadDirectory))
						Directory.Delete(AppPaths.DownloadDirectory, true);
					if(!Directory.Exists(AppPaths.DownloadDirectory))
						Directory.CreateDirectory(AppPaths.DownloadDirectory);

					// target indexes releases.Entries with the value SelectVersion last stored.
					// DownloadFileAsync returns at once, and OnDownloadCompleted continues the
					// flow.
					wc.DownloadFileAsync(new Uri(download_url + "?target=" + releases.Entries[target].Version.ToFullString() + "&ver=" + AppPaths.ProductVersionInfo.ToFullString() + "&os=" + AppPaths.OsName + "&arc=" + AppPaths.Architecture + "&uniq=" + Convert.ToBase64String(System.Text.Encoding.GetEncoding("UTF-8").GetBytes(AppPaths.HardwareId)) + "&id=" + download_key), Path.Combine(AppPaths.DownloadDirectory, "update.zip"));

					// Returning false ends this worker; the completion handler starts the next
					// one.
					return false;
				} catch(Exception) {
					SetWorkState(UpdateState.Failed);
				}

				break;

			case UpdateState.PackageDownloaded:
				try {
					error_message = "パッケージ解凍中にエラーが発生しました。";
					error_detail = "ディスクがいっぱいでないか、書き込み禁止になってないか、またはファイルが使用中でないか確認してください。\r\n";

					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
						ui_instmgr.LogText.Text += "パッケージの解凍を開始します。\r\n";
						ui_instmgr.ScrollLogToEnd();
					}));

					try {
						wc.Dispose(); // 今まで使ってたやつ捨てる
						wc = null;
					} catch(Exception) {}

					// The uncompressed sizes of all entries are summed first so progress can be
					// measured in bytes rather than in entry counts.
					using(ZipFile zip = ZipFile.Read(Path.Combine(AppPaths.DownloadDirectory, "update.zip"))) {
						if(!Directory.Exists(AppPaths.TempDirectory)) Directory.CreateDirectory(AppPaths.TempDirectory);
						zip.TempFileFolder = AppPaths.TempDirectory; // 展開用に テンポラリフォルダを指定する (デフォでは、展開先フォルダと同一のフォルダが使用される)

						long total_size = 0;
						for(int i = 0; i < zip.Count; i++)
							total_size += zip[i].UncompressedSize;

						// 展開作業
						long progress_size = 0;
						long write_size = 0;
						string entry_name = "";
						// Each entry is extracted into the program directory, replacing existing
						// files without a prompt.
						for(int i = 0; i < zip.Count; i++) {
							// 今回展開するエントリ名取得
							entry_name = zip[i].FileName;
							ui_instmgr.BeginInvoke(new Action<string>(s => {
								ui_instmgr.FileStatusLabel.Text = s + " を解凍中...";
								ui_instmgr.LogText.Text += s + " を解凍中...";
								ui_instmgr.ScrollLogToEnd();
							}), entry_name);

							// エントリを解凍する
							zip[i].Extract(AppPaths.ProgramDirectory, ExtractExistingFileAction.OverwriteSilently);

							// 解凍完了が確定してから進捗更新
							write_size = zip[i].UncompressedSize;
							// Invoke, unlike BeginInvoke, waits for the UI update, so the progress
							// total changes before the next entry is extracted. progress_size is
							// only changed inside this callback.
							ui_instmgr.Invoke(
								new MethodInvoker(delegate {
								ui_instmgr.FileStatusLabel.Text += "完了。";
								ui_instmgr.LogText.Text += "完了。\r\n";
								ui_instmgr.ScrollLogToEnd();

								progress_size += write_size;
								// Example: with a total of 200 bytes and 150 extracted, 50 × 0.75
								// = 37.5 truncates to 37, so the bar shows 87. Capping at 50 keeps
								// the bar at or below 100.
								int progress = (int) (50.0 * ((double) progress_size / (double) total_size));
								if(progress > 50) {
									progress = 50;
								}
								ui_instmgr.Progress.Value = 50 + progress; // h_done + halfway
								ui_instmgr.PercentLabel.Text = ui_instmgr.Progress.Value.ToString()+"%";
							}));
						}
					}

					// 動作状態を「インストール完了」にする (起動ボタンが押せるようになる前に)
					SetWorkState(UpdateState.Installed);
					ui_instmgr.BeginInvoke(new MethodInvoker(() => {
							ui_instmgr.FileStatusLabel.Text = "アップデートが完了しました。";
							ui_instmgr.LogText.Text += "アップデートが完了しました。\r\n";
							ui_instmgr.ScrollLogToEnd();
							ui_instmgr.Progress.Value = 100; // all_done
							ui_instmgr.PercentLabel.Text = ui_instmgr.Progress.Value.ToString()+"%";
							ui_instmgr.LaunchButton.Enabled = true;
							ui_instmgr.CloseButton.Text = "閉じる";
						}));
					// The downloaded package is removed only after a successful install; the error
					// cases remove it in their own handlers.
					if(Directory.Exists(AppPaths.DownloadDirectory))
						Directory.Delete(AppPaths.DownloadDirectory, true);

					return false;
				} catch(Exception) {
					SetWorkState(UpdateState.Failed);
				}
				break;

			// Installed leaves nothing for the worker to do, so it ends.
			case UpdateState.Installed:
				return false;

			// InfoError shows the stored message on the version dialog, disables Update and
			// removes the download folder, ignoring any deletion error.
			case UpdateState.InfoError:
				ui_vermgr.BeginInvoke(new MethodInvoker(() => {
					ui_vermgr.StatusLabel.Text = error_message;
					ui_vermgr.UpdateButton.Enabled = false;
					ui_vermgr.QuitButton.Text = "閉じる";
					ui_vermgr.TopMost = true;
					ui_vermgr.TopMost = false; // 無理やり持ってくる
				}));

				try {
					if(Directory.Exists(AppPaths.DownloadDirectory))
						Directory.Delete(AppPaths.DownloadDirectory, true);
				} catch(Exception) {
				}
				return false;

			// Failed marks text ending in an ellipsis as failed, so the unfinished line reads as
			// failed. It then appends error_message and error_detail to the log and removes the
			// download folder.
			case UpdateState.Failed:
				ui_instmgr.BeginInvoke(new MethodInvoker(() => {
					ui_instmgr.FileStatusLabel.Text = error_message;
					if(ui_instmgr.FileStatusLabel.Text.EndsWith("..."))
						ui_instmgr.FileStatusLabel.Text += "失敗。";
					if(ui_instmgr.LogText.Text.EndsWith("..."))
						 ui_instmgr.LogText.Text += "失敗。\r\n";
					ui_instmgr.LogText.Text += "\r\n"+error_message+"\r\n"+error_detail;
					ui_instmgr.ScrollLogToEnd();
					ui_instmgr.CloseButton.Text = "閉じる";
					ui_instmgr.TopMost = true;
					ui_instmgr.TopMost = false; // 無理やり持ってくる
				}));

				try {
					if(Directory.Exists(AppPaths.DownloadDirectory))
						Directory.Delete(AppPaths.DownloadDirectory, true);
				} catch(Exception) {
				}
				return false;
			}

			// Reached after a failed step's break, or for a state with no case, and asks for
			// another pass.
			return true;
		}

		// 自分しか知らない動作状態
		enum UpdateState {
			/// <summary>
			/// Start2 is the entry state and VersionFetched waits for the user.
			/// WaitingForAlarmExit, PackageDownloaded and Installed are the install sequence.
			/// InfoError and Failed are the error states shown in the version dialog and the
			/// progress dialog.
			/// </summary>
			Start2,
			VersionFetched,
			WaitingForAlarmExit,
			PackageDownloaded,
			Installed,
			InfoError,
			Failed
		};
	}
}
