/*
 * Two abstract bases keep process-wide callbacks in static fields for subclasses to call, each
 * replaced through its static setter. SettingsBinder holds four such callbacks and requires
 * subclasses to report activity and react to applied or changed settings. SettingsWatcher holds
 * only an EEW callback.
 */
namespace Alerts
{
    abstract class SettingsBinder
    {
        /// <summary>
        /// Each default is an empty lambda, so a subclass can call it before any setter runs and
        /// nothing happens.
        /// </summary>
        protected static AlarmController.EewHandler EewReceivedHandler = info => { };
        protected static AlarmController.LogWriter LogWriter = text => { };
        protected static AlarmController.AlertWriter AlertWriter = (text, first, second) => { };
        protected static AlarmController.NoticeWriter NoticeWriter = (text, first, second) => { };

        public abstract bool IsActive { get; }

        public delegate void ApplySettingsHandler(object ApplySettings);

        public static void SetEewReceivedHandler(AlarmController.EewHandler handler)
        {
            EewReceivedHandler = handler;
        }

        public static void SetLogWriter(AlarmController.LogWriter handler)
        {
            LogWriter = handler;
        }

        public static void SetAlertWriter(AlarmController.AlertWriter handler)
        {
            AlertWriter = handler;
        }

        public static void SetNoticeWriter(AlarmController.NoticeWriter handler)
        {
            NoticeWriter = handler;
        }
        public delegate void SettingChangedHandler(EewInfo eewi);

        public abstract void OnSettingApplied(object settings, bool applied);
        public abstract void OnSettingChanged(EewInfo info);
    }

    public abstract class SettingsWatcher
    {
        /// <summary>
        /// This field is distinct from SettingsBinder's field of the same name, so each class's
        /// setter must be called separately.
        /// </summary>
        protected static AlarmController.EewHandler EewReceivedHandler = info => { };

        public delegate void SettingsUpdateHandler(object ApplySettings);

        /// <summary>
        /// The field is static, so the new handler applies to every subclass at once.
        /// </summary>
        public static void SetEewReceivedHandler(AlarmController.EewHandler handler)
        {
            EewReceivedHandler = handler;
        }



        public abstract void OnWatchedSettingApplied(object settings, bool applied);
    }
}
