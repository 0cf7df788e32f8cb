// Stand-in for Windows.Media.SpeechSynthesis (Windows' text-to-speech): the voice list the EEW alarm reads and the speech it
// makes (a synthesizer with a voice turns text into a WAVE stream).
// The voices are those of the espeak-ng speech engine on this machine ("espeak-ng --voices"); none when it is not installed.
// Speech is what "espeak-ng -v <voice> --stdout <text>" writes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Media.SpeechSynthesis
{
    public class VoiceInformation
    {
        public string Language { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Synthesized speech: a WAVE file's bytes.
    /// </summary>
    public class SpeechSynthesisStream : MemoryStream
    {
        public SpeechSynthesisStream(byte[] wave) : base(wave) { }
        public string ContentType { get { return "audio/wav"; } }
    }

    public class SpeechSynthesizer : IDisposable
    {
        public static string Engine = "espeak-ng";

        /// <summary>
        /// The voice that speaks; null for the engine's default voice.
        /// </summary>
        public VoiceInformation Voice { get; set; }

        public Task<SpeechSynthesisStream> SynthesizeTextToStreamAsync(string text)
        {
            return Task.Run(() =>
            {
                var psi = new ProcessStartInfo(Engine) { UseShellExecute = false, RedirectStandardOutput = true };
                psi.Arguments = (Voice != null ? "-v \"" + Voice.DisplayName + "\" " : "") + "--stdout \"" + text.Replace("\"", "") + "\"";
                using (Process process = Process.Start(psi))
                using (MemoryStream wave = new MemoryStream())
                {
                    process.StandardOutput.BaseStream.CopyTo(wave);
                    process.WaitForExit();
                    if (process.ExitCode != 0 || wave.Length == 0) throw new InvalidOperationException(Engine + " failed (" + process.ExitCode + ")");
                    return new SpeechSynthesisStream(wave.ToArray());
                }
            });
        }

        public void Dispose() { }

        public static IReadOnlyList<VoiceInformation> AllVoices
        {
            get
            {
                var voices = new List<VoiceInformation>();
                var psi = new ProcessStartInfo(Engine, "--voices") { UseShellExecute = false, RedirectStandardOutput = true };
                string[] lines;
                try
                {
                    using (Process process = Process.Start(psi)) lines = process.StandardOutput.ReadToEnd().Split('\n');
                }
                catch (Exception) { return voices; }
                // Columns: Pty Language Age/Gender VoiceName File Other-languages
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] columns = lines[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (columns.Length < 4) continue;
                    string language = columns[1];
                    try { language = CultureInfo.CreateSpecificCulture(language).Name; } catch (Exception) { }
                    voices.Add(new VoiceInformation { Language = language, DisplayName = columns[3] });
                }
                return voices;
            }
        }
    }
}
