using System;
using System.IO.Pipes;
using System.Text;

namespace App.AlarmUpdater {
	// アラームとの通信クラス (名前付きパイプ)
	// 1接続1メッセージ: 接続し，UTF-8 で書き込み，閉じる。受け手はストリームの終わりまで読む。
	class IpcClient {
		// 受信したメッセージの渡し先 (このアップデーター宛てに送る相手は今のところない)
		Action<string> received;

		public IpcClient(Action<string> on_received) {
			received = on_received;
		}

		// @brief channel で待ち受けている相手に msg を送る，相手がいなければ何もしない
		public void SendRequest(string channel, string msg) {
			try {
				using(NamedPipeClientStream pipe = new NamedPipeClientStream(".", channel, PipeDirection.Out)) {
					pipe.Connect(1000);
					byte[] data = Encoding.UTF8.GetBytes(msg);
					pipe.Write(data, 0, data.Length);
					pipe.Flush();
				}
			} catch(Exception) {
				// アラームが起動していない
			}
		}
	}
}
