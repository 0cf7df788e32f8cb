using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Windows.Media.SpeechSynthesis;

namespace Alerts
{
	/// <summary>
	/// What a report sets off, by its stage (0 first report, 1 a later one, 2 the final report) and
	/// its estimated intensity (level 0-9, 10 unknown), from the sound settings (Sound): the slot's
	/// sound file, played over and over for SoundStopsAfter seconds at SoundVolumeToAll plus the
	/// intensity's and the stage's adjustment (or else the beep, every SoundInterval ms); the
	/// stage's voice announcement; and mail where the mail settings take that intensity. A
	/// cancellation stops the sound. Sound goes through Windows' MCI (winmm.dll).
	/// </summary>
	public partial class AlarmController
	{
		[DllImport("winmm.dll")]
		private static extern int mciSendString(string command, StringBuilder returnString, int returnLength, IntPtr callback);

		[DllImport("winmm.dll")]
		private static extern bool PlaySound(string sound, IntPtr module, uint flags);

		private const uint SND_ASYNC = 0x1, SND_ALIAS = 0x10000;
		private readonly object soundLock = new object();
		private Timer soundTimer, beepTimer;

		internal static int IntensityIndex(EewInfo info)
		{
			if (info.SecondaryReport != null) return info.SecondaryReport.HasIntensity ? info.SecondaryReport.IntensityLevel : 10;
			return info.PrimaryReport != null && info.PrimaryReport.GuessQuakeFound ? info.PrimaryReport.GuessQuakeIndex : 10;
		}

		internal static int Stage(EewInfo info)
		{
			EarthquakeReport r = info.PrimaryReport;
			EarthquakeReport2 s = info.SecondaryReport;
			if (s != null ? s.HasStatus && s.StatusCode != 0 : r.StatusSet && r.Status != 0) return 2;
			return (s != null ? s.HasReportNo && s.ReportNo > 1 : r.ReportNumberSet && r.ReportNumber > 1) ? 1 : 0;
		}

		internal static bool IsCancel(EewInfo info)
		{
			if (info.SecondaryReport != null) return info.SecondaryReport.HasCancel && info.SecondaryReport.Cancel;
			return info.PrimaryReport.CancelFlagSet && info.PrimaryReport.CancelFlag != 0;
		}

		private void Alert(EewInfo info)
		{
			int stage = Stage(info), intensity = IntensityIndex(info);
			SoundSettings sound = Settings.Sound;
			if (IsCancel(info)) StopSound();
			else if (sound.DsEnabled && sound.DsAlternativeDevice == 1 && !SlimDX.DirectSound.DirectSound.GetDevices().Exists(d => d.DriverGuid.ToString() == sound.DsDevice))
				WriteError("出力デバイスがないため、音を鳴らしません。");
			else if (sound.GetEnabled(stage, intensity) && !string.IsNullOrEmpty(sound.GetPath(stage, intensity)))
				PlayFile(sound.GetPath(stage, intensity), sound.SoundVolumeToAll + sound.SoundVolumesToIs[intensity] + sound.SoundVolumesToStage[stage]);
			else if (sound.BeepEnabled && (!sound.BeepOnlyFirstTimeEnabled || stage == 0))
				StartBeep();
			if (!IsCancel(info)) SetLights(stage, intensity);
			bool speak = !IsCancel(info) && sound.VsEnabled[stage] && (!sound.VsEnabledToIsEnabled || sound.GetEnabledToIs(stage, intensity));
			bool mail = Settings.Mail.bwf && Settings.Mail.bxa[intensity];
			if (!speak && !mail) return;
			// Speech and mail take seconds; the feed goes on receiving meanwhile.
			ThreadPool.QueueUserWorkItem(state =>
			{
				if (speak) Speak(info, stage, sound.VsVolumeToIsEnabled ? sound.GetVolumeToIs(stage, intensity) : sound.VsVolumeToIsAll);
				if (mail) SendMail(Settings.Mail, info);
			});
		}

