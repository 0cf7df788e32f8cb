using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Alerts.Lights;
using ColorMine.ColorSpaces;
using Newtonsoft.Json.Linq;

namespace Alerts
{
	internal static partial class AppStartup
	{
		public static class Services
		{
			/// <summary>
			/// Talks to the light bridge over its HTTP/JSON interface (/api): pairs with it, lists its
			/// groups and sets a group's lights. The user name a bridge gives on pairing is kept in
			/// hue_users.txt in the data folder, one "address user" line a bridge.
			/// </summary>
			public static class BridgeClient
			{
				/// <summary>
				/// The bridges' HTTP port (tests point it at their stand-in).
				/// </summary>
				internal static int Port = 80;

				private static readonly object usersLock = new object();
				private static Task sending = Task.FromResult(0);

				private static string UsersPath { get { return Path.Combine(AppEnvironment.LogDirectory, "hue_users.txt"); } }

				/// <summary>
				/// The groups of the bridge at the address, paired first if it does not know this
				/// program yet. Returns 1 when it refuses to pair because its link button was not
				/// pressed (the screen asks for that), else 0; entries stay null when the bridge
				/// can't be asked.
				/// </summary>
				public static int FetchBridges(IPAddress address, out List<BridgeInfo> entries)
				{
					entries = null;
					if (address == null) return 0;
					try
					{
						string user = LoadUser(address);
						JToken groups = user == null ? null : Call("GET", address, "/" + user + "/groups", null);
						if (user == null || ErrorType(groups) == 1)
						{
							JToken paired = Call("POST", address, "", new JObject { ["devicetype"] = "alarm#eewa" });
							if (ErrorType(paired) == 101) return 1;
							user = (string)paired[0]["success"]["username"];
							SaveUser(address, user);
							groups = Call("GET", address, "/" + user + "/groups", null);
						}
						entries = ((JObject)groups).Properties().Select(group => new BridgeInfo { id = group.Name, name = (string)group.Value["name"] ?? "" }).ToList();
					}
					catch (Exception)
					{
						// Nothing answers there, or no bridge does: the list is left as it was.
					}
					return 0;
				}

				/// <summary>
				/// When the groups can't be listed: the bridge at the address, found by its public
				/// configuration, as one entry for all its lights (group 0); entries stay null when
				/// no bridge answers there.
				/// </summary>
				public static void DiscoverBridges(out List<BridgeInfo> entries, IPAddress address)
				{
					entries = null;
					if (address == null) return;
					try
					{
						string name = (string)Call("GET", address, "/config", null)["name"];
						entries = new List<BridgeInfo> { new BridgeInfo { id = "0", name = name, label = name + " (すべてのライト)" } };
					}
					catch (Exception) { }
				}

				/// <summary>
				/// Sets the lights of the command's group (its id, else its number, else all lights)
				/// to the update's state: off, or on with the brightness and the colour temperature
				/// or, without one, the colour. Sent in order off the caller's thread; a failure is
				/// written to the alarm's log.
				/// </summary>
				public static void Send(LightCommand command)
				{
					LightStateUpdate update = command.Update;
					if (command.BridgeAddress == null) return;
					JObject state = new JObject { ["on"] = update.On };
					if (update.On && update.HasBrightness) state["bri"] = (int)Math.Round(AppEnvironment.Clamp(update.Brightness, 1d, 100d) * 2.54);
					// The colour temperature goes before the colour (the bridge would take xy first).
					if (update.On && update.HasTemperature) state["ct"] = update.Temperature;
					else if (update.On && update.HasXy) state["xy"] = new JArray(Math.Round(update.X, 4), Math.Round(update.Y, 4));
					string group = !string.IsNullOrEmpty(command.BridgeId) ? command.BridgeId : !string.IsNullOrEmpty(command.BridgeNumber) ? command.BridgeNumber : "0";
					lock (usersLock)
					{
						sending = sending.ContinueWith(previous =>
						{
							try
							{
								string user = LoadUser(command.BridgeAddress);
								if (user == null) throw new InvalidOperationException("bridge " + command.BridgeAddress + " is not paired");
								JToken reply = Call("PUT", command.BridgeAddress, "/" + user + "/groups/" + group + "/action", state);
								if (ErrorType(reply) != 0) throw new InvalidOperationException((string)reply[0]["error"]["description"]);
							}
							catch (Exception ex)
							{
								if (Controller != null) Controller.WriteError("ライトを制御できません。" + ex.Message);
							}
						}, TaskScheduler.Default);
					}
				}

				/// <summary>
				/// The state of a light of the given colour (its luminance the brightness when
				/// brightness is below 0), colour temperature in kelvin and on flag.
				/// </summary>
				internal static LightStateUpdate NewUpdate(Color color, int brightness, bool useTemperature, int temperature, bool on)
				{
					Yxy yxy = new Rgb { R = color.R, G = color.G, B = color.B }.To<Yxy>();
					LightStateUpdate update = new LightStateUpdate { HasXy = true, HasBrightness = true, On = on, HasTemperature = useTemperature };
					update.X = AppEnvironment.Clamp(yxy.X, 0d, 1d);
					update.Y = AppEnvironment.Clamp(yxy.Y2, 0d, 1d);
					update.Brightness = brightness < 0 ? AppEnvironment.Clamp(yxy.Y1, 1d, 100d) : AppEnvironment.Clamp(brightness, 1, 100);
					update.Temperature = AppEnvironment.Clamp(1000000 / temperature, 153, 500);
					return update;
				}

				private static JToken Call(string method, IPAddress address, string path, JObject body)
				{
					HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + address + ":" + Port + "/api" + path);
					request.Method = method;
					request.Timeout = 5000;
					// The bridge is on the local network.
					request.Proxy = null;
					if (body != null)
					{
						byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None));
						request.ContentType = "application/json";
						using (Stream stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
					}
					using (WebResponse response = request.GetResponse())
					using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
						return JToken.Parse(reader.ReadToEnd());
				}

				/// <summary>
				/// The type of the error the bridge answered with (1 unauthorized user, 101 link
				/// button not pressed), 0 for none.
				/// </summary>
				private static int ErrorType(JToken reply)
				{
					return reply is JArray && reply.Any() && reply[0]["error"] != null ? (int)reply[0]["error"]["type"] : 0;
				}

				private static string LoadUser(IPAddress address)
				{
					lock (usersLock)
					{
						if (!File.Exists(UsersPath)) return null;
						string line = File.ReadAllLines(UsersPath).FirstOrDefault(l => l.StartsWith(address + " "));
						return line == null ? null : line.Substring(line.IndexOf(' ') + 1);
					}
				}

				private static void SaveUser(IPAddress address, string user)
				{
					lock (usersLock)
					{
						List<string> lines = File.Exists(UsersPath) ? File.ReadAllLines(UsersPath).Where(l => !l.StartsWith(address + " ")).ToList() : new List<string>();
						lines.Add(address + " " + user);
						File.WriteAllLines(UsersPath, lines);
					}
				}
			}
		}
	}
}
