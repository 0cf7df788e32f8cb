using System;
using System.IO;
using System.Reflection;

namespace App.AlarmUpdater {
	// アップデーター自身の更新が要るかを決めるクラス
	// 更新パッケージはアップデーター自身も上書きするので，プログラムフォルダから起動されたときは
	// 自分を tmp フォルダに写し，そちらを -updateupdater で起動し直してから終わる。
	class StartupGate {
		public enum StartupMode {
			un_needed, // tmp の写しとして起動された
			unknown
		}

		public enum StartupResult {
			newest,         // このまま更新を続ける
			redo,           // tmp の写しを起動した
			already_up,
			manual_required // 写しを作れない (手動での更新が要る)
		}

		StartupMode mode;
		Action<StartupResult> on_result;

		public StartupGate(StartupMode mode, Action<StartupResult> on_result) {
			this.mode = mode;
			this.on_result = on_result;
		}

		// @brief 判断して結果を渡す
		public void Run() {
			on_result(Decide());
		}

		StartupResult Decide() {
			if(mode == StartupMode.un_needed)
				return StartupResult.newest;

			try {
				Directory.CreateDirectory(AppPaths.TempDirectory);
				// 自分と，横にある参照先 (DotNetZip など) を写す
				File.Copy(Path.Combine(AppPaths.StartupPath, "alarm_update.exe"), Path.Combine(AppPaths.TempDirectory, "alarm_update.exe"), true);
				foreach(AssemblyName name in typeof(StartupGate).Assembly.GetReferencedAssemblies()) {
					string dll = Path.Combine(AppPaths.StartupPath, name.Name + ".dll");
					if(File.Exists(dll))
						File.Copy(dll, Path.Combine(AppPaths.TempDirectory, name.Name + ".dll"), true);
				}
				ProcessHelper.Start(Path.Combine(AppPaths.TempDirectory, "alarm_update.exe"), "-updateupdater");
			} catch(Exception) {
				return StartupResult.manual_required;
			}
			return StartupResult.redo;
		}
	}
}
