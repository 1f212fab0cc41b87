using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Updater
{
    /// <summary>
    /// Started by LorsaFen in its working folder once LorsaFenNew.exe has downloaded: closes the
    /// running LorsaFen, puts the download in place of LorsaFen.exe and starts it again.
    /// </summary>
    static class Updater
    {
        static void Main()
        {
            foreach (var process in Process.GetProcessesByName("LorsaFen").Concat(Process.GetProcesses().Where(RunsLorsaFenOnMono)))
            {
                process.Kill();
                process.WaitForExit();
            }
            File.Copy(@".\LorsaFenNew.exe", @".\LorsaFen.exe", true);
            File.Delete(@".\LorsaFenNew.exe");
            Process.Start(@".\LorsaFen.exe");
        }

        /// <summary>
        /// Under Mono the program runs as "mono LorsaFen.exe", whose process name is Mono's own, so
        /// its command line in /proc tells it apart there.
        /// </summary>
        static bool RunsLorsaFenOnMono(Process process)
        {
            try
            {
                return File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0').Skip(1)
                    .Any(argument => argument.Replace('\\', '/').Split('/').Last() == "LorsaFen.exe");
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
