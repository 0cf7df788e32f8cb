using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class Ev3AlarmTests
{
    private static int Count(string log, string line) { return Regex.Matches(log, Regex.Escape(line)).Count; }

    [Fact]
    public void SoundsWhileTheReadingIsAt25OrBelow()
    {
        string brick = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("EV3_BRICK", brick);
        var console = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(console));
        File.WriteAllText(brick, "80");
        Exception end = null;
        var run = new Thread(() => { try { _SmallBasicProgram._Main(); } catch (Exception e) { end = e; } });
        run.Start();

        Thread.Sleep(300);
        Assert.Contains("Sensor 1: mode 0", console.ToString());
        Assert.DoesNotContain("Tone", console.ToString());

        File.WriteAllText(brick, "25");
        Thread.Sleep(1000);
        Assert.True(Count(console.ToString(), "Tone: volume 100, 50 Hz, 500 ms") >= 2);

        File.WriteAllText(brick, "60");
        Thread.Sleep(700);
        int tones = Count(console.ToString(), "Tone:");
        Thread.Sleep(300);
        Assert.Equal(tones, Count(console.ToString(), "Tone:"));

        File.WriteAllText(brick, "off");
        Assert.True(run.Join(2000));
        Assert.IsType<IOException>(end);
        // the mode is set at the start and again after each tone, before the next wait
        Assert.Equal(tones + 1, Count(console.ToString(), "Sensor 1: mode 0"));
        File.Delete(brick);
    }
}
