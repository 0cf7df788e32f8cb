using System.Drawing;
using System.Windows.Forms;
using Alarm.Core;
using Alarm.Properties;

namespace Alarm
{
    /// <summary>
    /// Edits the songs of the playlist: Add (only existing .mp3 and .wma files), Remove, and OK,
    /// which hands the list to Playlist.Songs. Cancel leaves the playlist as it was.
    /// </summary>
    public class PlaylistEditor : Form
    {
        private ListBox songsListBox;

        public PlaylistEditor()
        {
            songsListBox = new ListBox();
            songsListBox.Location = new Point(12, 12);
            songsListBox.Size = new Size(360, 160);
            songsListBox.HorizontalScrollbar = true;
            songsListBox.SelectionMode = SelectionMode.MultiExtended;
            foreach (string song in Playlist.Songs)
                songsListBox.Items.Add(song);

            Button addButton = new Button();
            addButton.Text = "Add...";
            addButton.Location = new Point(12, 180);
            addButton.Click += new System.EventHandler(this.Add_Click);

            Button removeButton = new Button();
            removeButton.Text = "Remove";
            removeButton.Location = new Point(93, 180);
            removeButton.Click += new System.EventHandler(this.Remove_Click);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(216, 180);
            okButton.Click += new System.EventHandler(this.OK_Click);

            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(297, 180);

            this.Text = "Playlist Editor";
            this.ClientSize = new Size(384, 215);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.CancelButton = cancelButton;
            this.Controls.Add(songsListBox);
            this.Controls.Add(addButton);
            this.Controls.Add(removeButton);
            this.Controls.Add(okButton);
            this.Controls.Add(cancelButton);
        }

        /// <summary>
        /// Adds the chosen files; a file the playlist cannot play is named in an error message.
        /// </summary>
        private void AddSongs(string[] files)
        {
            foreach (string file in files)
            {
                if (Playlist.IsValidFile(file))
                    songsListBox.Items.Add(file);
                else
                    Constants.DisplayMsg(Enums.MessageType.Error, Resources.MediaFilenameErrorCaption, Resources.MediaFilenameErrorMessage + "\n\n" + file);
            }
        }

        private void Add_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog browse = new OpenFileDialog();
            browse.Filter = Resources.MediaBrowseFilter;
            browse.Multiselect = true;
            if (browse.ShowDialog(this) == DialogResult.OK)
                AddSongs(browse.FileNames);
        }

        private void Remove_Click(object sender, System.EventArgs e)
        {
            // From the end, so the indexes still to check do not move.
            for (int i = songsListBox.Items.Count - 1; i >= 0; i--)
                if (songsListBox.GetSelected(i)) songsListBox.Items.RemoveAt(i);
        }

        private void OK_Click(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<string> songs = new System.Collections.Generic.List<string>();
            foreach (object song in songsListBox.Items)
                songs.Add((string)song);
            Playlist.Songs = songs;
            this.DialogResult = DialogResult.OK;
        }
    }
}
