// Stand-in for the game's modding SDK (SonsSdk) and its settings UI (SUI): the mod base
// class the loader drives, and the settings registry. The game shows registered settings
// in its menu; the stand-in host lists them and changes them by id from its command line.
using System;
using System.Collections.Generic;
using System.Reflection;
using RedLoader;

namespace SonsSdk
{
    public abstract class SonsMod : ModBase
    {
        public bool HarmonyPatchAll { get; set; }
        public LemonAction OnUpdateCallback { get; set; }

        // called by the loader once the mod is created
        protected internal virtual void OnInitializeMod() { }

        // called by the loader once the game's SDK is up
        protected internal virtual void OnSdkInitialized() { }
    }
}

namespace SUI
{
    public static class SettingsRegistry
    {
        private static readonly List<ConfigEntryBase> entries = new List<ConfigEntryBase>();
        private static readonly List<Action> callbacks = new List<Action>();

        // The settings are the config class's static ConfigEntry properties.
        public static void CreateSettings(ModBase mod, object settingsObject, Type configType, bool changesNeedRestart, Action onChanged)
        {
            var ids = new List<string>();
            foreach (PropertyInfo p in configType.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (p.GetValue(null) is ConfigEntryBase entry)
                {
                    entries.Add(entry);
                    ids.Add(entry.Id + " = " + entry.Text);
                }
            }
            if (onChanged != null) callbacks.Add(onChanged);
            RLog.Write("", $"[Settings] {mod.GetType().Name}: {string.Join(", ", ids)}");
        }

        internal static bool Change(string id, string text)
        {
            foreach (ConfigEntryBase entry in entries)
            {
                if (entry.Id != id) continue;
                entry.Text = text;
                RLog.Write("", $"[Settings] {id} = {entry.Text}");
                foreach (Action a in callbacks) a();
                return true;
            }
            return false;
        }
    }
}
