// Stand-in for the game's sound engine API (FMOD core and FMOD Studio), which can't be had
// here. It keeps real state and plays no audio: a bank loads only when its file exists and
// holds what its file lists, one per line ("event:/<path> <seconds>" or "bus:/<path>");
// an event is found only in a loaded bank; an instance plays for the event's length on
// update(), halts while its bus is paused, fades out for half a second when asked, and
// is destroyed once it is released and stopped. Each change is logged as a [FMOD] line.
// FMOD_StudioSystem stands in for the game's own sound system, which the stand-in host
// does not run, so there is none to find.
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using RedLoader;

namespace FMOD
{
    public enum RESULT { OK, ERR_FILE_NOTFOUND, ERR_EVENT_NOTFOUND, ERR_INVALID_HANDLE, ERR_INITIALIZED, ERR_STUDIO_UNINITIALIZED }

    public enum SPEAKERMODE { DEFAULT, MONO, STEREO }

    public enum INITFLAGS { NORMAL = 0 }

    public struct VECTOR { public float x, y, z; }

    public struct ATTRIBUTES_3D { public VECTOR position, velocity, forward, up; }

    public struct System
    {
        internal Studio.Engine engine;

        public RESULT setSoftwareFormat(int sampleRate, SPEAKERMODE speakerMode, int numRawSpeakers)
        {
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            if (engine.Initialized) return RESULT.ERR_INITIALIZED;
            engine.Format = $"{(sampleRate == 0 ? 48000 : sampleRate)} Hz, {speakerMode}";
            return RESULT.OK;
        }
    }
}

namespace FMOD.Studio
{
    public enum INITFLAGS { NORMAL = 0 }

    public enum LOAD_BANK_FLAGS { NORMAL = 0 }

