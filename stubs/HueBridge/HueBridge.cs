// Stand-in for a light bridge (the Hue bridge the EEW alarm drives), a device that can't be had
// here: an HTTP server on 127.0.0.1 speaking the calls the alarm's BridgeClient makes, with its
// groups and lights kept in memory. A new user (POST /api) is refused until the link button was
// pressed in the last 30 seconds; an unknown user is refused every other call. Groups and light
// states are listed (GET /api/<user>/groups, /lights), and a group's action (PUT
// /api/<user>/groups/<id>/action; group 0 is every light) sets its lights' state. Every request
// is kept in Log (lock it to read the state), and printed when run as an exe:
// HueBridge.exe <port> <group>:<lights> ... (e.g. 80 リビング:2 寝室:1); Enter presses the link button.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Stubs.HueBridge
{
    public class HueBridge : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> users = new HashSet<string>();
        private DateTime linkPressed = DateTime.MinValue;

        public int Port { get; }
        public string Name = "Hue Bridge Stand-in";
        public readonly JObject Groups = new JObject(), Lights = new JObject();
        public readonly List<string> Log = new List<string>();
        public bool Echo;

        // groups: "name:number of lights"; the lights are numbered on from 1.
        public HueBridge(int port, params string[] groups)
        {
            foreach (string group in groups)
            {
                int colon = group.LastIndexOf(':');
                JArray ids = new JArray();
                for (int i = 0; i < int.Parse(group.Substring(colon + 1)); i++)
                {
                    string id = (Lights.Count + 1).ToString();
                    Lights[id] = new JObject { ["name"] = "ライト " + id, ["type"] = "Extended color light", ["state"] = new JObject { ["on"] = false, ["bri"] = 254, ["xy"] = new JArray(0.3227, 0.329), ["ct"] = 250, ["colormode"] = "xy" } };
                    ids.Add(id);
                }
                Groups[(Groups.Count + 1).ToString()] = new JObject { ["name"] = group.Substring(0, colon), ["type"] = "Room", ["lights"] = ids };
            }
            if (port == 0)
            {
                var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (HueBridge bridge = new HueBridge(int.Parse(args[0]), args.Skip(1).ToArray()) { Echo = true })
            {
                Console.WriteLine("Light bridge on 127.0.0.1:" + bridge.Port + "; Enter presses the link button.");
                while (Console.ReadLine() != null)
                {
                    bridge.PressLinkButton();
                    Console.WriteLine("link button pressed");
                }
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void PressLinkButton()
        {
            lock (Log) linkPressed = DateTime.Now;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JToken reply;
                lock (Log)
                {
                    string line = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body;
                    Log.Add(line);
                    if (Echo) Console.WriteLine(line);
                    try { reply = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body); }
                    catch (Exception ex) { reply = Error(2, context.Request.Url.AbsolutePath, "body contains invalid JSON: " + ex.Message); }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Newtonsoft.Json.Formatting.None));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static JArray Error(int type, string address, string description)
        {
            return new JArray(new JObject { ["error"] = new JObject { ["type"] = type, ["address"] = address, ["description"] = description } });
        }

        private JToken Answer(string method, string[] path, string body)
        {
            if (path[0] == "api" && path.Length == 1 && method == "POST")
            {
                if (JObject.Parse(body)["devicetype"] == null) return Error(5, "/", "invalid/missing parameters in body");
                if (DateTime.Now - linkPressed > TimeSpan.FromSeconds(30)) return Error(101, "", "link button not pressed");
                string user = Guid.NewGuid().ToString("N");
                users.Add(user);
                return new JArray(new JObject { ["success"] = new JObject { ["username"] = user } });
            }
            if (path[0] == "api" && path.Length == 2 && path[1] == "config") return new JObject { ["name"] = Name, ["bridgeid"] = "001788FFFE" + Port.ToString("X6"), ["apiversion"] = "1.50.0" };
            string address = "/" + string.Join("/", path.Skip(2));
            if (path[0] != "api" || path.Length < 3 || !users.Contains(path[1])) return Error(1, address, "unauthorized user");
            if (method == "GET" && path.Length == 3 && path[2] == "groups") return Groups;
            if (method == "GET" && path.Length == 3 && path[2] == "lights") return Lights;
            if (method == "PUT" && path.Length == 5 && path[2] == "groups" && path[4] == "action" && (path[3] == "0" || Groups[path[3]] != null))
            {
                JObject change = JObject.Parse(body);
                IEnumerable<JToken> ids = path[3] == "0" ? Lights.Properties().Select(p => (JToken)p.Name) : Groups[path[3]]["lights"];
                JArray result = new JArray();
                foreach (JProperty property in change.Properties())
                {
                    foreach (string id in ids)
                    {
                        JObject state = (JObject)Lights[id]["state"];
                        state[property.Name] = property.Value;
                        if (property.Name == "xy" || property.Name == "ct") state["colormode"] = property.Name;
                    }
                    result.Add(new JObject { ["success"] = new JObject { [address + "/" + property.Name] = property.Value } });
                }
                return result;
            }
            return Error(3, address, "resource, " + address + ", not available");
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
