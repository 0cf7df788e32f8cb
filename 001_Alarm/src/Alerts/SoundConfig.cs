/*
 * Holds the sound and voice alert settings as public fields. Defaults come from the field
 * initializers and the constructor, and the class converts itself to and from a flat list of XML
 * elements by hand. WriteXml emits one element per setting, with arrays written as a wrapper
 * holding one child per slot. ReadXml matches those element names back until it meets the closing
 * Sound element, and returns false if any value failed to parse or fewer than 52 settings were
 * seen. Four 33-slot arrays share one stage/intensity layout reached through paired Get/Set
 * accessors, the sleep-mode array packs two values per entry, and the constructor fills the voice
 * list that ReadXml checks saved voice names against.
 */
using System;
using System.Xml;
using Force.DeepCloner;

namespace Alerts
{
    /// <summary>
    /// Every setting is a public, mutable field that callers read and write directly. The array
    /// lengths fixed by the initializers are therefore part of the contract: the accessors compute
    /// slots against them, and ReadXml reads exactly that many items per array.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("Sound")]
    public class SoundSettings : System.ICloneable
    {
        /// <summary>
        /// Lower and upper bounds for volume values. The int volume fields start inside this range
        /// (SoundVolumeToAll and VsVolumeToIsAll at 100, VolumeAfterSoundStopped at 70), but the
        /// setters and ReadXml store whatever int they are given.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public const int MinVolume = 0;

        /// <summary>
        /// A const belongs to the type rather than an instance, so neither bound appears in the
        /// output of WriteXml.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore] public const int MaxVolume = 100;

        /// <summary>
        /// 33 flags in the layout shared with SoundPaths, VsEnabledToIs and VsVolumeToIs.
        /// Intensities 0 to 9 of stage s use slot s*10+intensity, so stages 0 to 2 fill slots 0 to
        /// 29. Intensity 10 of stage s uses slot 30+s, which is slots 30 to 32. Go through
        /// GetEnabled and SetEnabled rather than indexing by hand.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Enabled")]
        [System.Xml.Serialization.XmlArray("Sound_Enabled")]
        public bool[] SoundEnabled = new bool[33];

        /// <summary>
        /// Sound file path for each stage/intensity slot, in the same 33-slot layout. Entries stay
        /// null until they are set or loaded.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Path")]
        [System.Xml.Serialization.XmlArray("Sound_Path")]
        public string[] SoundPaths = new string[33];

        /// <summary>
        /// Eleven volumes, written and read in index order. ReadXml takes exactly eleven items from
        /// the Sound_Volume_toIS wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Volume")]
        [System.Xml.Serialization.XmlArray("Sound_Volume_toIS")]
        public int[] SoundVolumesToIs = new int[11];

        /// <summary>
        /// Three volumes, written and read in index order.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Volume")]
        [System.Xml.Serialization.XmlArray("Sound_Volume_toStage")]
        public int[] SoundVolumesToStage = new int[3];

        /// <summary>
        /// Starts at 100, the same value as MaxVolume.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Sound_Volume_toAll")]
        public int SoundVolumeToAll = 100;

        /// <summary>
        /// Written as lowercase true or false, like every bool field in this class, so that ReadXml
        /// can parse it back.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DS_Enabled")]
        public bool DsEnabled = false;

        /// <summary>
        /// Empty by default. ReadXml replaces it with the element's text, which may itself be
        /// empty.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DS_Device")]
        public string DsDevice = "";

        /// <summary>
        /// Plain int setting that starts at 0 and is round-tripped through decimal text.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DS_AlternativeDevice")]
        public int DsAlternativeDevice = 0;

        [System.Xml.Serialization.XmlElement("Preload_Enabled")]
        public bool PreloadEnabled = false;


        [System.Xml.Serialization.XmlElement("Beep_Enabled")]
        public bool BeepEnabled = false;

        /// <summary>
        /// Starts at 700. Sound_StopsAfter below starts at 10. Both are plain ints with no range
        /// check.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Sound_Interval")]
        public int SoundInterval = 700;

        [System.Xml.Serialization.XmlElement("Sound_StopsAfter")]
        public int SoundStopsAfter = 10;

        /// <summary>
        /// Three flags, left false until they are set or loaded.
        /// </summary>
        [System.Xml.Serialization.XmlArray("VS_Enabled")]
        [System.Xml.Serialization.XmlArrayItem("Enabled")]
        public bool[] VsEnabled = new bool[3];

        /// <summary>
        /// Three voice display names. After ReadXml has processed VS_Voice, each slot holds either
        /// a name from AvailableVoices or an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Voice")]
        [System.Xml.Serialization.XmlArray("VS_Voice")]
        public string[] VsVoices = new string[3];