    public enum PLAYBACK_STATE { PLAYING, SUSTAINING, STOPPED, STARTING, STOPPING }

    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }

    internal class Engine
    {
        internal static readonly List<Engine> All = new List<Engine>();
        internal bool Initialized;
        internal string Format = "48000 Hz, DEFAULT";
        internal readonly List<BankState> Banks = new List<BankState>();
        internal readonly List<InstanceState> Instances = new List<InstanceState>();
        internal readonly Stopwatch Clock = new Stopwatch();
        internal ATTRIBUTES_3D Listener;
        internal double Now { get { return Clock.Elapsed.TotalSeconds; } }

        internal static void Log(string text) { RLog.Write("", "[FMOD] " + text); }

        internal BusState FindBus(string path)
        {
            foreach (BankState b in Banks) if (b.Buses.TryGetValue(path, out BusState bus)) return bus;
            return null;
        }

        // what the host shows for its "status" command
        internal static string Report()
        {
            var sb = new StringBuilder();
            foreach (Engine e in All)
            {
                BusState master = e.FindBus("bus:/");
                foreach (InstanceState i in e.Instances)
                {
                    i.Parameters.TryGetValue("Alarm_Distance", out float distance);
                    var p = i.Attributes.position;
                    sb.AppendLine($"{i.Event.Path} {i.State} {i.Position:F1}/{i.Event.Length:F1} s, volume {i.Volume:F2}, at ({p.x:F1}, {p.y:F1}, {p.z:F1}), Alarm_Distance {distance:F1}" +
                        (master != null && master.Paused ? ", bus paused" : ""));
                }
            }
            return sb.Length == 0 ? "no sound instances\n" : sb.ToString();
        }
    }

    internal class BankState
    {
        internal string File;
        internal bool Loaded, SampleData;
        internal readonly Dictionary<string, EventState> Events = new Dictionary<string, EventState>();
        internal readonly Dictionary<string, BusState> Buses = new Dictionary<string, BusState>();
    }

    internal class EventState
    {
        internal string Path;
        internal double Length;
        internal Engine Engine;
    }

    internal class BusState
    {
        internal bool Paused;
        internal float Volume = 1f;
    }

    internal class InstanceState
    {
        internal EventState Event;
        internal PLAYBACK_STATE State = PLAYBACK_STATE.STOPPED;
        internal double Position, Fade, Mark;
        internal bool Released;
        internal float Volume = 1f;
        internal ATTRIBUTES_3D Attributes;
        internal readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();
    }

    public struct System
    {
        private Engine engine;

        public static RESULT create(ref System system)
        {
            system.engine = new Engine();
            Engine.All.Add(system.engine);
            return RESULT.OK;
        }

        public bool isValid() { return engine != null; }

        public RESULT getCoreSystem(out FMOD.System core)
        {
            core = new FMOD.System { engine = engine };
            return engine == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT initialize(int maxChannels, INITFLAGS studioFlags, FMOD.INITFLAGS flags, global::System.IntPtr extraDriverData)
        {
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            if (engine.Initialized) return RESULT.ERR_INITIALIZED;
            engine.Initialized = true;
            engine.Clock.Start();
            Engine.Log($"system initialized ({maxChannels} channels, {engine.Format})");
            return RESULT.OK;
        }

        public RESULT loadBankFile(string filename, LOAD_BANK_FLAGS flags, out Bank bank)
        {
            bank = default(Bank);
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            if (!engine.Initialized) return RESULT.ERR_STUDIO_UNINITIALIZED;
            if (!File.Exists(filename))
            {
                Engine.Log("bank not found: " + filename);
                return RESULT.ERR_FILE_NOTFOUND;
            }
            var state = new BankState { File = filename, Loaded = true };
            foreach (string line in File.ReadAllLines(filename))
            {
                string[] parts = line.Trim().Split(' ');
                if (parts[0].StartsWith("bus:/")) state.Buses[parts[0]] = new BusState();
                else if (parts[0].StartsWith("event:/") && parts.Length > 1)
                    state.Events[parts[0]] = new EventState { Path = parts[0], Engine = engine, Length = double.Parse(parts[1], CultureInfo.InvariantCulture) };
            }
            engine.Banks.Add(state);
            bank = new Bank { state = state };
            Engine.Log($"bank loaded: {Path.GetFileName(filename)} ({state.Events.Count} events, {state.Buses.Count} buses)");
            return RESULT.OK;
        }

        public RESULT getBus(string path, out Bus bus)
        {
            bus = new Bus { state = engine?.FindBus(path) };
            return bus.state == null ? RESULT.ERR_EVENT_NOTFOUND : RESULT.OK;
        }

        public RESULT getEvent(string path, out EventDescription description)
        {
            description = default(EventDescription);
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            foreach (BankState b in engine.Banks)
                if (b.Events.TryGetValue(path, out EventState e)) { description = new EventDescription { state = e }; return RESULT.OK; }
            return RESULT.ERR_EVENT_NOTFOUND;
        }

        public RESULT getListenerAttributes(int listener, ref ATTRIBUTES_3D attributes)
        {
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            attributes = engine.Listener;
            return RESULT.OK;
        }

        public RESULT setListenerAttributes(int listener, ATTRIBUTES_3D attributes)
        {
            if (engine == null) return RESULT.ERR_INVALID_HANDLE;
            engine.Listener = attributes;
            return RESULT.OK;
        }

        // Advances every instance by the time since it was last advanced or started.
        public RESULT update()
        {
            if (engine == null || !engine.Initialized) return RESULT.ERR_STUDIO_UNINITIALIZED;
            double now = engine.Now;
            BusState master = engine.FindBus("bus:/");
            foreach (InstanceState i in engine.Instances.ToArray())
            {
                double dt = now - i.Mark;
                i.Mark = now;
                if (master == null || !master.Paused)
                {
                    if (i.State == PLAYING && (i.Position += dt) >= i.Event.Length)
                    {
                        i.State = STOPPED;
                        Engine.Log(i.Event.Path + " ended");
                    }
                    else if (i.State == PLAYBACK_STATE.STOPPING && (i.Fade -= dt) <= 0)
                    {
                        i.State = STOPPED;
                        Engine.Log(i.Event.Path + " faded out");
                    }
                }
                if (i.Released && i.State == STOPPED)
                {
                    engine.Instances.Remove(i);
                    Engine.Log(i.Event.Path + " instance destroyed");
                }
            }
            return RESULT.OK;
        }

        private const PLAYBACK_STATE PLAYING = PLAYBACK_STATE.PLAYING, STOPPED = PLAYBACK_STATE.STOPPED;
    }

    public struct Bank
    {
        internal BankState state;

        public bool isValid() { return state != null && state.Loaded; }

        public RESULT loadSampleData()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.SampleData = true;
            return RESULT.OK;
        }

        public RESULT unloadSampleData()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.SampleData = false;
            return RESULT.OK;
        }

        public RESULT unload()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.Loaded = false;
            foreach (Engine e in Engine.All) e.Banks.Remove(state);
            Engine.Log("bank unloaded: " + Path.GetFileName(state.File));
            return RESULT.OK;
        }
    }

    public struct Bus
    {
        internal BusState state;

        public bool isValid() { return state != null; }

        public RESULT setVolume(float volume)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.Volume = volume;
            return RESULT.OK;
        }

        public RESULT getPaused(ref bool paused)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            paused = state.Paused;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            state.Paused = paused;
            Engine.Log(paused ? "bus paused" : "bus resumed");
            return RESULT.OK;
        }
    }

    public struct EventDescription
    {
        internal EventState state;

        public RESULT createInstance(ref EventInstance instance)
        {
            if (state == null) return RESULT.ERR_INVALID_HANDLE;
            instance = new EventInstance { state = new InstanceState { Event = state } };
            state.Engine.Instances.Add(instance.state);
            return RESULT.OK;
        }
    }

    public struct EventInstance
    {
        internal InstanceState state;

        public bool isValid() { return state != null && state.Event.Engine.Instances.Contains(state); }

        public RESULT setParameterByName(string name, float value)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.Parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D attributes)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.Attributes = attributes;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE playbackState)
        {
            playbackState = isValid() ? state.State : PLAYBACK_STATE.STOPPED;
            return isValid() ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setVolume(float volume)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.Volume = volume;
            return RESULT.OK;
        }

        public RESULT start()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.State = PLAYBACK_STATE.PLAYING;
            state.Position = 0;
            state.Mark = state.Event.Engine.Now;
            Engine.Log($"{state.Event.Path} started, volume {state.Volume:F2}");
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            if (state.State != PLAYBACK_STATE.PLAYING) return RESULT.OK;
            if (mode == STOP_MODE.ALLOWFADEOUT)
            {
                state.State = PLAYBACK_STATE.STOPPING;
                state.Fade = 0.5;
                state.Mark = state.Event.Engine.Now;
                Engine.Log(state.Event.Path + " fading out");
            }
            else
            {
                state.State = PLAYBACK_STATE.STOPPED;
                Engine.Log(state.Event.Path + " stopped");
            }
            return RESULT.OK;
        }

        public RESULT release()
        {
            if (!isValid()) return RESULT.ERR_INVALID_HANDLE;
            state.Released = true;
            Engine.Log(state.Event.Path + " released");
            return RESULT.OK;
        }
    }
}

// The game's own sound system component.
public class FMOD_StudioSystem : UnityEngine.MonoBehaviour
{
    public FMOD.Studio.System System;

    public static bool TryGetInstance(out FMOD_StudioSystem instance, bool logError)
    {
        instance = null;
        return false;
    }
}
