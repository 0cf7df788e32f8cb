// Stand-in for the programs' web site (crash reports, updates), which can't be had here.
// A small HTTP server on 127.0.0.1 that answers each request from a folder it is given.
// It takes both origin-form request lines and the absolute form a proxy receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.WebSite
{
    public class Request
    {
        public string Method, Path, Query;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        public string Arg(string name)
        {
            foreach (string pair in Query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == name) return Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return null;
        }
    }

    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] Body = new byte[0];

        public static Response Text(string text) { return new Response { Body = Encoding.UTF8.GetBytes(text) }; }
        public static Response NotFound() { return new Response { Status = 404, Body = Encoding.UTF8.GetBytes("not found") }; }
    }

    public partial class StandInServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<KeyValuePair<string, Func<Request, Response>>> routes = new List<KeyValuePair<string, Func<Request, Response>>>();

        public string Folder { get; }
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public List<string> Log { get; } = new List<string>();
        public bool Echo;

        // port 0 takes a free port
        public StandInServer(string folder, int port = 0)
        {
            Folder = Path.GetFullPath(folder);
            AddClockUpdateRoutes();
            Directory.CreateDirectory(Folder);
            listener = new TcpListener(IPAddress.Loopback, port);
            AddCrashRoutes();
            AddUpdateRoutes();
        }

        // a path that ends with the suffix is answered by the handler
        private void Route(string suffix, Func<Request, Response> handler)
        {
            routes.Add(new KeyValuePair<string, Func<Request, Response>>(suffix, handler));
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    Request request = ReadRequest(stream);
                    if (request == null) return;
                    Response response;
                    try { response = Dispatch(request); }
                    catch (Exception e) { response = new Response { Status = 500, Body = Encoding.UTF8.GetBytes(e.Message) }; }
                    string entry = request.Method + " " + request.Path + (request.Query.Length > 0 ? "?" + request.Query : "") + " " + response.Status;
                    lock (Log) Log.Add(entry);
                    if (Echo) Console.WriteLine(entry);
                    string head = "HTTP/1.1 " + response.Status + (response.Status == 200 ? " OK" : " Error") + "\r\n"
                        + "Content-Type: " + response.ContentType + "\r\nContent-Length: " + response.Body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(response.Body, 0, response.Body.Length);
                }
                catch (IOException) { }
            }
        }

        private Response Dispatch(Request request)
        {
            foreach (var route in routes)
            {
                if (request.Path.EndsWith(route.Key, StringComparison.Ordinal)) return route.Value(request);
            }
            return Response.NotFound();
        }

        private static Request ReadRequest(NetworkStream stream)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line)) return null;
            string[] parts = line.Split(' ');
            string target = parts[1];
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase)) target = new Uri(target).PathAndQuery;
            int q = target.IndexOf('?');
            var request = new Request
            {
                Method = parts[0],
                Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q)),
                Query = q < 0 ? "" : target.Substring(q + 1)
            };
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            if (request.Headers.TryGetValue("Expect", out string expect) && expect.StartsWith("100", StringComparison.Ordinal))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
            }
            if (request.Headers.TryGetValue("Content-Length", out string length))
            {
                request.Body = new byte[int.Parse(length)];
                int read = 0;
                while (read < request.Body.Length)
                {
                    int n = stream.Read(request.Body, read, request.Body.Length - read);
                    if (n <= 0) throw new IOException("body cut short");
                    read += n;
                }
            }
            return request;
        }

        private static string ReadLine(NetworkStream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') bytes.Add((byte)b);
            }
            return b < 0 && bytes.Count == 0 ? null : Encoding.ASCII.GetString(bytes.ToArray());
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: WebSite.exe <port> <folder>");
                Environment.Exit(2);
            }
            var server = new StandInServer(args[1], int.Parse(args[0])) { Echo = true };
            server.Start();
            Console.WriteLine("serving " + server.Folder + " at " + server.BaseUrl + " (Ctrl+C ends)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
