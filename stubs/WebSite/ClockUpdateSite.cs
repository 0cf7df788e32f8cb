// Stand-in for the alarm clock's update pages of the web site (AlarmClock.exe checks for updates here).
// update.php?branch=<branch>&version=<version ID> answers the 5-line reply kept in <folder>/alarm/<branch>.txt
// (version, file, release notes file, release date, MD5) when that version is newer than the asking one,
// else an empty reply (no update). Each file in <folder>/alarm/ at start is served as alarm/<name>.
using System.IO;
using System.Linq;

namespace Stubs.WebSite
{
    public partial class StandInServer
    {
        private void AddClockUpdateRoutes()
        {
            Route("/update.php", ClockUpdateReply);
            string dir = Path.Combine(Folder, "alarm");
            if (!Directory.Exists(dir)) return;
            foreach (string file in Directory.GetFiles(dir))
                Route("/alarm/" + Path.GetFileName(file), r => new Response { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) });
        }

        // versions compare by their digits: 3.6.0 is 360
        private Response ClockUpdateReply(Request request)
        {
            string path = Path.Combine(Folder, "alarm", Path.GetFileName(request.Arg("branch") + ".txt"));
            if (!File.Exists(path)) return Response.Text("");
            string reply = File.ReadAllText(path);
            string version = new string(reply.Split('\n')[0].Where(char.IsDigit).ToArray());
            return Response.Text(int.Parse(version) > int.Parse(request.Arg("version")) ? reply : "");
        }
    }
}