		private int Mci(string command)
		{
			int result = mciSendString(command, null, 0, IntPtr.Zero);
			if (result != 0 && !command.StartsWith("close")) WriteError("音を再生できません (MCI " + result + "): " + command);
			return result;
		}

		private void PlayFile(string path, int volume)
		{
			lock (soundLock)
			{
				StopSound();
				if (Mci("open \"" + path + "\" type mpegvideo alias eew_sound") != 0) return;
				Mci("setaudio eew_sound volume to " + AppEnvironment.Clamp(volume, 0, 100) * 10);
				Mci("play eew_sound repeat");
				soundTimer = new Timer(state => StopSound(), null, Settings.Sound.SoundStopsAfter * 1000, Timeout.Infinite);
			}
		}

		private void StartBeep()
		{
			lock (soundLock)
			{
				StopSound();
				DateTime end = DateTime.Now.AddSeconds(Settings.Sound.SoundStopsAfter);
				Timer timer = null;
				timer = beepTimer = new Timer(state =>
				{
					lock (soundLock)
					{
						// A tick already on its way when the beep was stopped does nothing.
						if (beepTimer != timer) return;
						if (DateTime.Now < end) PlaySound(".Default", IntPtr.Zero, SND_ALIAS | SND_ASYNC);
						else StopSound();
					}
				}, null, 0, Math.Max(Settings.Sound.SoundInterval, 100));
			}
		}

		private static readonly string VoiceFile = Path.Combine(Path.GetTempPath(), "alarm_voice_" + System.Diagnostics.Process.GetCurrentProcess().Id + ".wav");

		private void StopVoice()
		{
			mciSendString("close eew_voice", null, 0, IntPtr.Zero);
			File.Delete(VoiceFile);
		}

		/// <summary>
		/// Stops the report's sound or beep, if any.
		/// </summary>
		public void StopSound()
		{
			lock (soundLock)
			{
				if (beepTimer != null) beepTimer.Dispose();
				beepTimer = null;
				if (soundTimer == null) return;
				soundTimer.Dispose();
				soundTimer = null;
				mciSendString("stop eew_sound", null, 0, IntPtr.Zero);
				mciSendString("close eew_sound", null, 0, IntPtr.Zero);
			}
		}

		/// <summary>
		/// The announcement in the stage's voice, repeated VsAnn1Repeats times, played as a WAVE file.
		/// </summary>
		private void Speak(EewInfo info, int stage, int volume)
		{
			var fields = ReportFields(info);
			string text = (fields["訓練"] != "" && Settings.Sound.VsAddTrainingEnabled ? "訓練です。" : "") + "緊急地震速報。" + fields["震央"] + "で地震。推定震度" + fields["推定震度"] + "。";
			try
			{
				using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
				{
					// The stage's voice, else the first Japanese one.
					foreach (VoiceInformation voice in SpeechSynthesizer.AllVoices)
						if (voice.DisplayName == Settings.Sound.VsVoices[stage] || (synthesizer.Voice == null && voice.Language == "ja-JP")) synthesizer.Voice = voice;
					StringBuilder repeated = new StringBuilder();
					for (int i = 0; i < Math.Max(Settings.Sound.VsAnn1Repeats, 1); i++) repeated.Append(text);
					using (SpeechSynthesisStream stream = synthesizer.SynthesizeTextToStreamAsync(repeated.ToString()).Result)
					using (FileStream file = File.Create(VoiceFile)) stream.CopyTo(file);
				}
			}
			catch (Exception ex)
			{
				WriteError("音声で通知できません。" + (ex.InnerException ?? ex).Message);
				return;
			}
			lock (soundLock)
			{
				mciSendString("close eew_voice", null, 0, IntPtr.Zero);
				if (Mci("open \"" + VoiceFile + "\" type waveaudio alias eew_voice") != 0) return;
				Mci("setaudio eew_voice volume to " + AppEnvironment.Clamp(volume, 0, 100) * 10);
				Mci("play eew_voice");
			}
		}
	}
}
