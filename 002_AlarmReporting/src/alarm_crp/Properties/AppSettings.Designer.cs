using System.Configuration;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;

namespace alarm_crp.Properties {
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.5.0.0")]
    internal sealed class AppSettings : ApplicationSettingsBase
    {
        public static AppSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public AppSettings()
        {
        }
        
        private static AppSettings defaultInstance = (AppSettings)(ApplicationSettingsBase.Synchronized(new AppSettings()));
    }
}
