// Stand-in for a mail server (SMTP), which can't be had here: a small SMTP server on 127.0.0.1
// that takes every message it is sent and saves it into a folder it is given, one .eml file a
// message: the envelope (X-Envelope-From, X-Envelope-To and, when the client logged in,
// X-Auth-User) and then the message as it arrived. It accepts any login and delivers nothing.
// As an exe: SmtpSink.exe <port> <folder>; from a test: new SmtpSink(folder) on a free port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.SmtpSink
{
    public class SmtpSink : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string folder;
        private int count;

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public SmtpSink(string folder, int port = 0)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            using (SmtpSink sink = new SmtpSink(args[1], int.Parse(args[0])))
            {
                Console.WriteLine("SMTP sink on 127.0.0.1:" + sink.Port + ", saving into " + Path.GetFullPath(args[1]));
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
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                string from = null, user = null, line;
                List<string> to = new List<string>();
                writer.WriteLine("220 localhost SMTP sink");
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        switch (words.Length > 0 ? words[0].ToUpperInvariant() : "")
                        {
                            case "EHLO": writer.WriteLine("250-localhost"); writer.WriteLine("250-AUTH PLAIN LOGIN"); writer.WriteLine("250 8BITMIME"); break;
                            case "HELO": writer.WriteLine("250 localhost"); break;
                            case "AUTH": user = Login(words, reader, writer); writer.WriteLine("235 Accepted"); break;
                            case "MAIL": from = Address(line); to.Clear(); writer.WriteLine("250 OK"); break;
                            case "RCPT":
                                if (from == null) { writer.WriteLine("503 MAIL first"); break; }
                                to.Add(Address(line));
                                writer.WriteLine("250 OK");
                                break;
                            case "DATA":
                                if (to.Count == 0) { writer.WriteLine("503 RCPT first"); break; }
                                writer.WriteLine("354 End with <CRLF>.<CRLF>");
                                Save(from, to, user, ReadData(reader));
                                from = null;
                                to.Clear();
                                writer.WriteLine("250 Saved");
                                break;
                            case "RSET": from = null; to.Clear(); writer.WriteLine("250 OK"); break;
                            case "NOOP": writer.WriteLine("250 OK"); break;
                            case "QUIT": writer.WriteLine("221 Bye"); return;
                            default: writer.WriteLine("502 Not implemented"); break;
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// AUTH PLAIN [initial] or AUTH LOGIN: takes any user name and password, returns the user.
        /// </summary>
        private static string Login(string[] words, StreamReader reader, StreamWriter writer)
        {
            if (words.Length > 1 && words[1].ToUpperInvariant() == "LOGIN")
            {
                writer.WriteLine("334 VXNlcm5hbWU6");
                string name = Decode(reader.ReadLine());
                writer.WriteLine("334 UGFzc3dvcmQ6");
                reader.ReadLine();
                return name;
            }
            string plain = words.Length > 2 ? words[2] : null;
            if (plain == null) { writer.WriteLine("334 "); plain = reader.ReadLine(); }
            string[] parts = Decode(plain).Split('\0');
            return parts.Length > 1 ? parts[1] : parts[0];
        }

        private static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64.Trim()));
        }

        private static string Address(string line)
        {
            int start = line.IndexOf('<'), end = line.IndexOf('>');
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        private static string ReadData(StreamReader reader)
        {
            StringBuilder data = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line != ".")
            {
                // A leading dot was doubled by the client (RFC 5321 4.5.2).
                data.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
            }
            return data.ToString();
        }

        private void Save(string from, List<string> to, string user, string message)
        {
            StringBuilder text = new StringBuilder();
            text.Append("X-Envelope-From: ").Append(from).Append("\r\n");
            text.Append("X-Envelope-To: ").Append(string.Join(", ", to)).Append("\r\n");
            if (user != null) text.Append("X-Auth-User: ").Append(user).Append("\r\n");
            text.Append(message);
            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref count) + ".eml";
            File.WriteAllText(Path.Combine(folder, name), text.ToString(), new UTF8Encoding(false));
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
