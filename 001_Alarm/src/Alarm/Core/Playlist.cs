/*
 * Keeps one shared list of song file paths and hands them out one at a time, either in list order
 * or in a shuffled order rebuilt on every full pass. Load appends the existing .mp3 and .wma paths
 * read one per line from a text file, and Save writes the list back the same way. Load and the
 * Songs setter both rebuild the shuffle so its length matches the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Alarm.Core
{
    internal static class Playlist
    {
        static private int[] randomPlaylistIndexes = null;
        static private List<string> m_lstSongs = new List<string>();
        static private int currentPlaylistItem;
        static string m_strCurrentSong;

        public static List<string> Songs
        {
            get { return m_lstSongs; }
            // Copies into the same list instance instead of replacing it, then restarts at the
            // first item with a new shuffle. A null value throws in the foreach after the list is
            // already cleared.
            set
            {
                m_lstSongs.Clear();
                foreach (string s in value)
                {
                    m_lstSongs.Add(s);
                }
                currentPlaylistItem = 0;
                CreateRandomPlaylist();
            }
        }

        public static string Current
        {
            get { return m_strCurrentSong; }
        }

        /// <summary>
        /// Returns "" for an empty list, and Current becomes "" too. Random and ordered calls share
        /// one position. With 3 songs, the fourth call wraps to 0, and calls four to six play all
        /// three in a new shuffle.
        /// </summary>
        public static string GetNextItem(bool isRandom)
        {
            String song = "";

            if (m_lstSongs.Count != 0)
            {
                if (currentPlaylistItem == m_lstSongs.Count)
                {
                    currentPlaylistItem = 0;
                    CreateRandomPlaylist();
                }

                if (isRandom)
                {
                    song = m_lstSongs[randomPlaylistIndexes[currentPlaylistItem]];
                }
                else
                {
                    song = m_lstSongs[currentPlaylistItem];
                }
                currentPlaylistItem++;
            }
            m_strCurrentSong = song;

            return song;
        }

        public static bool IsEmpty()
        {
            return (m_lstSongs.Count == 0);
        }

        /// <summary>
        /// Appends to the current songs instead of replacing them. Lines naming a missing or
        /// non-.mp3/.wma file are skipped, and a read error keeps the lines added before it.
        /// </summary>
        public static void Load(String filename)
        {
            currentPlaylistItem = 0;
            try
            {
                String line;
                StreamReader fileReader = new StreamReader(filename);
                while (fileReader.Peek() != -1)
                {
                    line = fileReader.ReadLine();
                    if (IsValidFile(line))
                    {
                        m_lstSongs.Add(line);
                    }
                }
                fileReader.Close();
            }
            catch
            {
            }
            CreateRandomPlaylist();
        }

        public static void Save(String filename)
        {
            try
            {
                // An empty list deletes the file instead of writing an empty one.
                if (m_lstSongs.Count != 0)
                {
                    StreamWriter fileWriter = new StreamWriter(filename);
                    foreach (string s in m_lstSongs)
                    {
                        fileWriter.WriteLine(s);
                    }
                    fileWriter.Close();
                }
                else
                {
                    // To save time and space, let's delete the file because it's empty anyways
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);

                    }
                }
            }
            catch
            {
                MessageBox.Show("Could not save playlist.", "Error Saving Playlist", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a permutation of 0..Count-1 by drawing until an unused index comes up. The number
        /// of draws grows faster than the count: about 519 on average for 100 songs. An empty list
        /// gives empty arrays.
        /// </summary>
        public static void CreateRandomPlaylist()
        {
            bool[] used = new bool[m_lstSongs.Count];
            // Taking Ticks modulo Int32.MaxValue keeps the seed inside int range.
            Random r = new Random((int)(DateTime.Now.Ticks % Int32.MaxValue));
            int temp = 0;
            randomPlaylistIndexes = new int[m_lstSongs.Count];
            int i;
            for (i = 0; i < m_lstSongs.Count; i++)
            {
                // let's initialize the table just to be safe
                used[i] = false;
            }
            i = 0;
            while (i < m_lstSongs.Count)
            {
                temp = r.Next(m_lstSongs.Count);
                if (!used[temp])
                {
                    randomPlaylistIndexes[i] = temp;
                    used[temp] = true;
                    i++;
                }
            }
        }

        /// <summary>
        /// The extension test is case-sensitive, so "song.MP3" is rejected. File.Exists runs first,
        /// so a null path returns false before Substring is reached.
        /// </summary>
        public static bool IsValidFile(String f)
        {
            return (
            File.Exists(f) && (
             (f.Substring(f.Length - 4) == ".mp3") ||
             (f.Substring(f.Length - 4) == ".wma")));
        }
    }
}
