// Stand-in for the update pages of the web site (alarm_update.exe fetches versions and packages here).
// Answers from <folder>/update/: releases.txt (the release list, served as it is),
// <version>.txt (that version's release notes) and <version>.zip (that version's package).
using System.IO;
using System.Threading;

namespace Stubs.WebSite
{
    public partial class StandInServer
    {
        private int updateKey;

        private void AddUpdateRoutes()
        {
            Route("/update/update_info_location.php", r => Response.Text(BaseUrl + "update/info.php\n" + Interlocked.Increment(ref updateKey)));
            Route("/update/info.php", UpdateInfo);
            Route("/update/update_package_location.php", r => Response.Text(BaseUrl + "update/package.php\n" + Interlocked.Increment(ref updateKey)));
            Route("/update/package.php", r => UpdateFile(r, r.Arg("target") + ".zip", "application/zip"));
        }

        // mode=all: the release list; mode=select&target=<version>: that version's notes
        private Response UpdateInfo(Request request)
        {
            switch (request.Arg("mode"))
            {
                case "all": return UpdateFile(request, "releases.txt", "text/plain; charset=utf-8");
                case "select": return UpdateFile(request, request.Arg("target") + ".txt", "text/plain; charset=utf-8");
                default: return new Response { Status = 400 };
            }
        }

        private Response UpdateFile(Request request, string name, string type)
        {
            string path = Path.Combine(Folder, "update", Path.GetFileName(name));
            if (string.IsNullOrEmpty(request.Arg("id")) || !File.Exists(path)) return Response.NotFound();
            return new Response { ContentType = type, Body = File.ReadAllBytes(path) };
        }
    }
}
