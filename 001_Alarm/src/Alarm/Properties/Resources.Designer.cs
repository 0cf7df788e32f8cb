#pragma warning disable 1591

namespace Alarm.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alarm.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        internal static string AppVersion {
            get {
                return ResourceManager.GetString("AppVersion", resourceCulture);
            }
        }
        
        internal static string AppVersionID {
            get {
                return ResourceManager.GetString("AppVersionID", resourceCulture);
            }
        }
        
        internal static string ConfigurationAllowAutoSnooze {
            get {
                return ResourceManager.GetString("ConfigurationAllowAutoSnooze", resourceCulture);
            }
        }
        
        internal static string ConfigurationAllowChangeBeepFrequency {
            get {
                return ResourceManager.GetString("ConfigurationAllowChangeBeepFrequency", resourceCulture);
            }
        }
        
        internal static string ConfigurationAllowChangeOpacity {
            get {
                return ResourceManager.GetString("ConfigurationAllowChangeOpacity", resourceCulture);
            }
        }
        
        internal static string ConfigurationAllowInfiniteAutoSnooze {
            get {
                return ResourceManager.GetString("ConfigurationAllowInfiniteAutoSnooze", resourceCulture);
            }
        }
        
        internal static string ConfigurationAllowSnooze {
            get {
                return ResourceManager.GetString("ConfigurationAllowSnooze", resourceCulture);
            }
        }
        
        internal static string ConfigurationAlwaysOnTop {
            get {
                return ResourceManager.GetString("ConfigurationAlwaysOnTop", resourceCulture);
            }
        }
        
        internal static string ConfigurationApplicationLauncherFilename {
            get {
                return ResourceManager.GetString("ConfigurationApplicationLauncherFilename", resourceCulture);
            }
        }
        
        internal static string ConfigurationBeepsPerMinute {
            get {
                return ResourceManager.GetString("ConfigurationBeepsPerMinute", resourceCulture);
            }
        }
        
        internal static string ConfigurationCheckForUpdates {
            get {
                return ResourceManager.GetString("ConfigurationCheckForUpdates", resourceCulture);
            }
        }
        
        internal static string ConfigurationDisplayAllMinutes {
            get {
                return ResourceManager.GetString("ConfigurationDisplayAllMinutes", resourceCulture);
            }
        }
        
        internal static string ConfigurationFadeMusic {
            get {
                return ResourceManager.GetString("ConfigurationFadeMusic", resourceCulture);
            }
        }
        
        internal static string ConfigurationFadeMusicValue {
            get {
                return ResourceManager.GetString("ConfigurationFadeMusicValue", resourceCulture);
            }
        }
        
        internal static string ConfigurationFocusAlarmTime {
            get {
                return ResourceManager.GetString("ConfigurationFocusAlarmTime", resourceCulture);
            }
        }
        
        internal static string ConfigurationLastUpdateCheck {
            get {
                return ResourceManager.GetString("ConfigurationLastUpdateCheck", resourceCulture);
            }
        }
        
        internal static string ConfigurationMaximumAutoSnoozes {
            get {
                return ResourceManager.GetString("ConfigurationMaximumAutoSnoozes", resourceCulture);
            }
        }
        
        internal static string ConfigurationMinimizeToTray {
            get {
                return ResourceManager.GetString("ConfigurationMinimizeToTray", resourceCulture);
            }
        }
        
        internal static string ConfigurationMorningReminderText {
            get {
                return ResourceManager.GetString("ConfigurationMorningReminderText", resourceCulture);
            }
        }
        
        internal static string ConfigurationNewSongEachTime {
            get {
                return ResourceManager.GetString("ConfigurationNewSongEachTime", resourceCulture);
            }
        }
        
        internal static string ConfigurationPreventWindowsUpdateRestart {
            get {
                return ResourceManager.GetString("ConfigurationPreventWindowsUpdateRestart", resourceCulture);
            }
        }
        
        internal static string ConfigurationRandomizePlaylist {
            get {
                return ResourceManager.GetString("ConfigurationRandomizePlaylist", resourceCulture);
            }
        }
        
        internal static string ConfigurationResetAutoSnoozeCount {
            get {
                return ResourceManager.GetString("ConfigurationResetAutoSnoozeCount", resourceCulture);
            }
        }
        
        internal static string ConfigurationRestoreLastAlarmTime {
            get {
                return ResourceManager.GetString("ConfigurationRestoreLastAlarmTime", resourceCulture);
            }
        }
        
        internal static string ConfigurationRetainFocus {
            get {
                return ResourceManager.GetString("ConfigurationRetainFocus", resourceCulture);
            }
        }
        
        internal static string ConfigurationSavedAlarmTime {
            get {
                return ResourceManager.GetString("ConfigurationSavedAlarmTime", resourceCulture);
            }
        }

        internal static string ConfigurationShowWizard {
            get {
                return ResourceManager.GetString("ConfigurationShowWizard", resourceCulture);
            }
        }
        
        internal static string ConfigurationSnoozeTime {
            get {
                return ResourceManager.GetString("ConfigurationSnoozeTime", resourceCulture);
            }
        }
        
        internal static string ConfigurationStartWithWindows {
            get {
                return ResourceManager.GetString("ConfigurationStartWithWindows", resourceCulture);
            }
        }
        
        internal static string ConfigurationUpdateBranch {
            get {
                return ResourceManager.GetString("ConfigurationUpdateBranch", resourceCulture);
            }
        }
        
        internal static string ConfigurationUpdateOccurrence {
            get {
                return ResourceManager.GetString("ConfigurationUpdateOccurrence", resourceCulture);
            }
        }
        
        internal static string ConfigurationUseApplicationLauncher {
            get {
                return ResourceManager.GetString("ConfigurationUseApplicationLauncher", resourceCulture);
            }
        }
        
        internal static string ConfigurationUseBeepingInstead {
            get {
                return ResourceManager.GetString("ConfigurationUseBeepingInstead", resourceCulture);
            }
        }
        
        internal static string ConfigurationUseMorningReminder {
            get {
                return ResourceManager.GetString("ConfigurationUseMorningReminder", resourceCulture);
            }
        }
        
        internal static string ConfigurationVolumeLevel {
            get {
                return ResourceManager.GetString("ConfigurationVolumeLevel", resourceCulture);
            }
        }
        
        internal static string ConfigurationWindowOpacity {
            get {
                return ResourceManager.GetString("ConfigurationWindowOpacity", resourceCulture);
            }
        }
        
        internal static string LaunchAppBrowseFilter {
            get {
                return ResourceManager.GetString("LaunchAppBrowseFilter", resourceCulture);
            }
        }
        
        internal static string LicensePurchaseSite {
            get {
                return ResourceManager.GetString("LicensePurchaseSite", resourceCulture);
            }
        }
        
        internal static string MediaBrowseFilter {
            get {
                return ResourceManager.GetString("MediaBrowseFilter", resourceCulture);
            }
        }
        
        internal static string MediaFilenameErrorCaption {
            get {
                return ResourceManager.GetString("MediaFilenameErrorCaption", resourceCulture);
            }
        }
        
        internal static string MediaFilenameErrorMessage {
            get {
                return ResourceManager.GetString("MediaFilenameErrorMessage", resourceCulture);
            }
        }
        
        internal static string MediaPlaylistFilename {
            get {
                return ResourceManager.GetString("MediaPlaylistFilename", resourceCulture);
            }
        }
        
        internal static string UpdateDefaultBranch {
            get {
                return ResourceManager.GetString("UpdateDefaultBranch", resourceCulture);
            }
        }
        
        internal static string UpdateErrorCaption {
            get {
                return ResourceManager.GetString("UpdateErrorCaption", resourceCulture);
            }
        }
        
        internal static string UpdateErrorMessage {
            get {
                return ResourceManager.GetString("UpdateErrorMessage", resourceCulture);
            }
        }
        
        internal static string UpdateLocalFolder {
            get {
                return ResourceManager.GetString("UpdateLocalFolder", resourceCulture);
            }
        }
        
        internal static string UpdateSiteAddress1 {
            get {
                return ResourceManager.GetString("UpdateSiteAddress1", resourceCulture);
            }
        }
        
        internal static string UpdateSiteAddress2 {
            get {
                return ResourceManager.GetString("UpdateSiteAddress2", resourceCulture);
            }
        }
        
        internal static string UpdateSiteAddress3 {
            get {
                return ResourceManager.GetString("UpdateSiteAddress3", resourceCulture);
            }
        }

    }
}
#pragma warning restore 1591
