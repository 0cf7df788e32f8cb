/*
 * Keeps the program's settings in static fields, loads them from a per-user key under
 * HKCU\SOFTWARE and writes them back as DWord and string values. Load reads each value in its own
 * try block, so a missing, mistyped or out-of-range value falls back to a default without stopping
 * the other reads. It then pushes two settings out to the system: a per-user Run entry and a
 * machine-wide Windows Update policy value. The shared IsRestrictedUser flag links these steps: a
 * failed system write sets it, and while it is set both system writers do nothing. Setters change
 * memory only; Save persists them, and Load may run a first-start wizard that ends in a Save.
 */
namespace Alarm.Core {
	
	public static class AlarmRegistry {
		#region Members
		/// <summary>
		/// Once true, PreventWindowsUpdateRestart and StartWithWindows no longer touch the
		/// registry. Load clears it again when HKCU\SOFTWARE opens for writing.
		/// </summary>
		public static bool IsRestrictedUser    = false; //if user doesn't have rights to registry or whatever. (basically should be false 99.999% of time)
		/// <summary>
		/// Load sets this to true only when the startup wizard ran during that call, and to false
		/// otherwise; Save never writes it to the registry.
		/// </summary>
		public static bool IsInitialStartup    = false; //Is initial startup (prevents windows from restarting when you're still configuring everything)
		#region Defaults
			/// <summary>
			/// Load's catch blocks take their numbers from here; their true/false fallbacks are
			/// written out and must match these values.
			/// </summary>
			public static class Defaults {
				/// <summary>
				/// Besides Load's fallbacks, these constants feed several field initializers and
				/// SetDefaults, so a change here takes effect in each place that names it.
				/// </summary>
				public const bool   AllowAutoSnooze        = false;
				public const bool   AllowChangeBeepFrequency = false;
				public const bool   AllowChangeOpacity       = false;
				public const bool   AllowInfiniteAutoSnooze  = false;
				public const string ApplicationLauncherFilename = "";
				public const bool   AllowSnooze              = true;
				public const bool   AlwaysOnTop              = false;
				/// <summary>
				/// BeepsPerMinute, FadeMusicTime, LastUpdateCheck, MaximumAutoSnoozes, SnoozeTime,
				/// UpdateOccurrence, VolumeLevel and WindowOpacity are assigned by name in Load's
				/// catch blocks. That happens when the stored value is missing or not a DWord, and,
				/// for all but LastUpdateCheck, when it is out of range.
				/// </summary>
				public const int    BeepsPerMinute           = 100;
				public const bool   CheckForUpdates          = true;
				/// <summary>
				/// Load's outer failure path forces this setting to false in memory, whatever the
				/// default says.
				/// </summary>
				public const bool   PreventWindowsUpdateRestart = true;
				public const bool   DisplayAllMinutePossibilities = false;
				public const bool   FadeMusic= true;
				public const int    FadeMusicTime = 0;
				public const bool   FocusAlarmTime = true;
				public const int    LastUpdateCheck = 0;
				public const int    MaximumAutoSnoozes = 5;
				public const bool   MinimizeToTray= false;
				public const string MorningReminderText = "";
				public const bool   NewSongEachTime= true;
				public const bool   RandomizePlaylist= true;
				public const bool   ResetAutoSnoozeCount = false;
				public const bool   RestoreLastAlarmTime= false;
				public const bool   RetainFocus= false;
				/// <summary>
				/// With false as the default, the wizard in Load runs only when the stored
				/// ShowWizard value is exactly 1.
				/// </summary>
				public const bool   ShowStartupWizard= false;
				public const int    SnoozeTime= 7;
				public const bool   StartWithWindows= false;
				public const int    UpdateOccurrence= 2;
				public const bool   UseApplicationLauncher = false;
				public const bool   UseBeepingInstead = false;
				public const bool   UseMorningReminder = false;
				public const int    VolumeLevel= 100;
				public const int    WindowOpacity= 100;
			}
		#endregion
		#region Pre-made Getters / Setters
			#region Getters
				/// <summary>
				/// Getters return the in-memory values last set by Load, SetDefaults or a setter;
				/// none of them reads the registry.
				/// </summary>
				public static bool GetAllowAutoSnooze() { return allowAutoSnooze; }
				public static bool GetAllowChangeFrequency() { return allowChangeFrequency; }
				public static bool GetAllowChangeOpacity() { return allowChangeOpacity; }
				public static bool GetAllowInfiniteAutoSnooze() { return allowInfiniteAutoSnooze; }
				public static bool GetAllowSnooze() { return allowSnooze; }
				public static bool GetAlwaysOnTop() { return alwaysOnTop; }
				public static string GetApplicationFilename() { return applicationFilename; }
				public static int GetBeepsPerMinute() { return beepsPerMinute; }
				public static bool GetCheckForUpdates() { return checkForUpdates; }
				public static bool GetDisplayAllMinutePossibilities() { return displayAllMinutePossibilities; }
				public static bool GetFadeMusic() { return fadeMusic; }
				public static int GetFadeMusicTime() { return fadeMusicTime; }
				public static bool GetFocusAlarmTime() { return focusAlarmTime; }
				public static int GetLastUpdateCheck() { return lastUpdateCheck; }
				public static int GetMaxAutoSnoozes() { return maxAutoSnoozes; }
				public static bool GetMinimizeToTray() { return minimizeToTray; }
				public static string GetMorningReminderText() { return morningReminderText; }
				public static bool GetNewSongEachTime() { return newSongEachTime; }
				public static bool GetPreventWindowsUpdateRestart() { return preventWindowsUpdateRestart; }
				public static bool GetRandomizePlaylist() { return randomizePlaylist; }
				public static bool GetResetAutoSnoozeCount() { return resetAutoSnoozeCount; }
				public static bool GetRestoreLastTime() { return restoreLastTime; }
				public static bool GetRetainFocus() { return retainFocus; }
				public static bool GetShowWizard() { return showWizard; }
				public static int GetSnoozeTime() { return snoozeTime; }
				public static bool GetStartWithWindows() { return startWithWindows; }
				/// <summary>
				/// There is no Defaults entry for the update branch. Load falls back to a resource
				/// string, and SetDefaults leaves this field unchanged.
				/// </summary>
				public static string GetUpdateBranch() { return updateBranch; }
				public static int GetUpdateOccurrence() { return updateOccurrence; }
				public static bool GetUseApplicationLauncher() { return useApplicationLauncher; }
				public static bool GetUseBeepingInstead() { return useBeepingInstead; }
				public static bool GetUseMorningReminder() { return useMorningReminder; }
				public static int GetVolumeLevel() { return volumeLevel; }
				public static int GetWindowOpacity() { return windowOpacity; }
			#endregion
			#region Setters
				/// <summary>
				/// Setters store the value unchecked and only in memory. Ranges are enforced only
				/// when Load reads the registry, and nothing persists until Save runs.
				/// SetStartWithWindows and SetPreventWindowsUpdateRestart do not touch the system;
				/// the methods StartWithWindows and PreventWindowsUpdateRestart do.
				/// </summary>
				public static void SetAllowAutoSnooze(bool a) { allowAutoSnooze = a; }
				public static void SetAllowChangeFrequency(bool f) { allowChangeFrequency = f; }
				public static void SetAllowChangeOpacity(bool o) { allowChangeOpacity = o; }
				public static void SetAllowInfiniteAutoSnooze(bool i) { allowInfiniteAutoSnooze = i; }
				public static void SetAllowSnooze(bool s) { allowSnooze = s; }
				public static void SetAlwaysOnTop(bool a) { alwaysOnTop = a; }
				public static void SetApplicationFilename(string f) { applicationFilename = f; }
				public static void SetBeepsPerMinute(int b) { beepsPerMinute = b; }
				public static void SetCheckForUpdates(bool u) { checkForUpdates = u; }
				public static void SetDisplayAllMinutePossibilities(bool m) { displayAllMinutePossibilities = m; }
				public static void SetFadeMusic(bool f) { fadeMusic = f; }
				public static void SetFadeMusicTime(int f) { fadeMusicTime = f; }
				public static void SetFocusAlarmTime(bool f) { focusAlarmTime = f; }
				public static void SetLastUpdateCheck(int l) { lastUpdateCheck = l; }
				public static void SetMaxAutoSnoozes(int s) { maxAutoSnoozes = s; }
				public static void SetMorningReminderText(string m) { morningReminderText = m; }
				public static void SetMinimizeToTray(bool m) { minimizeToTray = m; }
				public static void SetNewSongEachTime(bool n) { newSongEachTime = n; }
				public static void SetPreventWindowsUpdateRestart(bool w) { preventWindowsUpdateRestart = w; }
				public static void SetRandomizePlaylist(bool r) { randomizePlaylist = r; }
				public static void SetResetAutoSnoozeCount(bool r) { resetAutoSnoozeCount = r; }
				public static void SetRestoreLastTime(bool r) { restoreLastTime = r; }
				public static void SetRetainFocus(bool r) { retainFocus = r; }
				public static void SetShowWizard(bool s) { showWizard = s; }
				public static void SetSnoozeTime(int t) { snoozeTime = t; }
				public static void SetStartWithWindows(bool s) { startWithWindows = s; }
				public static void SetUpdateBranch(string s) { updateBranch = s; }
				public static void SetUpdateOccurrence(int o) { updateOccurrence = o; }
				public static void SetUseApplicationLauncher(bool u) { useApplicationLauncher = u; }
				public static void SetUseBeepingInstead(bool u) { useBeepingInstead = u; }
				public static void SetUseMorningReminder(bool m) { useMorningReminder = m; }
				public static void SetVolumeLevel(int v) { volumeLevel = v; }
				public static void SetWindowOpacity(int w) { windowOpacity = w; }
			#endregion
		#endregion
		#endregion
		#region Methods
			/// <summary>
			/// Writes or removes the machine-wide value NoAutoRebootWithLoggedOnUsers (DWord 1)
			/// under the HKLM WindowsUpdate\AU policy key. CreateSubKey opens both keys and creates
			/// them if missing. Removal deletes only the value, not the keys, and DeleteValue with
			/// false does not throw when the value is already absent. Any exception, such as
			/// lacking write access to HKLM, sets IsRestrictedUser. That also turns later
			/// StartWithWindows calls into no-ops.
			/// </summary>
			public static void PreventWindowsUpdateRestart(bool preventRestart) { if(!IsRestrictedUser) { try { if(preventRestart) { using(Microsoft.Win32.RegistryKey wu = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Policies\\Microsoft\\Windows\\WindowsUpdate"), au = wu.CreateSubKey("AU")) au.SetValue("NoAutoRebootWithLoggedOnUsers", 1, Microsoft.Win32.RegistryValueKind.DWord); } else { using(Microsoft.Win32.RegistryKey wu = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Policies\\Microsoft\\Windows\\WindowsUpdate"), au = wu.CreateSubKey("AU")) au.DeleteValue("NoAutoRebootWithLoggedOnUsers", false); } } catch { IsRestrictedUser = true; } } }
			/// <summary>
			/// Fills every field from the registry, then re-applies the two system settings, then
			/// runs the wizard if the stored flag asks for it. The three stages run in that order.
			/// </summary>
			public static void Load() {
				// SOFTWARE is opened writable, so lacking write access sends control to the outer
				// catch. The app key is opened read-only with OpenSubKey; if it is absent, rk is
				// null and each read below throws and takes its fallback.
				try {
					using Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true), rk = software.OpenSubKey(Properties.Resources.AppName);
					//Doing it this way so if the value isnt in the registry it will just set to its defaults.  Allows us to add more options easier.
					try { allowAutoSnooze = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAllowAutoSnooze) == 1); } catch { allowAutoSnooze = false; }
					// Each read unboxes the raw value as Int32. A missing value (null) or a value
					// of another registry type throws, and the catch assigns the fallback. For
					// booleans only a stored 1 means true: a stored 0 or 5 both read as false.
					try { allowChangeFrequency = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAllowChangeBeepFrequency) == 1); } catch { allowChangeFrequency = false; }
					try { allowChangeOpacity = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAllowChangeOpacity) == 1); } catch { allowChangeOpacity = false; }
					try { allowInfiniteAutoSnooze = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAllowInfiniteAutoSnooze) == 1); } catch { allowInfiniteAutoSnooze = false; }
					// This fallback is true, unlike the neighbouring reads. The same holds for
					// CheckForUpdates, PreventWindowsUpdateRestart, FadeMusic, FocusAlarmTime,
					// NewSongEachTime and RandomizePlaylist.
					try { allowSnooze = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAllowSnooze) == 1); } catch { allowSnooze = true; }
					try { alwaysOnTop = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationAlwaysOnTop) == 1); } catch { alwaysOnTop = false; }
					try { checkForUpdates = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationCheckForUpdates) == 1); } catch { checkForUpdates = true; }
					try { preventWindowsUpdateRestart = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationPreventWindowsUpdateRestart) == 1); } catch { preventWindowsUpdateRestart = true; }
					try { displayAllMinutePossibilities = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationDisplayAllMinutes) == 1); } catch { displayAllMinutePossibilities = false; }
					try { fadeMusic = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationFadeMusic) == 1); } catch { fadeMusic = true; }
					try { focusAlarmTime = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationFocusAlarmTime) == 1); } catch { focusAlarmTime = true; }
					// Any stored Int32 is accepted here with no range check. Only a missing or
					// non-DWord value falls back to Defaults.LastUpdateCheck.
					try { lastUpdateCheck = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationLastUpdateCheck)); } catch { lastUpdateCheck = Defaults.LastUpdateCheck; }
					try { minimizeToTray = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationMinimizeToTray) == 1); } catch { minimizeToTray = false; }
					try { newSongEachTime = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationNewSongEachTime) == 1); } catch { newSongEachTime = true; }
					try { randomizePlaylist = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationRandomizePlaylist) == 1); } catch { randomizePlaylist = true; }
					try { resetAutoSnoozeCount = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationResetAutoSnoozeCount) == 1); } catch { resetAutoSnoozeCount = false; }
					try { restoreLastTime = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationRestoreLastAlarmTime) == 1); } catch { restoreLastTime = false; }
					try { retainFocus = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationRetainFocus) == 1); } catch { retainFocus = false; }
					try { showWizard = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationShowWizard) == 1); } catch { showWizard = false; }
					try { startWithWindows = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationStartWithWindows) == 1); } catch { startWithWindows = false; }
					try { useBeepingInstead = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationUseBeepingInstead) == 1); } catch { useBeepingInstead = false; }
					try { useApplicationLauncher = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationUseApplicationLauncher) == 1); } catch { useApplicationLauncher = false; }
					try { useMorningReminder = ((System.Int32)rk.GetValue(Properties.Resources.ConfigurationUseMorningReminder) == 1); } catch { useMorningReminder = false; }
					// For strings, GetValue returns null when the value is missing. The explicit
					// throw sends that null down the same fallback path as a bad cast or a null
					// rk, so applicationFilename is never null after this line.
					try { applicationFilename = (System.String)rk.GetValue(Properties.Resources.ConfigurationApplicationLauncherFilename); if(applicationFilename == null) throw new System.Exception(); } catch { applicationFilename = ""; }
					// Numeric settings are also checked against the Minimum and Maximum enums,
					// with both bounds inclusive. An out-of-range value is thrown to the catch and
					// replaced: a stored value one above Maximum.BeepsPerMinute becomes 100.
					try { beepsPerMinute = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationBeepsPerMinute); if(beepsPerMinute < (int)Minimum.BeepsPerMinute || beepsPerMinute > (int)Maximum.BeepsPerMinute) throw new System.Exception(); } catch { beepsPerMinute = Defaults.BeepsPerMinute; }
					try { maxAutoSnoozes = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationMaximumAutoSnoozes); if(maxAutoSnoozes < (int)Minimum.MaxAutoSnoozes || maxAutoSnoozes > (int)Maximum.MaxAutoSnoozes) throw new System.Exception(); } catch { maxAutoSnoozes = Defaults.MaximumAutoSnoozes; }
					// Same null-to-fallback pattern as the launcher filename, so
					// morningReminderText is never null once this line has run.
					try { morningReminderText = (System.String)rk.GetValue(Properties.Resources.ConfigurationMorningReminderText); if(morningReminderText == null) throw new System.Exception(); } catch { morningReminderText = ""; }
					try { 
						updateBranch = (System.String)rk.GetValue(Properties.Resources.ConfigurationUpdateBranch);
						if (updateBranch == null)
							throw new System.Exception(); //caught below
					} catch {
						updateBranch = Properties.Resources.UpdateDefaultBranch;
					}
					// Same inclusive range check as above; a rejected value becomes
					// Defaults.UpdateOccurrence, which is 2.
					try { updateOccurrence = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationUpdateOccurrence); if(updateOccurrence < (int)Minimum.UpdateOccurrence || updateOccurrence > (int)Maximum.UpdateOccurrence) throw new System.Exception(); } catch { updateOccurrence = Defaults.UpdateOccurrence; }
					try { fadeMusicTime = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationFadeMusicValue); if(fadeMusicTime < (int)Minimum.FadeMusicTime || fadeMusicTime > (int)Maximum.FadeMusicTime) throw new System.Exception(); } catch { fadeMusicTime = Defaults.FadeMusicTime; }
					try { snoozeTime = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationSnoozeTime); if(snoozeTime < (int)Minimum.SnoozeTime || snoozeTime > (int)Maximum.SnoozeTime) throw new System.Exception(); } catch { snoozeTime = Defaults.SnoozeTime; }
					// Volume uses the literal bounds 0 to 100 inclusive rather than the
					// Minimum/Maximum enums. A stored 150 becomes Defaults.VolumeLevel, which is
					// 100, and a stored -1 does too.
					try { volumeLevel = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationVolumeLevel); if(volumeLevel < 0 || volumeLevel > 100) throw new System.Exception(); } catch { volumeLevel = Defaults.VolumeLevel; }
					try { windowOpacity = (System.Int32)rk.GetValue(Properties.Resources.ConfigurationWindowOpacity); if(windowOpacity < (int)Minimum.WindowOpacity || windowOpacity > (int)Maximum.WindowOpacity) throw new System.Exception(); } catch { windowOpacity = Defaults.WindowOpacity; }
					// Reaching this line means SOFTWARE opened (a missing settings key just gave the
					// defaults), so the restriction flag is cleared before the two system-level
					// calls. Those calls set it again if they fail.
					IsRestrictedUser = false;
					// Re-applies the stored choices to the system on every start. This keeps the
					// HKLM policy and the Run entry in step with the saved settings. The per-user Run
					// entry comes first, so a user without the rights for HKLM still gets it.
					StartWithWindows(GetStartWithWindows());
					PreventWindowsUpdateRestart(GetPreventWindowsUpdateRestart());
				} catch {
					// Reached when SOFTWARE cannot be opened for writing, either through an
					// exception or through a null key that makes the next OpenSubKey throw. No
					// setting has been read at that point, so every field keeps its current
					// in-memory value except the two forced off below. The flag is set first, so
					// no later call in this run touches the Run key or the HKLM policy unless
					// something clears it.
					IsRestrictedUser = true;
					// These two settings are cleared in memory only. A later successful Save
					// stores them as 0.
					SetPreventWindowsUpdateRestart(false);
					SetStartWithWindows(false);
				}
				// Runs after either branch, so the wizard can still appear for a restricted user
				// if showWizard is true in memory. ShowDialog blocks until each form closes, and
				// the WindowsUpdate form is skipped when IsRestrictedUser is set.
				if(showWizard) {
					new Forms.SelectMedia().ShowDialog(); //select alarm audio
					if(!IsRestrictedUser) new Forms.WindowsUpdate().ShowDialog(); //ask about windows restarting after updates
					// showWizard is cleared before Save so that it is stored as 0. Once that Save
					// succeeds, the next Load does not run the wizard again.
					showWizard = false;
					IsInitialStartup = true;
					Save();
				} else IsInitialStartup = false;
			}
			/// <summary>
			/// Overwrites the saved alarm time with an empty string, creating the app key if it is
			/// missing. Any failure is ignored silently, and nothing in this class reads the value
			/// back.
			/// </summary>
			public static void ResetSavedAlarmTime() { try { using Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true), rk = software.CreateSubKey(Properties.Resources.AppName); rk.SetValue(Properties.Resources.ConfigurationSavedAlarmTime, "", Microsoft.Win32.RegistryValueKind.String); rk.Close(); } catch { } }
			/// <summary>
			/// Writes every field to the app key, creating the key if needed, then re-applies the
			/// Run entry.
			/// </summary>
			public static void Save() {
				try {
					using Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true), rk = software.CreateSubKey(Properties.Resources.AppName);
					// Booleans are passed with the DWord kind, so they are stored as 1 or 0, which
					// matches Load's comparison with 1. If any write throws, the remaining writes
					// are abandoned silently. Values written before it stay in the registry, and
					// later ones keep their previously stored values.
					rk.SetValue(Properties.Resources.ConfigurationAllowAutoSnooze, allowAutoSnooze, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationAllowChangeBeepFrequency, allowChangeFrequency, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationAllowChangeOpacity, allowChangeOpacity, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationAllowInfiniteAutoSnooze, allowInfiniteAutoSnooze, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationAllowSnooze, allowSnooze, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationAlwaysOnTop, alwaysOnTop, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationApplicationLauncherFilename, applicationFilename, Microsoft.Win32.RegistryValueKind.String);
					rk.SetValue(Properties.Resources.ConfigurationBeepsPerMinute, beepsPerMinute, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationCheckForUpdates, checkForUpdates, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationPreventWindowsUpdateRestart, preventWindowsUpdateRestart, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationDisplayAllMinutes, displayAllMinutePossibilities, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationFadeMusic, fadeMusic, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationFadeMusicValue, fadeMusicTime, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationFocusAlarmTime, focusAlarmTime, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationLastUpdateCheck, lastUpdateCheck, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationMaximumAutoSnoozes, maxAutoSnoozes, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationMinimizeToTray, minimizeToTray, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationMorningReminderText, morningReminderText, Microsoft.Win32.RegistryValueKind.String);
					rk.SetValue(Properties.Resources.ConfigurationNewSongEachTime, newSongEachTime, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationRandomizePlaylist, randomizePlaylist, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationResetAutoSnoozeCount, resetAutoSnoozeCount, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationRestoreLastAlarmTime, restoreLastTime, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationRetainFocus, retainFocus, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationShowWizard, showWizard, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationSnoozeTime, snoozeTime, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationStartWithWindows, startWithWindows, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationUpdateBranch, updateBranch, Microsoft.Win32.RegistryValueKind.String);
					rk.SetValue(Properties.Resources.ConfigurationUpdateOccurrence, updateOccurrence, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationUseApplicationLauncher, useApplicationLauncher, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationUseBeepingInstead, useBeepingInstead, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationUseMorningReminder, useMorningReminder, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationVolumeLevel, volumeLevel, Microsoft.Win32.RegistryValueKind.DWord);
					rk.SetValue(Properties.Resources.ConfigurationWindowOpacity, windowOpacity, Microsoft.Win32.RegistryValueKind.DWord);
					rk.Close();
				}
				catch { }
				// Runs outside the try, so the Run entry follows the in-memory setting even when
				// the settings write failed. While IsRestrictedUser is set, it does nothing.
				StartWithWindows(startWithWindows);
			}
			/// <summary>
			/// Resets the in-memory settings to Defaults without saving them. updateBranch,
			/// lastUpdateCheck and showWizard keep their current values.
			/// </summary>
			public static void SetDefaults() {
				allowAutoSnooze = Defaults.AllowAutoSnooze;
				allowChangeFrequency = Defaults.AllowChangeBeepFrequency;
				allowChangeOpacity = Defaults.AllowChangeOpacity;
				allowInfiniteAutoSnooze = Defaults.AllowInfiniteAutoSnooze;
				allowSnooze = Defaults.AllowSnooze;
				alwaysOnTop = Defaults.AlwaysOnTop;
				applicationFilename = Defaults.ApplicationLauncherFilename;
				beepsPerMinute = Defaults.BeepsPerMinute;
				checkForUpdates = Defaults.CheckForUpdates;
				preventWindowsUpdateRestart = Defaults.PreventWindowsUpdateRestart;
				displayAllMinutePossibilities = Defaults.DisplayAllMinutePossibilities;
				fadeMusic = Defaults.FadeMusic;
				fadeMusicTime = Defaults.FadeMusicTime;
				focusAlarmTime = Defaults.FocusAlarmTime;
				maxAutoSnoozes = Defaults.MaximumAutoSnoozes;
				minimizeToTray = Defaults.MinimizeToTray;
				morningReminderText = Defaults.MorningReminderText;
				newSongEachTime = Defaults.NewSongEachTime;
				randomizePlaylist = Defaults.RandomizePlaylist;
				resetAutoSnoozeCount = Defaults.ResetAutoSnoozeCount;
				restoreLastTime = Defaults.RestoreLastAlarmTime;
				retainFocus = Defaults.RetainFocus;
				snoozeTime = Defaults.SnoozeTime;
				startWithWindows = Defaults.StartWithWindows;
				updateOccurrence = Defaults.UpdateOccurrence;
				useApplicationLauncher = Defaults.UseApplicationLauncher;
				useBeepingInstead = Defaults.UseBeepingInstead;
				useMorningReminder = Defaults.UseMorningReminder;
				volumeLevel = Defaults.VolumeLevel;
				windowOpacity = Defaults.WindowOpacity;
				// Only the Run entry is pushed to the system here. The Windows Update policy stays
				// as it is until PreventWindowsUpdateRestart is called.
				StartWithWindows(startWithWindows);
			}
			/// <summary>
			/// The parameter hides the field of the same name, so this method acts on the argument,
			/// not the stored setting. It adds or removes the value named Alarm under the current
			/// user's Run key, holding the executable path followed by /t. If the Run key is
			/// missing, OpenSubKey returns null, and the resulting exception sets IsRestrictedUser
			/// like any other failure.
			/// </summary>
			public static void StartWithWindows(bool startWithWindows) {
				if(!IsRestrictedUser)
					try {
						// DeleteValue in the else branch is called with false, so removing an
						// entry that does not exist is not an error.
						if(startWithWindows)
							using(Microsoft.Win32.RegistryKey run = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true)) run.SetValue("Alarm", System.Windows.Forms.Application.ExecutablePath + " /t", Microsoft.Win32.RegistryValueKind.String);
						else
							using(Microsoft.Win32.RegistryKey run = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true)) run.DeleteValue("Alarm", false);
					} catch {
						IsRestrictedUser = true;
					}
			}
		#endregion
		#region Variables
			/// <summary>
			/// Backing store for all settings, shared by the getters, setters, Load, Save and
			/// SetDefaults. Fields with an initializer start at their Defaults value. The rest hold
			/// the zero value for their type (false, 0 or null) until Load assigns them, or
			/// SetDefaults for those it covers.
			/// </summary>
			private static bool   allowAutoSnooze          = Defaults.AllowAutoSnooze;
			private static bool   allowChangeFrequency     = Defaults.AllowChangeBeepFrequency;
			private static bool   allowChangeOpacity       = Defaults.AllowChangeOpacity;
			private static bool   allowInfiniteAutoSnooze  = Defaults.AllowInfiniteAutoSnooze;
			private static bool   allowSnooze;
			private static bool   alwaysOnTop              = Defaults.AlwaysOnTop;
			private static string applicationFilename;
			private static int    beepsPerMinute;
			private static bool   checkForUpdates;
			private static bool   preventWindowsUpdateRestart;
			private static bool   displayAllMinutePossibilities = Defaults.DisplayAllMinutePossibilities;
			private static bool   fadeMusic;
			private static int    fadeMusicTime;
			private static bool   focusAlarmTime;
			private static int    lastUpdateCheck;
			private static int    maxAutoSnoozes;
			private static bool   minimizeToTray           = Defaults.MinimizeToTray;
			private static string morningReminderText;
			private static bool   newSongEachTime;
			private static bool   randomizePlaylist;
			private static bool   resetAutoSnoozeCount     = Defaults.ResetAutoSnoozeCount;
			private static bool   restoreLastTime          = Defaults.RestoreLastAlarmTime;
			private static bool   retainFocus              = Defaults.RetainFocus;
			/// <summary>
			/// Only Load and SetShowWizard change this field after startup. SetDefaults leaves it
			/// alone, and Load clears it once the wizard has shown.
			/// </summary>
			private static bool   showWizard               = Defaults.ShowStartupWizard;
			private static int    snoozeTime;
			private static bool   startWithWindows         = Defaults.StartWithWindows;
			private static string updateBranch;
			private static int    updateOccurrence;
			private static bool   useApplicationLauncher   = Defaults.UseApplicationLauncher;
			private static bool   useBeepingInstead        = Defaults.UseBeepingInstead;
			private static bool   useMorningReminder       = Defaults.UseMorningReminder;
			private static int    volumeLevel;
			private static int    windowOpacity;
		#endregion
	}
}
