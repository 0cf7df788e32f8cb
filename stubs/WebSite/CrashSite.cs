// Stand-in for the crash-report pages of the web site (alarm_crp.exe sends its reports here).
// crash/location.php answers the upload address on this server and a query line;
// the upload saves each multipart file part into <folder>/crash/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs.WebSite
{
    public partial class StandInServer
    {
        private int uploadKey;

        private void AddCrashRoutes()
        {
            Route("/crash/location.php", r => Response.Text(BaseUrl + "crash/upload.php\nkey=" + Interlocked.Increment(ref uploadKey)));
            Route("/crash/upload.php", SaveUpload);
        }

        private Response SaveUpload(Request request)
        {
            if (request.Method != "POST" || request.Arg("key") == null) return new Response { Status = 400 };
            string dir = Path.Combine(Folder, "crash");
            Directory.CreateDirectory(dir);
            List<string> saved = new List<string>();
            foreach (var part in MultipartParts(request))
            {
                string path = Path.Combine(dir, Path.GetFileName(part.Key));
                File.WriteAllBytes(path, part.Value);
                saved.Add(Path.GetFileName(path));
            }
            return saved.Count == 0 ? new Response { Status = 400 } : Response.Text("saved " + string.Join(", ", saved));
        }

        // the file parts (filename, content) of a multipart/form-data body
        public static List<KeyValuePair<string, byte[]>> MultipartParts(Request request)
        {
            var parts = new List<KeyValuePair<string, byte[]>>();
            string type = request.Headers.TryGetValue("Content-Type", out string t) ? t : "";
            int at = type.IndexOf("boundary=", StringComparison.Ordinal);
            if (at < 0) return parts;
            byte[] boundary = Encoding.ASCII.GetBytes("--" + type.Substring(at + 9).Trim('"'));
            byte[] body = request.Body;
            int start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                int headStart = start + boundary.Length + 2;
                int next = IndexOf(body, boundary, headStart);
                if (next < 0 || headStart > body.Length) break;
                int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headStart);
                if (headEnd > 0 && headEnd < next)
                {
                    string head = Encoding.UTF8.GetString(body, headStart, headEnd - headStart);
                    int name = head.IndexOf("filename=\"", StringComparison.Ordinal);
                    if (name >= 0)
                    {
                        string file = head.Substring(name + 10, head.IndexOf('"', name + 10) - name - 10);
                        int dataStart = headEnd + 4, dataEnd = next - 2;
                        byte[] data = new byte[Math.Max(0, dataEnd - dataStart)];
                        Array.Copy(body, dataStart, data, 0, data.Length);
                        parts.Add(new KeyValuePair<string, byte[]>(file, data));
                    }
                }
                start = next;
            }
            return parts;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = Math.Max(from, 0); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }
    }
}