        /// <summary>
        /// Filled by the constructor with the display names of the installed ja-JP speech voices,
        /// and used by ReadXml to validate VsVoices. It holds strings only, so the cast in ReadXml
        /// holds.
        /// </summary>
        public System.Collections.ArrayList AvailableVoices = new System.Collections.ArrayList();

        /// <summary>
        /// Starts at 2. VS_Ann2Required below starts at 25.
        /// </summary>
        [System.Xml.Serialization.XmlElement("VS_Ann1Repeats")]
        public int VsAnn1Repeats = 2;


        [System.Xml.Serialization.XmlElement("VS_Ann2Required")]
        public int VsAnn2Required = 25;


        /// <summary>
        /// Two intervals. The initializer zeroes them, and the constructor then sets them to 5 and
        /// 2, so a file without this element keeps 5 and 2.
        /// </summary>
        [System.Xml.Serialization.XmlArray("VS_CdInterval")]
        [System.Xml.Serialization.XmlArrayItem("Interval")]
        public int[] VsCdIntervals = new int[2];

        /// <summary>
        /// Two entries, which stay 0 unless they are loaded. VsAnnVelocities below works the same
        /// way.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Interval")]
        [System.Xml.Serialization.XmlArray("VS_AnnWordInterval")]
        public int[] VsAnnWordIntervals = new int[2];

        [System.Xml.Serialization.XmlArray("VS_AnnVelocity")]
        [System.Xml.Serialization.XmlArrayItem("Velocity")]
        public int[] VsAnnVelocities = new int[2];


        [System.Xml.Serialization.XmlElement("VS_AddIStoCd_Enabled")]
        public bool VsAddIsToCdEnabled = false;

        /// <summary>
        /// Two intervals. The constructor sets them to 2 and 5 after the initializer zeroes them.
        /// </summary>
        [System.Xml.Serialization.XmlArray("VS_AddIStoCd_Interval")]
        [System.Xml.Serialization.XmlArrayItem("Interval")]
        public int[] VsAddIsToCdIntervals = new int[2];

        [System.Xml.Serialization.XmlElement("VS_AddTraining_Enabled")]
        public bool VsAddTrainingEnabled = false;

        [System.Xml.Serialization.XmlElement("VS_Cd_Sokuji_Enabled")]
        public bool VsCdSokujiEnabled = false;

        [System.Xml.Serialization.XmlElement("VS_Notify_Area_Enabled")]
        public bool VsNotifyAreaEnabled = false;

        [System.Xml.Serialization.XmlElement("VS_Notify_Area_ESI")]
        public int VsNotifyAreaEsi = 0;

        [System.Xml.Serialization.XmlElement("VS_Mod_Renotify_Enabled")]
        public bool VsModRenotifyEnabled = false;

        [System.Xml.Serialization.XmlElement("VS_Mod_Renotify_ESI")]
        public int VsModRenotifyEsi = 0;

        [System.Xml.Serialization.XmlElement("VS_Mod_Renotify_ChangedOnly_Enabled")]
        public bool VsModRenotifyChangedOnlyEnabled = false;


        [System.Xml.Serialization.XmlElement("VS_Enabled_toIS_Enabled")]
        public bool VsEnabledToIsEnabled = false;

        /// <summary>
        /// 33 flags in the same stage/intensity layout as SoundEnabled, reached through
        /// GetEnabledToIs and SetEnabledToIs.
        /// </summary>
        [System.Xml.Serialization.XmlArray("VS_Enabled_toIS")]
        [System.Xml.Serialization.XmlArrayItem("Enabled")]
        public bool[] VsEnabledToIs = new bool[33];

        [System.Xml.Serialization.XmlElement("VS_Volume_toIS_Enabled")]
        public bool VsVolumeToIsEnabled = false;

        /// <summary>
        /// 33 volumes in the same stage/intensity layout, reached through GetVolumeToIs and
        /// SetVolumeToIs. They start at 0, not at MaxVolume.
        /// </summary>
        [System.Xml.Serialization.XmlArray("VS_Volume_toIS")]
        [System.Xml.Serialization.XmlArrayItem("Volume")]
        public int[] VsVolumeToIs = new int[33];

        /// <summary>
        /// Starts at 100, like SoundVolumeToAll.
        /// </summary>
        [System.Xml.Serialization.XmlElement("VS_Volume_toIS_All")]
        public int VsVolumeToIsAll = 100;

        [System.Xml.Serialization.XmlElement("Sleepmode_Enabled")]
        public bool SleepmodeEnabled = false;

        [System.Xml.Serialization.XmlElement("Sleepmode_BorderIS")]
        public int SleepmodeBorderIs = 0;

        /// <summary>
        /// Four ints read as two pairs. GetSleepDuration(0) combines entries 0 and 1, and
        /// GetSleepDuration(1) combines entries 2 and 3.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Sleepmode_Duration")]
        [System.Xml.Serialization.XmlArrayItem("Duration")]
        public int[] SleepmodeDurations = new int[4];

