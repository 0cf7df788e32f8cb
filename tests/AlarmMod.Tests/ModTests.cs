using System;
using System.IO;
using System.Threading;
using GameHost;
using Xunit;

// The mod (alarm.dll) as the example host loads it from a game folder of its own.
public class ModHost : IDisposable
{
    public readonly StringWriter Log = new StringWriter();
    public readonly string GameDir = Path.Combine(Path.GetTempPath(), "alarm-mod-" + Guid.NewGuid().ToString("N"));
    public readonly string StartLog;
    public readonly Host Host;

    public ModHost()
    {
        Host.LayOut(GameDir, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "alarm.dll"), 1.0);
        Directory.CreateDirectory(Path.Combine(GameDir, "UserData"));
        File.WriteAllText(Path.Combine(GameDir, "UserData", "alarm.cfg"), "custom_volume = 0.5\n"); // from an earlier run
        Console.SetOut(Log);
        Host = new Host(GameDir);
        StartLog = Log.ToString();
    }

    // Runs each command with a frame after it, then frames for the given time; returns what was logged.
    public string Run(double seconds, params string[] commands)
    {
        int start = Log.GetStringBuilder().Length;
        foreach (string c in commands) { Host.Command(c); Host.Frame(); }
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(20)) Host.Frame();
        return Log.ToString().Substring(start);
    }

    public void Dispose() { Directory.Delete(GameDir, true); }
}

public class ModTests : IClassFixture<ModHost>
{
    private readonly ModHost m;
    public ModTests(ModHost m) { this.m = m; }

    [Fact]
    public void LoadCreatesConfigAndLoadsBanks()
    {
        string cfg = File.ReadAllText(Path.Combine(m.GameDir, "UserData", "alarm.cfg"));
        foreach (string line in new[] { "enabled = true", "custom_volume = 0.5", "use_v3_bank = false", "loop_alarm = false" }) Assert.Contains(line, cfg);
        Assert.Contains("[Settings] alarm: enabled = true, custom_volume = 0.5", m.StartLog);
        Assert.Contains("bank loaded: Master Bank.bank", m.StartLog);
        Assert.Contains("bank loaded: alarm_custom_V2.bank", m.StartLog);
        Assert.Contains("Isolated FMOD System initialized successfully", m.StartLog);
    }

    [Fact]
    public void TriggerPlaysCustomAlarmInsteadOfOriginalUnlessDisabled()
    {
        string log = m.Run(0.1, "trigger", "status");
        Assert.Contains("Intercepted TriggerTrapAudio", log);
        Assert.Contains("mx_alarm started, volume 0.50", log);
        Assert.Contains("mx_alarm PLAYING", log);
        Assert.DoesNotContain("own alarm plays", log);
        m.Run(0.8, "reset");

        log = m.Run(0.1, "set enabled false", "trigger", "set enabled true", "status");
        Assert.Contains("own alarm plays", log);
        Assert.DoesNotContain("Intercepted", log);
        Assert.Contains("no sound instances", log);
    }

    [Fact]
    public void FramesFollowPauseLoopAndRelease()
    {
        string log = m.Run(0.1, "trigger", "move player 0 0 4", "move trap 3 0 4", "status");
        Assert.Contains("at (3.0, 0.0, 4.0), Alarm_Distance 3.0", log);

        log = m.Run(1.2, "pause", "status");
        Assert.Contains("bus paused", log);
        Assert.DoesNotContain("ended", log);

        log = m.Run(2.2, "resume", "set loop_alarm true");
        Assert.Matches("ended[^\n]*\n[^\n]*mx_alarm started", log);
        Assert.DoesNotContain("released", log);

        log = m.Run(1.3, "set loop_alarm false", "status");
        Assert.Contains("released", log);
        Assert.Contains("instance destroyed", log);
        Assert.Contains("no sound instances", m.Run(0, "move player 0 0 0", "move trap 0 0 10", "status"));
    }

    [Fact]
    public void ResetFadesOutAndReleasesTheTrapsAlarm()
    {
        m.Run(0.1, "trigger");
        string log = m.Run(0.8, "reset", "status");
        Assert.Contains("reset, specific custom audio stopped", log);
        Assert.Contains("mx_alarm fading out", log);
        Assert.Contains("mx_alarm STOPPING", log);
        Assert.Contains("faded out", log);
        Assert.Contains("no sound instances", m.Run(0, "status"));
    }

    [Fact]
    public void BankSwapAndMissingBank()
    {
        string log = m.Run(0.1, "set use_v3_bank true");
        Assert.Contains("Successfully swapped to alarm_custom_V3.bank", log);

        string v2 = Path.Combine(m.GameDir, "Mods", "alarm", "alarm_custom_V2.bank");
        string bank = File.ReadAllText(v2);
        File.Delete(v2);
        log = m.Run(0.1, "set use_v3_bank false", "trigger", "status");
        File.WriteAllText(v2, bank);
        Assert.Contains("Failed to load new bank alarm_custom_V2.bank", log);
        Assert.Contains("Failed to get event event:/SotF_Music/mx_alarm", log);
        Assert.Contains("no sound instances", log);
        Assert.Contains("Successfully swapped to alarm_custom_V3.bank", m.Run(0.1, "set use_v3_bank true"));
    }
}
