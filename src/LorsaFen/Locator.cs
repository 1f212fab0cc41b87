/*
 * Finds Dota's game folder under Steam's default library only, using the InstallPath value from
 * the registry.
 */
namespace LorsaFen {
    using System.IO;

    using Microsoft.Win32;

    internal class Locator {
        public string Location { get; private set; }

        public bool Search() {
            // The null-conditional returns null if the key is missing.
            var installPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Valve\Steam")?.GetValue("InstallPath");
            if (installPath == null) {
                return false;
            }

            // For example, "C:\Steam" becomes "C:\Steam\steamapps\common\dota 2 beta\game\dota".
            var gamePath = Path.Combine(installPath.ToString(), "steamapps", "common", "dota 2 beta", "game", "dota");

            if (!Directory.Exists(gamePath)) {
                return false;
            }

            this.Location = gamePath;

            return true;
        }
    }
}