        [System.Xml.Serialization.XmlElement("StartFromTheBeginningWESIChanges_Enabled")]
        public bool StartFromBeginningWesiChangesEnabled = false;

        /// <summary>
        /// Unlike most flags here, this one starts true, as do the next two.
        /// </summary>
        [System.Xml.Serialization.XmlElement("StartFromTheBeginningWESIGoesUp_Enabled")]
        public bool StartFromBeginningWesiGoesUpEnabled = true;

        [System.Xml.Serialization.XmlElement("NotificationAfterSoundStopped_Enabled")]
        public bool NotificationAfterSoundStoppedEnabled = true;

        [System.Xml.Serialization.XmlElement("IgnoreAnn2RequirementWAnn2Changes_Enabled")]
        public bool IgnoreAnn2RequirementEnabled = true;

        [System.Xml.Serialization.XmlElement("TurnOffDisplay_Enabled")]
        public bool TurnOffDisplayEnabled = false;

        [System.Xml.Serialization.XmlElement("NotifyAtLeastOneTime_Enabled")]
        public bool NotifyAtLeastOneTimeEnabled = false;

        [System.Xml.Serialization.XmlElement("VolumeAfterSoundStopped")]
        public int VolumeAfterSoundStopped = 70;

        [System.Xml.Serialization.XmlElement("NotNotifyMagnitude1_Enabled")]
        public bool NotNotifyMagnitude1Enabled = false;

        [System.Xml.Serialization.XmlElement("BeepOnlyFirstTime_Enabled")]
        public bool BeepOnlyFirstTimeEnabled = false;

        [System.Xml.Serialization.XmlElement("NotificationWaitsNotification_Enabled")]
        public bool NotificationWaitsEnabled = false;

        [System.Xml.Serialization.XmlElement("NotificationBeforeSoundStoppedWaitsNotification_Enabled")]
        public bool NotificationBeforeSoundStoppedWaitsEnabled = false;

        [System.Xml.Serialization.XmlElement("NotificationAfterSoundStoppedWaitsNotification_Enabled")]
        public bool NotificationAfterSoundStoppedWaitsEnabled = false;

        [System.Xml.Serialization.XmlElement("CancelNotificationWaitsNotification_Enabled")]
        public bool CancelNotificationWaitsEnabled = false;

        [System.Xml.Serialization.XmlElement("ReNotifyFinalReport_Enabled")]
        public bool ReNotifyFinalReportEnabled = false;

        /// <summary>
        /// Stored as an int. WriteXml writes its ToString text and ReadXml parses it back as an
        /// int.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Ann2AreaNotificationMode")]
        public int Ann2AreaNotificationMode = 0;

        [System.Xml.Serialization.XmlElement("VS_Cd_NotificationAfterSoundStopped_SendCmdToHue")]
        public bool CdNotificationAfterSoundStoppedSendCmdToHue = false;

        /// <summary>
        /// Four ordered levels with explicit values 0 through 3, so a cast to or from int maps
        /// directly onto those numbers.
        /// </summary>
        public enum SoundLevel
        {
            Level0 = 0,

            Level1 = 1,

            Level2 = 2,

            Level3 = 3
        }

        /// <summary>
        /// Intensities 0 to 9 map to slot stage*10+intensity. Intensity 10 cannot use that formula,
        /// because for stage 0 it would give slot 10, which belongs to stage 1, intensity 0. It
        /// goes to the tail at 30+stage instead. For example, stage 1, intensity 4 gives slot 14,
        /// and stage 2, intensity 10 gives slot 32. Only stages 0 to 2 and intensities 0 to 10
        /// reach their own slot: stage 3 with intensity 0 gives slot 30, which is stage 0's
        /// intensity-10 slot.
        /// </summary>
        public bool GetEnabled(int stage, int intensity)
        {
            if (intensity == 10)
                return SoundEnabled[30 + stage];
            return SoundEnabled[stage * 10 + intensity];
        }

        /// <summary>
        /// Computes the same slot as GetEnabled, so a value written for a (stage, intensity) pair
        /// is read back by that same pair. An index past slot 32 throws IndexOutOfRangeException.
        /// </summary>
        public void SetEnabled(int stage, int intensity, bool value)
        {
            if (intensity == 10)
                SoundEnabled[30 + stage] = value;
            else
                SoundEnabled[stage * 10 + intensity] = value;
        }

        /// <summary>
        /// Same slot mapping as GetEnabled, applied to SoundPaths. Returns null for a slot that was
        /// never set or loaded.
        /// </summary>
        public String GetPath(int stage, int intensity)
        {
            if (intensity == 10)
                return SoundPaths[30 + stage];
            return SoundPaths[stage * 10 + intensity];
        }

