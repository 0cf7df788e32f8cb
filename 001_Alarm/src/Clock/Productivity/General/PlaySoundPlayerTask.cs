using System.Runtime.InteropServices;
using System.Text;

namespace System.Media
{
	/// <summary>
	/// PlaySoundPlayerTask: plays wave files through the MCI (winmm mciSendString); the end of a
	/// play is told to RegisterMessage's window (MM_MCINOTIFY) with the device id as its number.
	/// </summary>
	public class PlaySoundPlayerTask
	{
		public delegate void MethodInvoker(object sender, object number);

		private static int count = 0;
		private static Collections.Hashtable devices = new Collections.Hashtable();

		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		private static extern int mciSendString(string command, StringBuilder returnValue, int returnLength, IntPtr callback);

		/// <summary>Opens and plays the file; the returned alias names the player.</summary>
		public static string StartPlay(string fileName, bool loop)
		{
			string alias = "sound" + (++count);
			StringBuilder id = new StringBuilder(16);
			// The open command answers with the device id.
			mciSendString("open \"" + fileName + "\" type waveaudio alias " + alias, id, id.Capacity, IntPtr.Zero);
			devices[alias] = id.ToString();
			// Looping restarts the file on each end notice, which PlayEndHendler handles.
			mciSendString("play " + alias + (loop ? " notify" : ""), null, 0,
				Clock.Productivity.General.RegisterMessage.Control().Handle);
			return alias;
		}

		public static void StopPlay(string alias)
		{
			mciSendString("stop " + alias, null, 0, IntPtr.Zero);
			mciSendString("close " + alias, null, 0, IntPtr.Zero);
			devices.Remove(alias);
		}

		/// <summary>The MCI device id of the player, which the end notice carries.</summary>
		public static int GetPlayWaveRecord(string alias)
		{
			int result;
			return int.TryParse((string)devices[alias], out result) ? result : -1;
		}
	}
}
