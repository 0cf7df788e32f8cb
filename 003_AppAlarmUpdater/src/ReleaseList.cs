using System;
using System.Collections.Generic;
using System.Globalization;

namespace App.AlarmUpdater {
	// サーバの更新情報 (mode=all の応答)
	//   1行目: 状態 (released なら公開中)
	//   2行目以降: 1行1版，新しい順に「バージョン 日付(yyyy-MM-dd)」
	class ReleaseList {
		public string Status;
		public List<ReleaseEntry> Entries = new List<ReleaseEntry>();

		// @brief 応答を解析する，形式が違えば FormatException
		public ReleaseList(string text) {
			string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Status = lines.Length > 0 ? lines[0].Trim() : "";
			for(int i = 1; i < lines.Length; i++) {
				string[] cols = lines[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if(cols.Length != 2)
					throw new FormatException("release line: " + lines[i]);
				Entries.Add(new ReleaseEntry {
					Version = new VersionInfo(cols[0]),
					Date = DateTime.ParseExact(cols[1], "yyyy-MM-dd", CultureInfo.InvariantCulture)
				});
			}
		}
	}

	// 更新情報の1版
	class ReleaseEntry {
		public VersionInfo Version;
		public DateTime Date;
	}
}
