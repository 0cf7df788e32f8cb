// Stand-in for the game's mod loader (RedLoader): its log, the mod base class and its
// config files. A file category is kept as "key = value" lines in UserData/<file> under
// the game folder (the host's working folder); a value set later is written back, so the
// settings are kept between runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RedLoader
{
    public delegate void LemonAction();

    public static class RLog
    {
        public static void Msg(string text) { Write("", text); }
        public static void Warning(string text) { Write("WARNING ", text); }
        public static void Error(string text) { Write("ERROR ", text); }

        internal static void Write(string level, string text)
        {
            Console.WriteLine($"[{DateTime.Now:HH:mm:ss.fff}] {level}{text}");
        }
    }

    public abstract class ModBase
    {
    }

    public static class ConfigSystem
    {
        public static ConfigCategory CreateFileCategory(string id, string name, string file)
        {
            return new ConfigCategory(id, Path.Combine("UserData", file));
        }
    }

    public class ConfigCategory
    {
        private readonly List<ConfigEntryBase> entries = new List<ConfigEntryBase>();
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        public string Id { get; }
        public string FilePath { get; }

        internal ConfigCategory(string id, string filePath)
        {
            Id = id;
            FilePath = Path.GetFullPath(filePath);
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.StartsWith("#")) saved[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public ConfigEntry<T> CreateEntry<T>(string id, T defaultValue, string displayName, string description)
        {
            var entry = new ConfigEntry<T>(this, id, displayName, description, defaultValue);
            if (saved.TryGetValue(id, out string text)) entry.Load(text);
            entries.Add(entry);
            Save();
            return entry;
        }

        internal void Save()
        {
            var lines = new List<string> { "[" + Id + "]" };
            foreach (ConfigEntryBase e in entries) lines.Add($"# {e.DisplayName}: {e.Description}\n{e.Id} = {e.Text}");
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public abstract class ConfigEntryBase
    {
        public string Id { get; protected set; }
        public string DisplayName { get; protected set; }
        public string Description { get; protected set; }
        public abstract string Text { get; set; }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        private readonly ConfigCategory category;
        private T value;
        public T DefaultValue { get; }

        internal ConfigEntry(ConfigCategory category, string id, string displayName, string description, T defaultValue)
        {
            this.category = category;
            Id = id;
            DisplayName = displayName;
            Description = description;
            DefaultValue = value = defaultValue;
        }

        public T Value
        {
            get { return value; }
            set { this.value = value; category.Save(); }
        }

        public override string Text
        {
            get { return Convert.ToString(value, CultureInfo.InvariantCulture).ToLowerInvariant(); }
            set { Value = Parse(value); }
        }

        internal void Load(string text) { value = Parse(text); }

        private static T Parse(string text) { return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture); }
    }
}
