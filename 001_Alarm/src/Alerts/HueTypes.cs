using System;

namespace Alerts
{
	/// <summary>
	/// A bridge (or group) the settings screen lists: id, name and the label shown when not "".
	/// </summary>
	public class BridgeInfo
	{
		public string id = "", name = "", label = "";
		public string Id { get { return id; } }
		public string Name { get { return name; } }
	}
}

namespace Alerts.Lights
{
	/// <summary>
	/// The state to set on a light; only the parts whose Has flag is set are sent. Brightness is
	/// 1..100, X and Y the CIE chromaticity, Temperature in mireds.
	/// </summary>
	public class LightStateUpdate
	{
		public bool HasBrightness, HasXy, HasTemperature, On;
		public double Brightness, X, Y;
		public int Temperature;
	}

	/// <summary>
	/// A state update for the lights of one bridge (address, id and number).
	/// </summary>
	public class LightCommand
	{
		public readonly LightStateUpdate Update;
		public readonly System.Net.IPAddress BridgeAddress;
		public readonly string BridgeId, BridgeNumber;

		public LightCommand(LightStateUpdate update, System.Net.IPAddress bridgeAddress, string bridgeId, string bridgeNumber)
		{
			Update = update;
			BridgeAddress = bridgeAddress;
			BridgeId = bridgeId;
			BridgeNumber = bridgeNumber;
		}
	}
}
