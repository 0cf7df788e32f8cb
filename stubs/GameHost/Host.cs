// Example host for the game mod (001_Alarm/Mod, alarm.dll), standing in for the game and
// its mod loader, which can't be had here. It does their part for the mod and no more:
// lays out a game folder, loads each dll in <game>/Mods, creates the mod, calls
// OnInitializeMod, patches with Harmony when the mod asks, calls OnSdkInitialized, then
// runs about 30 frames a second, calling OnUpdateCallback. The scene holds the player's
// camera at the origin and one radio trap; commands come on standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using HarmonyLib;
using Sons.Gameplay.Traps;
using SonsSdk;
using SUI;
using UnityEngine;

namespace GameHost
{
    public class Host
    {
        public const string Usage = "commands: trigger | reset | pause | resume | move player|trap <x> <y> <z> | set <setting> <value> | status | quit";
        private readonly List<SonsMod> mods = new List<SonsMod>();
        private readonly Transform player;
        private readonly RadioTrap trap;

        // The mod dll goes into <game>/Mods; the banks the mod loads are written as placeholders
        // when <game>/Mods/alarm is new, so a bank removed by hand stays removed.
        public static void LayOut(string gameDir, string modDll, double alarmSeconds)
        {
            string banks = Path.Combine(gameDir, "Mods", "alarm");
            bool fresh = !Directory.Exists(banks);
            Directory.CreateDirectory(banks);
            File.Copy(modDll, Path.Combine(gameDir, "Mods", Path.GetFileName(modDll)), true);
            if (!fresh) return;
            string assets = Directory.CreateDirectory(Path.Combine(gameDir, "SonsOfTheForest_Data", "StreamingAssets")).FullName;
            File.WriteAllText(Path.Combine(assets, "Master Bank.bank"), "bus:/\n");
            File.WriteAllText(Path.Combine(assets, "Master Bank.strings.bank"), "");
            string alarm = "event:/SotF_Music/mx_alarm " + alarmSeconds.ToString(CultureInfo.InvariantCulture) + "\n";
            File.WriteAllText(Path.Combine(banks, "alarm_custom_V2.bank"), alarm);
            File.WriteAllText(Path.Combine(banks, "alarm_custom_V3.bank"), alarm);
        }

        public Host(string gameDir)
        {
            Directory.SetCurrentDirectory(gameDir);
            player = new GameObject("Main Camera").AddComponent<Camera>().transform;
            var trapObject = new GameObject("Radio Trap");
            trapObject.transform.position = new Vector3(0, 0, 10);
            trap = trapObject.AddComponent<RadioTrap>();

            foreach (string dll in Directory.GetFiles(Path.Combine(gameDir, "Mods"), "*.dll"))
            {
                Assembly asm = Assembly.LoadFrom(dll);
                foreach (Type type in asm.GetTypes())
                {
                    if (type.IsAbstract || !typeof(SonsMod).IsAssignableFrom(type)) continue;
                    var mod = (SonsMod)Activator.CreateInstance(type);
                    mod.OnInitializeMod();
                    if (mod.HarmonyPatchAll) new Harmony(type.FullName).PatchAll(asm);
                    mods.Add(mod);
                }
            }
            foreach (SonsMod mod in mods) mod.OnSdkInitialized();
        }

        public void Frame()
        {
            foreach (SonsMod mod in mods) mod.OnUpdateCallback?.Invoke();
        }

        public void Command(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            switch (w[0])
            {
                case "trigger": trap.TriggerTrapAudio(); break;
                case "reset": trap.OnReset(); break;
                case "pause": Time.timeScale = 0f; break;
                case "resume": Time.timeScale = 1f; break;
                case "set" when w.Length == 3:
                    if (!SettingsRegistry.Change(w[1], w[2])) Console.WriteLine("no setting " + w[1]);
                    break;
                case "move" when w.Length == 5:
                    (w[1] == "trap" ? trap.transform : player).position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4]));
                    break;
                case "status": Console.Write(FMOD.Studio.Engine.Report()); break;
                default: Console.WriteLine(Usage); break;
            }
        }

        private static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: GameHost.exe <mod dll> <game folder>");
                return 2;
            }
            string gameDir = Path.GetFullPath(args[1]);
            LayOut(gameDir, Path.GetFullPath(args[0]), 3);
            var host = new Host(gameDir);
            Console.WriteLine(Usage);
            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) input.Add(line);
                input.Add("quit");
            }) { IsBackground = true }.Start();
            while (true)
            {
                while (input.TryTake(out string line))
                {
                    if (line.Trim() == "quit") return 0;
                    host.Command(line);
                }
                host.Frame();
                Thread.Sleep(33);
            }
        }
    }
}
