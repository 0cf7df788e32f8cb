// Stand-in for Windows.Media.SpeechSynthesis (Windows' installed text-to-speech voices), only the voice list the EEW alarm reads.
// The voices are those of the espeak-ng speech engine on this machine ("espeak-ng --voices"); none when it is not installed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Windows.Media.SpeechSynthesis
{
    public class VoiceInformation
    {
        public string Language { get; set; }
        public string DisplayName { get; set; }
    }

    public class SpeechSynthesizer
    {
        public static string Engine = "espeak-ng";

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
