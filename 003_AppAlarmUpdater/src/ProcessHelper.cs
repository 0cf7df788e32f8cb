using System.Diagnostics;

namespace App.AlarmUpdater {
	// プロセス起動
	static class ProcessHelper {
		// @brief プログラムを起動する (.exe は Mono では mono で起動される)
		public static void Start(string path, string args = "") {
			Process.Start(path, args);
		}
	}
}
