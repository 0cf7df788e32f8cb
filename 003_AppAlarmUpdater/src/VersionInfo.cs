using System;

namespace App.AlarmUpdater {
	// バージョン番号 (例: 3.1.2.0) を扱うクラス
	class VersionInfo {
		// 区切りごとの数値 (数値として読み直した表記)
		string[] parts;

		// @brief 文字列から作る，数字でない区切りがあれば FormatException
		public VersionInfo(string text) {
			parts = Array.ConvertAll(text.Trim().Split('.'), s => int.Parse(s).ToString());
		}

		// @brief 省略しない表記 (サーバとの通信，ProductVersion との比較用)
		public string ToFullString() {
			return string.Join(".", parts);
		}

		// @brief 表示用の表記，末尾の .0 を省く (3.1.0.0 → 3.1)
		public string ToDisplayString() {
			int n = parts.Length;
			while(n > 2 && parts[n - 1] == "0")
				--n;
			return string.Join(".", parts, 0, n);
		}
	}
}