        /// <summary>
        /// Writes the slot that GetPath reads. Null and empty strings are stored as given.
        /// </summary>
        public void SetPath(int stage, int intensity, String value)
        {
            if (intensity == 10)
                SoundPaths[30 + stage] = value;
            else
                SoundPaths[stage * 10 + intensity] = value;
        }

        /// <summary>
        /// Same slot mapping as GetEnabled, applied to VsEnabledToIs.
        /// </summary>
        public bool GetEnabledToIs(int stage, int intensity)
        {
            if (intensity == 10)
                return VsEnabledToIs[30 + stage];
            return VsEnabledToIs[stage * 10 + intensity];
        }

        /// <summary>
        /// Writes the slot that GetEnabledToIs reads, with the same branch for intensity 10.
        /// </summary>
        public void SetEnabledToIs(int stage, int intensity, bool value)
        {
            if (intensity == 10)
                VsEnabledToIs[30 + stage] = value;
            else
                VsEnabledToIs[stage * 10 + intensity] = value;
        }

        /// <summary>
        /// Same slot mapping as GetEnabled, applied to VsVolumeToIs. For example, stage 0,
        /// intensity 10 reads slot 30.
        /// </summary>
        public int GetVolumeToIs(int stage, int intensity)
        {
            if (intensity == 10)
                return VsVolumeToIs[30 + stage];
            return VsVolumeToIs[stage * 10 + intensity];
        }

        /// <summary>
        /// Writes the slot that GetVolumeToIs reads. The value is not checked against MinVolume or
        /// MaxVolume.
        /// </summary>
        public void SetVolumeToIs(int stage, int intensity, int value)
        {
            if (intensity == 10)
                VsVolumeToIs[30 + stage] = value;
            else
                VsVolumeToIs[stage * 10 + intensity] = value;
        }

        /// <summary>
        /// Combines one pair: the first entry is multiplied by 60 and the second is added. For
        /// example, entries 1 and 30 give 90. With four entries only index 0 or 1 is valid; index 2
        /// reaches entry 4 and throws IndexOutOfRangeException.
        /// </summary>
        public int GetSleepDuration(int index)
        {
            return SleepmodeDurations[(index * 2)] * 60 + SleepmodeDurations[(index * 2 + 1)];
        }

        /// <summary>
        /// part chooses the member of the pair: 0 is the entry weighted by 60 and 1 is the entry
        /// added as is. For example, index 1, part 0 writes entry 2. Values are stored unchecked,
        /// so a second entry of 75 simply adds 75 to the sum.
        /// </summary>
        public void SetSleepDuration(int index, int part, int value)
        {
            SleepmodeDurations[(index * 2 + part)] = value;
        }

