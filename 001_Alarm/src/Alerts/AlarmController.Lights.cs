using Alerts.Lights;
using BridgeClient = Alerts.AppStartup.Services.BridgeClient;

namespace Alerts
{
	/// <summary>
	/// The lights a report sets, where the Hue settings link them ("Hueと連動する"): the light of the
	/// report's slot (its stage and estimated intensity). A ticked slot sends its colour (or colour
	/// temperature) and on flag, an unticked one turns the lights off, and one left at ■ (not
	/// defined) leaves them as they are.
	/// </summary>
	public partial class AlarmController
	{
		private void SetLights(int stage, int intensity)
		{
			HueSection hue = Settings.Hue;
			LightEntry light = hue.Lights[hue.LightIndex(stage, intensity)];
			if (!hue.Enabled || !light.Defined) return;
			LightStateUpdate update = light.Enabled ? BridgeClient.NewUpdate(light.Color, -1, light.UseTemperature, light.Temperature, light.On) : new LightStateUpdate();
			BridgeClient.Send(new LightCommand(update, hue.BridgeAddress, hue.BridgeId, hue.BridgeNumber));
		}
	}
}
