namespace Alarm.Contracts
{
    /// <summary>
    /// <b>IHelpProvider: a window that shows its help</b>
    /// </summary>
    public interface IHelpProvider
    {
        void ShowHelp(object sender, object args);
    }
}

namespace Alarm.Windows
{
    /// <summary>
    /// <b>IReminderWindow: a window that tells of a due reminder</b>
    /// </summary>
    public interface IReminderWindow
    {
    }
}
