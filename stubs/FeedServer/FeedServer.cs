// Stand-in for an earthquake early warning feed server (the desktop EEW clients whose reports the
// EEW alarm receives), which can't be had here: a TCP server on 127.0.0.1 that pushes the reports
// of a file to each client that connects. Framing (the EEW alarm's receivers read exactly this):
// UTF-8 text lines ending in LF. The file's blocks (runs of lines between empty lines) are sent
// one at a time, each followed by an empty line, a given number of milliseconds apart; then the
// connection stays open until either side closes it. Feed A's file holds XML documents (one per
// block), feed B's holds log lines (a block may hold several).
// As an exe: FeedServer.exe <port> <file> [<milliseconds between blocks, 1000>].
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.FeedServer
{
    public class FeedServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string file;
        private readonly int interval;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public FeedServer(string file, int port = 0, int interval = 1000)
        {
            this.file = file;
            this.interval = interval;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (FeedServer server = new FeedServer(args[1], int.Parse(args[0]), args.Length > 2 ? int.Parse(args[2]) : 1000))
            {
                Console.WriteLine("Feed server on 127.0.0.1:" + server.Port + ", pushing " + Path.GetFullPath(args[1]));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                new Thread(() => Push(client)) { IsBackground = true }.Start();
            }
        }

        private void Push(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                Console.WriteLine("Client " + client.Client.RemoteEndPoint + " connected");
                List<string> block = new List<string>();
                foreach (string line in File.ReadAllLines(file))
                {
                    if (line.Trim() != "") { block.Add(line); continue; }
                    if (block.Count > 0) Send(writer, block);
                }
                if (block.Count > 0) Send(writer, block);
                // Idle until the client goes: a read returns 0 when it closes.
                while (stream.Read(new byte[256], 0, 256) > 0) { }
            }
            catch (Exception) { }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        private void Send(StreamWriter writer, List<string> block)
        {
            foreach (string line in block) writer.WriteLine(line);
            writer.WriteLine();
            Console.WriteLine("Sent " + block.Count + " line(s)");
            block.Clear();
            Thread.Sleep(interval);
        }

        /// <summary>
        /// Stops listening and drops every client, as a feed that goes down does.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
            lock (clients) foreach (TcpClient client in clients) client.Close();
        }
    }
}
