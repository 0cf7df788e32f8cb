namespace alarm.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        /// <summary>
        /// Created on first use of ResourceManager and then kept for the life of the process. Every
        /// property below reads through that one instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While this is null, lookups follow the calling thread's CurrentUICulture. Once set, the
        /// chosen culture takes precedence over it.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // There is no lock here. Two threads arriving at once may each build a manager,
                // and the last assignment wins. Both load the same embedded resources.
                if ((resourceMan == null)) {
                    // The base name must match the embedded resource name exactly. If the
                    // namespace or resource file is renamed without changing it, the first lookup
                    // fails with MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("alarm.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // The field is static, so a new value applies to every later lookup on every
                // thread. Assigning null returns to CurrentUICulture.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Значок) .
        /// </summary>
        public static global::System.Drawing.Icon ConnectIcon {
            get {
                // The key must match the resource name exactly. If the key is absent from the
                // chosen culture and every fallback, GetObject returns null and this property
                // returns null.
                object obj = ResourceManager.GetObject("connect", resourceCulture);
                // If a resource under this key is not an Icon, the cast throws
                // InvalidCastException.
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Значок) .
        /// </summary>
        public static global::System.Drawing.Icon ConnectingIcon {
            get {
                object obj = ResourceManager.GetObject("connecting", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Значок) .
        /// </summary>
        public static global::System.Drawing.Icon DisconnectIcon {
            get {
                object obj = ResourceManager.GetObject("disconnect", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Значок) .
        /// </summary>
        public static global::System.Drawing.Icon ExclamationIcon {
            get {
                object obj = ResourceManager.GetObject("exclamation", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Значок) .
        /// </summary>
        public static global::System.Drawing.Icon AlarmIcon {
            get {
                // The resource key is "icon_alarm", not the property name.
                object obj = ResourceManager.GetObject("icon_alarm", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap MonitorImage {
            get {
                object obj = ResourceManager.GetObject("monitor", resourceCulture);
                // If a resource under this key is not a Bitmap, the cast throws
                // InvalidCastException.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap MonitorBarImage {
            get {
                object obj = ResourceManager.GetObject("monitor_bar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap NoticeImage {
            get {
                object obj = ResourceManager.GetObject("notice", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap NoticeSecondaryImage {
            get {
                // The key is "notice_sec", which differs from the property name.
                object obj = ResourceManager.GetObject("notice_sec", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap NoticeShadowImage {
            get {
                // The key is "notice_sh", which differs from the property name.
                object obj = ResourceManager.GetObject("notice_sh", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap SettingsImage {
            get {
                object obj = ResourceManager.GetObject("settings", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap TrainingImage {
            get {
                object obj = ResourceManager.GetObject("training", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap UpdatesImage {
            get {
                object obj = ResourceManager.GetObject("updates", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет значок, подобный (Растровое изображение) .
        /// </summary>
        public static global::System.Drawing.Bitmap VersionImage {
            get {
                // The key is "ver", which differs from the property name.
                object obj = ResourceManager.GetObject("ver", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
