/*
 * Plays one audio file through winmm's MCI command strings under the fixed alias AlarmMedia, with
 * a Windows Forms timer raising the volume during a fade-in. Play and FadeIn do nothing until Open
 * has set the opened flag, and Close clears it so another file can be opened. Volumes use a 0 to
 * 1000 scale, with maxVolume as the ceiling that the fade scales toward. IsPlaying reads the MCI
 * mode through Status, and the fade tick uses it to stop early when playback ends.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Alarm.Core
{
    public class Media
    {
        /// <summary>
        /// Stays disabled until FadeIn starts it; each tick runs Fader_Tick, and Close switches it
        /// off.
        /// </summary>
        Timer fader;
        bool opened;
        int maxVolume = 1000;
        /// <summary>
        /// Counts in thousandths of maxVolume, from 0 up to 1000.
        /// </summary>
        int fadeLevel;

        [DllImport("winmm.dll")]
        private static extern long mciSendString(string strCommand,
            StringBuilder strReturn, int iReturnLength, IntPtr hwndCallback);

        public Media()
        {
            fader = new Timer();
            fader.Enabled = false;
            fader.Interval = 100;
            fader.Tick += Fader_Tick;
        }
        public Media(int maxVol)
        {
            fader = new Timer();
            fader.Enabled = false;
            fader.Interval = 100;
            fader.Tick += Fader_Tick;

            maxVolume = maxVol;
        }

        public void Close()
        {
            mciSendString("close AlarmMedia", null, 0, IntPtr.Zero);
            fader.Enabled = false;

            opened = false;
        }
        public void FadeIn(int time)
        {
            if (IsOpen())
            {
                fadeLevel = 0;

                // Playback starts at once, at volume 0 and without repeat: the alarm's state checker
                // takes a song that is not playing for one that has ended.
                Volume(0);
                mciSendString("play AlarmMedia", null, 0, IntPtr.Zero);

                // The ramp climbs 50 thousandths of maxVolume per tick, so reaching it takes 20
                // ticks whatever maxVolume is; for example, time 4000 gives a 200 ms interval. A
                // time under 20 gives 0, which a Windows Forms Timer rejects.
                fader.Interval = time / 20;
                fader.Enabled = true;
            }
        }

        void Fader_Tick(object sender, EventArgs e)
        {
            if (IsPlaying())
            {
                // The volume is set before the step is added, so with maxVolume 800 the first tick
                // sets 0 and the twentieth sets 760; the check below then sets the full 800.
                Volume(fadeLevel * maxVolume / 1000);
                fadeLevel += 50;
            }
            else
            {
                // Once playback has stopped, the ramp ends and the volume is left at maxVolume.
                Volume(maxVolume);
                fader.Enabled = false;
            }

            if (fadeLevel >= 1000)
            {
                Volume(maxVolume);
                fader.Enabled = false;
            }
        }

        public bool IsOpen()
        {
            return opened;
        }
        public bool IsPlaying()
        {
            return Status() == "playing";
        }

        public void Open(string file)
        {
            // A second Open while a file is open is ignored, and so is a missing file, which
            // leaves opened false.
            if (!opened && File.Exists(file))
            {
                // The quotes keep a path containing spaces together as one MCI argument.
                mciSendString("open \"" + file + "\" alias AlarmMedia", null, 0, IntPtr.Zero);
                opened = true;
            }
        }
        public void Play(bool repeat)
        {
            if (opened)
            {
                // Restores full volume, since an earlier fade may have left it lower.
                Volume(maxVolume);

                if (repeat)
                {
                    mciSendString("play AlarmMedia REPEAT", null, 0, IntPtr.Zero);
                }
                else
                {
                    mciSendString("play AlarmMedia", null, 0, IntPtr.Zero);
                }
            }
        }
        public void Stop()
        {
            mciSendString("stop AlarmMedia", null, 0, IntPtr.Zero);
        }

        string Status()
        {
            StringBuilder strBuilder = new StringBuilder(128);
            // The capacity is passed as the reply length, so MCI writes at most 128 characters.
            mciSendString("status AlarmMedia mode", strBuilder, strBuilder.Capacity, IntPtr.Zero);
            return strBuilder.ToString();
        }
        public void Volume(int vol)
        {
            // Any value above 1000 leaves the current volume unchanged.
            if (vol <= 1000)
            {
                mciSendString("setaudio AlarmMedia volume to " + vol, null, 0, IntPtr.Zero);
            }
        }
        public void SetMaxVolume(int vol)
        {
            // The new ceiling is applied on the next Play call or fade tick.
            if (vol <= 1000)
            {
                maxVolume = vol;
            }
        }
    }
}
