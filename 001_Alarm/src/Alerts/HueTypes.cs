using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Alerts
{
	/// <summary>
	/// A bridge (or group) the settings screen lists: id, name and the label shown when not "".
	/// </summary>
	public class BridgeInfo
	{
		public string akw = "", akx = "", aky = "";
		public string Id { get { return akw; } }
		public string Name { get { return akx; } }
	}

	/// <summary>
	/// Edits a white light (brightness, colour temperature, on) of the bridge's lights.
	/// </summary>
	public partial class WhiteLightDialog : Form
	{
		public class WhiteLightValues
		{
			public int Brightness;
			public bool UseTemperature;
			public int Temperature;
			public bool On;
		}

		private readonly IPAddress bridgeAddress;
		private readonly string bridgeId, bridgeNumber;
		private WhiteLightValues values = new WhiteLightValues();

		public WhiteLightDialog(IPAddress bridgeAddress, string bridgeId, string bridgeNumber)
		{
			this.bridgeAddress = bridgeAddress;
			this.bridgeId = bridgeId;
			this.bridgeNumber = bridgeNumber;
		}

		public void SetValues(WhiteLightValues values) { this.values = values; }

		public WhiteLightValues GetValues() { return values; }
	}

	/// <summary>
	/// Edits a coloured light (colour, colour temperature, on) of the bridge's lights.
	/// </summary>
	public partial class LightColorDialog : Form
	{
		public class LightColorValues
		{
			public Color Color;
			public bool UseTemperature;
			public int Temperature;
			public bool On;
		}

		private readonly IPAddress bridgeAddress;
		private readonly string bridgeId, bridgeNumber;
		private LightColorValues values = new LightColorValues();

		public LightColorDialog(IPAddress bridgeAddress, string bridgeId, string bridgeNumber)
		{
			this.bridgeAddress = bridgeAddress;
			this.bridgeId = bridgeId;
			this.bridgeNumber = bridgeNumber;
		}

		public void SetValues(LightColorValues values) { this.values = values; }

		public LightColorValues GetValues() { return values; }
	}

	internal static partial class AppStartup
	{
		public static class Services
		{
			/// <summary>
			/// Talks to the light bridge. Written with the bridge work (lights); until then each call
			/// says so.
			/// </summary>
			public static class BridgeClient
			{
				public static int FetchBridges(IPAddress address, out List<BridgeInfo> entries)
				{
					throw new NotImplementedException("BridgeClient.FetchBridges: light bridge not yet joined");
				}

				public static void DiscoverBridges(out List<BridgeInfo> entries, IPAddress address)
				{
					throw new NotImplementedException("BridgeClient.DiscoverBridges: light bridge not yet joined");
				}

				public static void Send(ad.LightCommand command)
				{
					throw new NotImplementedException("BridgeClient.Send: light bridge not yet joined");
				}
			}
		}
	}
}

namespace ad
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
