using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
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
	public partial class AlarmTests
	{
		private static HueBridge NewBridge(bool paired)
		{
			HueBridge bridge = new HueBridge(0, "リビング:2", "寝室 3:1");
			BridgeClient.Port = bridge.Port;
			if (paired)
			{
				List<BridgeInfo> entries;
				bridge.PressLinkButton();
				BridgeClient.FetchBridges(IPAddress.Loopback, out entries);
			}
			return bridge;
		}

		private static JObject LightState(HueBridge bridge, string light)
		{
			lock (bridge.Log) return (JObject)bridge.Lights[light]["state"].DeepClone();
		}

		/// <summary>
		/// Answers the light dialog of type T that opens: sets its values, then presses a button.
		/// </summary>
		private static Thread AnswerDialog<T>(Action<T> change, string button) where T : Form
		{
			Thread thread = new Thread(() =>
			{
				for (int waited = 0; waited < 20000; waited += 50)
				{
					Thread.Sleep(50);
					T dialog = null;
					try { dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible); } catch (InvalidOperationException) { }
					if (dialog == null) continue;
					dialog.Invoke(new MethodInvoker(() => { change(dialog); FindButton(dialog, button).PerformClick(); }));
					return;
				}
			}) { IsBackground = true };
			thread.Start();
			return thread;
		}

		[Fact]
		public void FetchBridges_PairsOnlyAfterTheLinkButton_ThenListsTheGroups()
		{
			using (HueBridge bridge = NewBridge(false))
			{
				List<BridgeInfo> entries;
				Assert.Equal(1, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
				Assert.Null(entries);
				bridge.PressLinkButton();
				Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
				Assert.Equal(new[] { "1 リビング", "2 寝室 3" }, entries.ConvertAll(e => e.Id + " " + e.Name));
				// Paired: the user name is kept, the next refresh needs no button.
				Assert.StartsWith("127.0.0.1 ", File.ReadAllText(Path.Combine(folder, "hue_users.txt")));
				Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Loopback, out entries));
				Assert.Equal(2, entries.Count);
				// Nothing answers at a wrong address.
				Assert.Equal(0, BridgeClient.FetchBridges(IPAddress.Parse("127.0.0.2"), out entries));
				BridgeClient.DiscoverBridges(out entries, IPAddress.Parse("127.0.0.2"));
				Assert.Null(entries);
			}
		}

		[Fact]
		public void NewUpdate_ConvertsTheColourToChromaticity_AndKelvinToMireds()
		{
			Alerts.Lights.LightStateUpdate red = BridgeClient.NewUpdate(Color.Red, -1, false, 4000, true);
			Assert.Equal(new[] { 0.64, 0.33, 21.26 }, new[] { Math.Round(red.X, 2), Math.Round(red.Y, 2), Math.Round(red.Brightness, 2) });
			Alerts.Lights.LightStateUpdate white = BridgeClient.NewUpdate(Color.White, 40, true, 2000, true);
			Assert.Equal(new[] { 0.3127, 0.329, 40 }, new[] { Math.Round(white.X, 4), Math.Round(white.Y, 3), white.Brightness });
			Assert.Equal(500, white.Temperature);
			Alerts.Lights.LightStateUpdate black = BridgeClient.NewUpdate(Color.Black, -1, true, 10000, true);
			Assert.Equal(new[] { 153d, 1d }, new[] { black.Temperature, black.Brightness });
		}

		[Fact]
		public void HuePage_Refresh_ListsTheGroupsOncePaired_AndAWrongAddressKeepsTheList()
		{
			using (HueBridge bridge = NewBridge(false))
			{
				SettingsForm form = OpenFromTray(new AppModel());
				ShowPageOf(form.bridgeComboBox);
				Button refresh = FindButton(form.bridgeComboBox.Parent, "更新");
				form.optionControl123.Text = "127.0.0.1";
				refresh.PerformClick();
				Pump(() => form.linkButtonPanel.Visible);
				Assert.Empty(form.bridgeComboBox.Items);
				bridge.PressLinkButton();
				refresh.PerformClick();
				Pump(() => form.bridgeComboBox.Items.Count == 2 && !form.linkButtonPanel.Visible);
				Assert.Equal(new object[] { "リビング", "寝室 3" }, form.bridgeComboBox.Items.Cast<object>());
				form.bridgeComboBox.SelectedIndex = 1;
				Assert.Equal(new[] { "2", "寝室 3", "3" }, new[] { form.CurrentSettings.Hue.BridgeId, form.CurrentSettings.Hue.BridgeName, form.CurrentSettings.Hue.BridgeNumber });
				form.optionControl123.Text = "127.0.0.2";
				refresh.PerformClick();
				for (int i = 0; i < 10; i++) Application.DoEvents();
				Assert.Equal(new[] { 2, 1 }, new[] { form.bridgeComboBox.Items.Count, form.bridgeComboBox.SelectedIndex });
				form.optionControl123.Text = "127.0.0.1";
				FindButton(form, "OK").PerformClick();
				Pump(() => !form.Visible && AppStartup.Settings.Hue.BridgeId == "2");
				lock (AppStartup.Settings) Assert.Equal("寝室 3", SettingsLoader.Load().Hue.BridgeName);
				// Reopened, a refresh chooses the kept group again.
				AppStartup.Notifications.SettingsItem.PerformClick();
				Pump(() => form.Visible);
				form.bridgeComboBox.Items.Clear();
				refresh.PerformClick();
				Pump(() => form.bridgeComboBox.Items.Count == 2 && form.bridgeComboBox.SelectedIndex == 1);
				CloseAll(form);
			}
		}

		[Fact]
		public void HuePage_LightDialogs_OkKeepsAndShowsTheValues_CancelLeavesThem()
		{
			SettingsForm form = OpenFromTray(new AppModel());
			ShowPageOf(form.bridgeComboBox);
			// Stage 2, intensity 5-: the 16th slot.
			Button edit = form.bridgeComboBox.Parent.Controls.OfType<Button>().First(b => b.Text == "..." && Equals(b.Tag, form.lightCheckBox16.Tag));
			Thread answer = AnswerDialog<LightColorDialog>(d => d.SetValues(new LightColorDialog.LightColorValues { Color = Color.Red, UseTemperature = true, Temperature = 2700 }), "OK");
			edit.PerformClick();
			answer.Join();
			Pump(() => form.lightTemperatureLabel16.Text == "2700 K");
			LightEntry slot = form.CurrentSettings.Hue.Lights[15];
			Assert.Equal(new object[] { Color.Red.ToArgb(), true, 2700, false }, new object[] { slot.Color.ToArgb(), slot.UseTemperature, slot.Temperature, slot.On });
			answer = AnswerDialog<LightColorDialog>(d => d.SetValues(new LightColorDialog.LightColorValues { Color = Color.Blue, On = true }), "キャンセル");
			edit.PerformClick();
			answer.Join();
			Assert.Equal(new object[] { Color.Red.ToArgb(), true, 2700, false }, new object[] { slot.Color.ToArgb(), slot.UseTemperature, slot.Temperature, slot.On });
			// The default white: brightness, temperature, on.
			Button white = form.bridgeComboBox.Parent.Controls.OfType<Button>().Where(b => b.Text == "編集").OrderBy(b => b.Top).First();
			answer = AnswerDialog<WhiteLightDialog>(d => d.SetValues(new WhiteLightDialog.WhiteLightValues { Brightness = 40, UseTemperature = true, Temperature = 3000 }), "OK");
			white.PerformClick();
			answer.Join();
			Pump(() => form.PercentLabel.Text == "までの 40 %" && form.PercentValueLabel.Text == "3000 K");
			Assert.False(form.CurrentSettings.Hue.DefaultWhite.On);
			CloseAll(form);
		}

		[Fact]
		public void HuePage_LiveTest_ClickingASwatchSetsTheLightAtOnce()
		{
			using (HueBridge bridge = NewBridge(true))
			{
				AppModel settings = new AppModel();
				settings.Hue.BridgeAddress = IPAddress.Loopback;
				settings.Hue.BridgeId = "1";
				settings.Hue.Lights[0].Color = Color.Blue;
				SettingsForm form = OpenFromTray(settings);
				ShowPageOf(form.bridgeComboBox);
				MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
				int requests = bridge.Log.Count;
				click.Invoke(form.lightColorLabel1, new object[] { EventArgs.Empty });
				Thread.Sleep(300);
				Assert.Equal(requests, bridge.Log.Count);
				form.AutoApplyCheckBox.Checked = true;
				click.Invoke(form.lightColorLabel1, new object[] { EventArgs.Empty });
				Pump(() => (bool)LightState(bridge, "1")["on"]);
				Assert.Equal(new[] { 0.15, 0.06 }, LightState(bridge, "2")["xy"].Select(v => Math.Round((double)v, 2)));
				Assert.False((bool)LightState(bridge, "3")["on"]);
				CloseAll(form);
			}
		}

		[Fact]
		public void Warning_SetsTheLightsOfItsSlot_WhereTheHueSettingsLinkThem()
		{
			using (HueBridge bridge = NewBridge(true))
			{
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
					Pump(() => (bool)LightState(bridge, "3")["on"]);
					Assert.Equal(new[] { 0.64, 54 }, new[] { Math.Round((double)LightState(bridge, "3")["xy"][0], 2), (double)LightState(bridge, "3")["bri"] });
					Assert.False((bool)LightState(bridge, "1")["on"]);
					// The colour temperature goes before the colour.
					slot.UseTemperature = true;
					controller.HandleEew(AlarmProcess.NewReport());
					Pump(() => (string)LightState(bridge, "3")["colormode"] == "ct");
					Assert.Equal(250, (int)LightState(bridge, "3")["ct"]);
					// Unticked: off.
					slot.Enabled = false;
					controller.HandleEew(AlarmProcess.NewReport());
					Pump(() => !(bool)LightState(bridge, "3")["on"]);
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
}
