using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using Alerts;
using Newtonsoft.Json.Linq;
using Stubs.HueBridge;
using Xunit;
using BridgeClient = Alerts.AppStartup.Services.BridgeClient;

namespace EewAlarm.Tests
{
	/// <summary>
	/// The lights: the bridge client against the bridge stand-in, the settings screen's Hue page and
	/// the lights a warning sets.
	/// </summary>
	public class HueTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "eewa-hue-" + Guid.NewGuid().ToString("N"));
		private readonly HueBridge bridge = new HueBridge(0, "リビング:2", "寝室 3:1");

		public HueTests()
		{
			Directory.CreateDirectory(folder);
			AppEnvironment.ApplicationDirectory = folder;
			AppEnvironment.Initialize();
			BridgeClient.Port = bridge.Port;
		}

		public void Dispose()
		{
			bridge.Dispose();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		private JObject State(string light)
		{
			lock (bridge.Log) return (JObject)bridge.Lights[light]["state"].DeepClone();
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(50);
			Assert.True(condition());
		}

		[Fact]
		public void FetchBridges_PairsOnlyAfterTheLinkButton_ThenListsTheGroups()
		{
			List<BridgeInfo> entries;
			Assert.Equal(1, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
			Assert.Null(entries);
			bridge.PressLinkButton();
			Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
			Assert.Equal(new[] { "1 リビング", "2 寝室 3" }, entries.ConvertAll(e => e.Id + " " + e.Name));
			// Paired: the user name is kept, the next refresh needs no button.
			Assert.Contains("127.0.0.1 ", File.ReadAllText(Path.Combine(folder, "hue_users.txt")));
			Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
			Assert.Equal(2, entries.Count);
			// Nothing answers at a wrong address.
			Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Parse("127.0.0.2"), out entries));
			Assert.Null(entries);
			BridgeClient.DiscoverBridges(out entries, IPAddress.Parse("127.0.0.2"));
			Assert.Null(entries);
		}

		[Fact]
		public void NewUpdate_ConvertsTheColourToChromaticity_AndKelvinToMireds()
		{
			ad.LightStateUpdate red = BridgeClient.NewUpdate(Color.Red, -1, false, 4000, true);
			Assert.Equal(0.64, red.X, 2);
			Assert.Equal(0.33, red.Y, 2);
			Assert.Equal(21.26, red.Brightness, 1);
			ad.LightStateUpdate white = BridgeClient.NewUpdate(Color.White, 40, true, 2000, true);
			Assert.Equal(0.3127, white.X, 3);
			Assert.Equal(0.329, white.Y, 3);
			Assert.Equal(40, white.Brightness);
			Assert.Equal(500, white.Temperature);
			Assert.Equal(153, BridgeClient.NewUpdate(Color.Black, -1, true, 10000, true).Temperature);
			Assert.Equal(1, BridgeClient.NewUpdate(Color.Black, -1, true, 10000, true).Brightness);
		}

		[Fact]
		public void Warning_SetsTheLightsOfItsSlot_WhereTheHueSettingsLinkThem()
		{
			List<BridgeInfo> entries;
			bridge.PressLinkButton();
			BridgeClient.FetchBridges(IPAddress.Loopback, out entries);
			AppModel settings = new AppModel();
			settings.Hue.Enabled = true;
			settings.Hue.BridgeAddress = IPAddress.Loopback;
			settings.Hue.BridgeId = "2";
			// The report: a later report (stage 1) with estimated intensity 5-.
			LightEntry slot = settings.Hue.Lights[settings.Hue.LightIndex(1, 5)];
			slot.Defined = slot.Enabled = true;
			slot.Color = Color.Red;
			AlarmController controller = new AlarmController(settings, new HistoryStore());
			try
			{
				controller.HandleEew(AlarmProcess.NewReport());
				WaitFor(() => (bool)State("3")["on"]);
				Assert.Equal(0.64, (double)State("3")["xy"][0], 2);
				Assert.Equal(54, (int)State("3")["bri"]);
				Assert.False((bool)State("1")["on"]);
				// Colour temperature goes before the colour.
				slot.UseTemperature = true;
				controller.HandleEew(AlarmProcess.NewReport());
				WaitFor(() => (string)State("3")["colormode"] == "ct");
				Assert.Equal(250, (int)State("3")["ct"]);
				// Unticked: off.
				slot.Enabled = false;
				controller.HandleEew(AlarmProcess.NewReport());
				WaitFor(() => !(bool)State("3")["on"]);
				// ■ (not defined), or Hue not linked: the lights are left alone.
				int requests = bridge.Log.Count;
				slot.Defined = slot.Enabled = true;
				settings.Hue.Enabled = false;
				controller.HandleEew(AlarmProcess.NewReport());
				settings.Hue.Enabled = true;
				slot.Defined = false;
				controller.HandleEew(AlarmProcess.NewReport());
				Thread.Sleep(300);
				Assert.Equal(requests, bridge.Log.Count);
			}
			finally { controller.Stop(); }
		}
	}
}
