namespace Alerts
{
    abstract class SettingsBinder
    {
        /// <summary>
        /// Each shared callback starts as an empty lambda, so callers can invoke it without a null
        /// check; until a setter runs, warnings, log lines, alerts and notices are silently
        /// dropped.
        /// </summary>
        protected static AlarmController.EewHandler AppliedHandler = info => { };
        protected static AlarmController.LogWriter UpdatedHandler = text => { };
        protected static AlarmController.AlertWriter SavedHandler = (text, first, second) => { };
        protected static AlarmController.NoticeWriter ResetHandler = (text, first, second) => { };

        public abstract bool IsActive { get; }

        public delegate void ApplySettingsHandler(object ApplySettings);

        /// <summary>
        /// Replaces the callback for every subclass at once, since the field is static; passing
        /// null removes the no-op default and later invocations will throw.
        /// </summary>
        public static void SetAppliedHandler(AlarmController.EewHandler handler)
        {
            AppliedHandler = handler;
        }

        public static void SetUpdatedHandler(AlarmController.LogWriter handler)
        {
            UpdatedHandler = handler;
        }

        public static void SetSavedHandler(AlarmController.AlertWriter handler)
        {
            SavedHandler = handler;
        }

        public static void SetResetHandler(AlarmController.NoticeWriter handler)
        {
            ResetHandler = handler;
        }
        public delegate void SettingChangedHandler(EewInfo eewi);

        public abstract void OnSettingApplied(object settings, bool applied);
        public abstract void OnSettingChanged(EewInfo info);
    }

    public abstract class SettingsWatcher
    {
        /// <summary>
        /// Separate static field from SettingsBinder's, so setting one class's handler leaves the
        /// other unchanged.
        /// </summary>
        protected static AlarmController.EewHandler AppliedHandler = info => { };

        public delegate void SettingsUpdateHandler(object ApplySettings);

        public static void SetAppliedHandler(AlarmController.EewHandler handler)
        {
            AppliedHandler = handler;
        }



        public abstract void OnWatchedSettingApplied(object settings, bool applied);
    }
}