        /// <summary>
        /// Runs before any load, setting the non-zero array defaults and collecting the voice
        /// names. Every instance therefore has AvailableVoices ready for ReadXml to check against.
        /// </summary>
        public SoundSettings()
        {
            // These defaults are set here because the array initializers above can only create
            // zeroed arrays. ReadXml overwrites them only when their elements are present.
            VsCdIntervals[0] = 5;
            VsCdIntervals[1] = 2;
            VsAddIsToCdIntervals[0] = 2;
            VsAddIsToCdIntervals[1] = 5;
            // The empty catch keeps construction from failing if enumerating voices throws.
            // AvailableVoices is then left empty, or holding whatever was added before the
            // failure.
            try
            {
                // SpeechSynthesizer.AllVoices lists the voices installed on the system.
                foreach (Windows.Media.SpeechSynthesis.VoiceInformation voice in
                    Windows.Media.SpeechSynthesis.SpeechSynthesizer.AllVoices)
                {
                    // Only voices whose language tag is exactly ja-JP are kept. Their display
                    // names are what VsVoices holds after loading.
                    if (voice.Language == "ja-JP")
                        AvailableVoices.Add(voice.DisplayName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads sibling elements until the end tag named Sound, or until the input runs out. Each
        /// element is matched by local name and assigned to its field. A parse error does not stop
        /// the loop, so settings before and after a bad value are still applied. Element names that
        /// no case matches are skipped without effect. The method returns false if any value failed
        /// or if fewer than 52 settings were recognised, and true otherwise.
        /// </summary>
        public bool ReadXml(System.Xml.XmlReader reader)
        {
            // Increases once per recognised element, so a repeated element counts again. For
            // example, 51 distinct settings with one of them repeated still reach 52.
            int count = 0;
            // Starts true and only ever turns false. Later successes never restore it.
            bool success = true;
            while (reader.Read())
            {
                // Stopping on the Sound end tag leaves everything after this block unread when the
                // settings sit inside a larger document.
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.LocalName == "Sound")
                {
                    break;
                }
                // Only element start tags are dispatched. Text, whitespace and end tags fall
                // through to the next Read.
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Catches parse failures from the scalar cases below. The array cases also
                    // catch per item, so one bad item does not abandon the rest of its array.
                    try
                    {
                        string localName = reader.LocalName;
                        switch (localName)
                        {
                            // Every array case uses this pattern: for each slot, move forward to
                            // the next element start and read it as one item. Items are taken by
                            // position and their names are not checked, so the wrapper must hold
                            // exactly as many children as the array has slots.
                            case "Sound_Enabled":
                            {
                                int i;
                                for (i = 0; i < SoundEnabled.Length; i++)
                                {
                                    // Skips the wrapper's whitespace and closing tags until the
                                    // next element start. If the input ends first, the read below
                                    // fails and is caught.
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // ReadElementContentAsBoolean accepts the XML Schema forms
                                        // true, false, 1 and 0. It leaves the reader after the
                                        // item's end tag, ready for the next slot.
                                        SoundEnabled[i] = reader.ReadElementContentAsBoolean();
                                    }
                                    catch (Exception)
                                    {
                                        // The slot keeps its previous value, either the default or
                                        // an earlier load, and the loop moves on to the next slot.
                                        success = false;
                                    }
                                }
                                // The array counts as one recognised setting even if some of its
                                // items failed, but success is already false in that case.
                                count++;
                                break;
                            }
                            case "Sound_Path":
                            {
                                int i;
                                for (i = 0; i < SoundPaths.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // Paths are taken verbatim, including empty text.
                                        SoundPaths[i] = reader.ReadElementContentAsString();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "Sound_Volume_toIS":
                            {
                                int i;
                                for (i = 0; i < SoundVolumesToIs.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // Each item must parse as an int. Text such as 50.5 fails,
                                        // and that slot keeps its old value.
                                        SoundVolumesToIs[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "Sound_Volume_toStage":
                            {
                                int i;
                                for (i = 0; i < SoundVolumesToStage.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        SoundVolumesToStage[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "Sound_Volume_toAll":
                                // Scalar cases read the element's text directly. A bad value
                                // throws before count++, so the field stays unchanged, the setting
                                // is not counted, and the outer catch clears success.
                                SoundVolumeToAll = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "DS_Enabled":
                                DsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "DS_Device":
                                // Any text is accepted here, so this case fails only if the
                                // element is not a simple text element.
                                DsDevice = reader.ReadElementContentAsString();
                                count++;
                                break;
                            case "DS_AlternativeDevice":
                                DsAlternativeDevice = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "Preload_Enabled":
                                PreloadEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "Beep_Enabled":
                                BeepEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "Sound_Interval":
                                SoundInterval = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "Sound_StopsAfter":
                                SoundStopsAfter = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_Enabled":
                            {
                                int i;
                                for (i = 0; i < VsEnabled.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        VsEnabled[i] = reader.ReadElementContentAsBoolean();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_Voice":
                            {
                                int i;
                                for (i = 0; i < VsVoices.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // The saved name is read first and then checked against
                                        // the names enumerated at construction.
                                        VsVoices[i] = reader.ReadElementContentAsString();
                                        // An unlisted name is replaced by the first available
                                        // voice, or by an empty string if no ja-JP voice was
                                        // found. Either way the slot ends up holding a name the
                                        // current system offers, or an empty string.
                                        if (!AvailableVoices.Contains(VsVoices[i]))
                                        {
                                            // AvailableVoices is an untyped ArrayList, so its
                                            // first element needs a cast back to String.
                                            if (AvailableVoices.Count > 0)
                                                VsVoices[i] = (String)AvailableVoices[0];
                                            else
                                                VsVoices[i] = "";
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_Ann1Repeats":
                                VsAnn1Repeats = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_Ann2Required":
                                VsAnn2Required = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_CdInterval":
                            {
                                int i;
                                for (i = 0; i < VsCdIntervals.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        VsCdIntervals[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_AnnWordInterval":
                            {
                                int i;
                                for (i = 0; i < VsAnnWordIntervals.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        VsAnnWordIntervals[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_AnnVelocity":
                            {
                                int i;
                                for (i = 0; i < VsAnnVelocities.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        VsAnnVelocities[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_AddIStoCd_Enabled":
                                VsAddIsToCdEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_AddIStoCd_Interval":
                            {
                                int i;
                                for (i = 0; i < VsAddIsToCdIntervals.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        VsAddIsToCdIntervals[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_AddTraining_Enabled":
                                VsAddTrainingEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Cd_Sokuji_Enabled":
                                VsCdSokujiEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Notify_Area_Enabled":
                                VsNotifyAreaEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Notify_Area_ESI":
                                VsNotifyAreaEsi = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_Mod_Renotify_Enabled":
                                VsModRenotifyEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Mod_Renotify_ESI":
                                VsModRenotifyEsi = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_Mod_Renotify_ChangedOnly_Enabled":
                                VsModRenotifyChangedOnlyEnabled = reader.ReadElementContentAsBoolean();
                                // Every scalar case from here on follows the same parse, assign
                                // and count steps, differing only in element name and value type.
                                count++;
                                break;
                            case "VS_Enabled_toIS_Enabled":
                                VsEnabledToIsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Enabled_toIS":
                            {
                                int i;
                                for (i = 0; i < VsEnabledToIs.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // Same positional 33-item read as Sound_Enabled, so the
                                        // saved slots keep the stage/intensity layout used by
                                        // GetEnabledToIs.
                                        VsEnabledToIs[i] = reader.ReadElementContentAsBoolean();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_Volume_toIS_Enabled":
                                VsVolumeToIsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VS_Volume_toIS":
                            {
                                int i;
                                for (i = 0; i < VsVolumeToIs.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // Reads 33 volumes by position into the layout used by
                                        // GetVolumeToIs.
                                        VsVolumeToIs[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "VS_Volume_toIS_All":
                                VsVolumeToIsAll = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "Sleepmode_Enabled":
                                SleepmodeEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "Sleepmode_BorderIS":
                                SleepmodeBorderIs = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "Sleepmode_Duration":
                            {
                                int i;
                                for (i = 0; i < SleepmodeDurations.Length; i++)
                                {
                                    while (reader.Read() && reader.NodeType != System.Xml.XmlNodeType.Element)
                                    {
                                    }
                                    try
                                    {
                                        // Reads all four entries in order, so the two pairs read
                                        // by GetSleepDuration are restored together.
                                        SleepmodeDurations[i] = reader.ReadElementContentAsInt();
                                    }
                                    catch (Exception)
                                    {
                                        success = false;
                                    }
                                }
                                count++;
                                break;
                            }
                            case "StartFromTheBeginningWESIChanges_Enabled":
                                StartFromBeginningWesiChangesEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "StartFromTheBeginningWESIGoesUp_Enabled":
                                StartFromBeginningWesiGoesUpEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "NotificationAfterSoundStopped_Enabled":
                                NotificationAfterSoundStoppedEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "IgnoreAnn2RequirementWAnn2Changes_Enabled":
                                IgnoreAnn2RequirementEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "TurnOffDisplay_Enabled":
                                TurnOffDisplayEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "NotifyAtLeastOneTime_Enabled":
                                NotifyAtLeastOneTimeEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "VolumeAfterSoundStopped":
                                VolumeAfterSoundStopped = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "NotNotifyMagnitude1_Enabled":
                                NotNotifyMagnitude1Enabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "BeepOnlyFirstTime_Enabled":
                                BeepOnlyFirstTimeEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "NotificationWaitsNotification_Enabled":
                                NotificationWaitsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "NotificationBeforeSoundStoppedWaitsNotification_Enabled":
                                NotificationBeforeSoundStoppedWaitsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "NotificationAfterSoundStoppedWaitsNotification_Enabled":
                                NotificationAfterSoundStoppedWaitsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "CancelNotificationWaitsNotification_Enabled":
                                CancelNotificationWaitsEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "ReNotifyFinalReport_Enabled":
                                ReNotifyFinalReportEnabled = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                            case "Ann2AreaNotificationMode":
                                Ann2AreaNotificationMode = reader.ReadElementContentAsInt();
                                count++;
                                break;
                            case "VS_Cd_NotificationAfterSoundStopped_SendCmdToHue":
                                CdNotificationAfterSoundStoppedSendCmdToHue = reader.ReadElementContentAsBoolean();
                                count++;
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        success = false;
                    }
                }
            }
            // 52 equals the number of cases in the switch, one for each element WriteXml emits. A
            // complete block written by WriteXml reaches it exactly, while a block missing any
            // setting returns false even though the settings it did contain were applied.
            if (count < 52)
                success = false;
            else
                return success;
            return success;
        }

        /// <summary>
        /// Emits the settings as a flat run of child elements with no enclosing element. The caller
        /// must open and close the Sound element around this call, because ReadXml stops at that
        /// end tag. Arrays become a wrapper with one child per slot in index order, which is the
        /// order ReadXml assigns them back.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Sound_Enabled");
            for (int i = 0; i < SoundEnabled.Length; i++)
            {
                writer.WriteStartElement("Enabled");
                // bool.ToString gives True or False, which are not valid XML Schema booleans.
                // Lowercasing produces the true and false that ReadElementContentAsBoolean parses.
                writer.WriteValue(SoundEnabled[i].ToString().ToLower());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_Path");
            for (int i = 0; i < SoundPaths.Length; i++)
            {
                writer.WriteStartElement("Path");
                // The writer escapes the path as element text, so characters such as & and <
                // survive the round trip.
                writer.WriteValue(SoundPaths[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_Volume_toIS");
            for (int i = 0; i < SoundVolumesToIs.Length; i++)
            {
                writer.WriteStartElement("Volume");
                // The int overload of WriteValue writes invariant decimal text, which
                // ReadElementContentAsInt parses regardless of the current culture.
                writer.WriteValue(SoundVolumesToIs[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_Volume_toStage");
            for (int i = 0; i < SoundVolumesToStage.Length; i++)
            {
                writer.WriteStartElement("Volume");
                writer.WriteValue(SoundVolumesToStage[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_Volume_toAll");
            // Single values are written directly inside their own element, with no item wrapper,
            // matching the scalar cases in ReadXml.
            writer.WriteValue(SoundVolumeToAll);
            writer.WriteEndElement();
            writer.WriteStartElement("DS_Enabled");
            writer.WriteValue(DsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("DS_Device");
            writer.WriteValue(DsDevice);
            writer.WriteEndElement();
            writer.WriteStartElement("DS_AlternativeDevice");
            writer.WriteValue(DsAlternativeDevice);
            writer.WriteEndElement();
            writer.WriteStartElement("Preload_Enabled");
            writer.WriteValue(PreloadEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("Beep_Enabled");
            writer.WriteValue(BeepEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_Interval");
            writer.WriteValue(SoundInterval);
            writer.WriteEndElement();
            writer.WriteStartElement("Sound_StopsAfter");
            writer.WriteValue(SoundStopsAfter);
            writer.WriteEndElement();
            // Child names are written for readability only, since ReadXml picks items by position.
            writer.WriteStartElement("VS_Enabled");
            for (int i = 0; i < VsEnabled.Length; i++)
            {
                writer.WriteStartElement("Enabled");
                writer.WriteValue(VsEnabled[i].ToString().ToLower());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Voice");
            for (int i = 0; i < VsVoices.Length; i++)
            {
                writer.WriteStartElement("Voice");
                // Writes whatever names the slots hold, including the empty strings ReadXml
                // substitutes.
                writer.WriteValue(VsVoices[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Ann1Repeats");
            writer.WriteValue(VsAnn1Repeats);
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Ann2Required");
            writer.WriteValue(VsAnn2Required);
            writer.WriteEndElement();
            writer.WriteStartElement("VS_CdInterval");
            for (int i = 0; i < VsCdIntervals.Length; i++)
            {
                writer.WriteStartElement("Interval");
                writer.WriteValue(VsCdIntervals[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_AnnWordInterval");
            for (int i = 0; i < VsAnnWordIntervals.Length; i++)
            {
                writer.WriteStartElement("Interval");
                writer.WriteValue(VsAnnWordIntervals[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_AnnVelocity");
            for (int i = 0; i < VsAnnVelocities.Length; i++)
            {
                writer.WriteStartElement("Velocity");
                writer.WriteValue(VsAnnVelocities[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_AddIStoCd_Enabled");
            writer.WriteValue(VsAddIsToCdEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_AddIStoCd_Interval");
            for (int i = 0; i < VsAddIsToCdIntervals.Length; i++)
            {
                writer.WriteStartElement("Interval");
                writer.WriteValue(VsAddIsToCdIntervals[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_AddTraining_Enabled");
            writer.WriteValue(VsAddTrainingEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Cd_Sokuji_Enabled");
            writer.WriteValue(VsCdSokujiEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Notify_Area_Enabled");
            writer.WriteValue(VsNotifyAreaEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Notify_Area_ESI");
            writer.WriteValue(VsNotifyAreaEsi);
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Mod_Renotify_Enabled");
            writer.WriteValue(VsModRenotifyEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Mod_Renotify_ESI");
            writer.WriteValue(VsModRenotifyEsi);
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Mod_Renotify_ChangedOnly_Enabled");
            writer.WriteValue(VsModRenotifyChangedOnlyEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Enabled_toIS_Enabled");
            writer.WriteValue(VsEnabledToIsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            // 33 items in slot order, so a round trip keeps each stage/intensity pair in its slot.
            writer.WriteStartElement("VS_Enabled_toIS");
            for (int i = 0; i < VsEnabledToIs.Length; i++)
            {
                writer.WriteStartElement("Enabled");
                writer.WriteValue(VsEnabledToIs[i].ToString().ToLower());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Volume_toIS_Enabled");
            writer.WriteValue(VsVolumeToIsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Volume_toIS");
            for (int i = 0; i < VsVolumeToIs.Length; i++)
            {
                writer.WriteStartElement("Volume");
                writer.WriteValue(VsVolumeToIs[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Volume_toIS_All");
            writer.WriteValue(VsVolumeToIsAll);
            writer.WriteEndElement();
            writer.WriteStartElement("Sleepmode_Enabled");
            writer.WriteValue(SleepmodeEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("Sleepmode_BorderIS");
            writer.WriteValue(SleepmodeBorderIs);
            writer.WriteEndElement();
            // All four entries are written, keeping both pairs read by GetSleepDuration.
            writer.WriteStartElement("Sleepmode_Duration");
            for (int i = 0; i < SleepmodeDurations.Length; i++)
            {
                writer.WriteStartElement("Duration");
                writer.WriteValue(SleepmodeDurations[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("StartFromTheBeginningWESIChanges_Enabled");
            writer.WriteValue(StartFromBeginningWesiChangesEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("StartFromTheBeginningWESIGoesUp_Enabled");
            writer.WriteValue(StartFromBeginningWesiGoesUpEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("NotificationAfterSoundStopped_Enabled");
            writer.WriteValue(NotificationAfterSoundStoppedEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("IgnoreAnn2RequirementWAnn2Changes_Enabled");
            writer.WriteValue(IgnoreAnn2RequirementEnabled.ToString().ToLower());
            writer.WriteEndElement();
            // ReadXml dispatches by name, so the write order does not have to follow its switch.
            // These two elements are written in the reverse order of their cases there.
            writer.WriteStartElement("NotifyAtLeastOneTime_Enabled");
            writer.WriteValue(NotifyAtLeastOneTimeEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("TurnOffDisplay_Enabled");
            writer.WriteValue(TurnOffDisplayEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("VolumeAfterSoundStopped");
            writer.WriteValue(VolumeAfterSoundStopped);
            writer.WriteEndElement();
            writer.WriteStartElement("NotNotifyMagnitude1_Enabled");
            writer.WriteValue(NotNotifyMagnitude1Enabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("BeepOnlyFirstTime_Enabled");
            writer.WriteValue(BeepOnlyFirstTimeEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("NotificationWaitsNotification_Enabled");
            writer.WriteValue(NotificationWaitsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("NotificationBeforeSoundStoppedWaitsNotification_Enabled");
            writer.WriteValue(NotificationBeforeSoundStoppedWaitsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("NotificationAfterSoundStoppedWaitsNotification_Enabled");
            writer.WriteValue(NotificationAfterSoundStoppedWaitsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("CancelNotificationWaitsNotification_Enabled");
            writer.WriteValue(CancelNotificationWaitsEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("ReNotifyFinalReport_Enabled");
            writer.WriteValue(ReNotifyFinalReportEnabled.ToString().ToLower());
            writer.WriteEndElement();
            writer.WriteStartElement("Ann2AreaNotificationMode");
            // Written as the int's ToString text rather than through the int overload, and read
            // back with ReadElementContentAsInt.
            writer.WriteValue(Ann2AreaNotificationMode.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("VS_Cd_NotificationAfterSoundStopped_SendCmdToHue");
            writer.WriteValue(CdNotificationAfterSoundStoppedSendCmdToHue.ToString().ToLower());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns a deep copy through the DeepClone extension from Force.DeepCloner, so the arrays
        /// and the AvailableVoices list in the clone are separate objects from the originals.
        /// </summary>
        public Object Clone()
        {
            return this.DeepClone();
        }
    }

    /// <summary>
    /// Pairs a ulong key with an int index and orders entries by key, then by index. This gives a
    /// total order when duplicate keys would otherwise compare equal.
    /// </summary>
    internal class SortableEntry : System.IComparable
    {
        /// <summary>
        /// Primary sort key, compared with ulong.CompareTo, so the full unsigned range orders
        /// correctly.
        /// </summary>
        public ulong Key = 0UL;

        /// <summary>
        /// Tie-breaker used only when the keys are equal.
        /// </summary>
        public int Index = 0;

        /// <summary>
        /// Leaves Key at 0 and Index at 0, which is the lowest key any entry can have.
        /// </summary>
        public SortableEntry()
        {
        }

        /// <summary>
        /// Sets both fields in one step.
        /// </summary>
        public SortableEntry(ulong key, int index)
        {
            Key = key;
            Index = index;
        }

        /// <summary>
        /// Key order decides first. On equal keys the index difference decides, so (5, 2) sorts
        /// before (5, 7) because 2 - 7 is negative. obj must be a SortableEntry: any other type
        /// throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result;
            // Assigns and tests in one expression, returning as soon as the keys differ.
            if ((result = Key.CompareTo(((SortableEntry)obj).Key)) != 0)
                return result;
            // Reached only when the keys are equal. The sign of the difference orders the indices
            // ascending, and equal indices give 0.
            return Index - ((SortableEntry)obj).Index;
        }
    }
}
