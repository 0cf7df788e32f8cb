namespace Alarm.Forms
{
    /// <summary>
    /// First-start wizard, step one: choose the songs the alarm plays. It is the playlist editor
    /// under the wizard's title.
    /// </summary>
    public class SelectMedia : Alarm.PlaylistEditor
    {
        public SelectMedia()
        {
            this.Text = "Select the Alarm's Music";
        }
    }
}
