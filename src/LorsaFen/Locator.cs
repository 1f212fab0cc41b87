namespace LorsaFen {
    using System.IO;

    using Microsoft.Win32;

    internal class Locator {
        public string Location { get; private set; }

        public bool Search() {
            // This looks only in the Steam install folder, under the 32-bit registry view.
            var location = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Valve\Steam")?.GetValue("InstallPath");
            if (location == null) {
                return false;
            }

            var libraryPath = Path.Combine(location.ToString(), "steamapps", "common", "dota 2 beta", "game", "dota");

            // On false, Location keeps its earlier value.
            if (!Directory.Exists(libraryPath)) {
                return false;
            }

            this.Location = libraryPath;

            return true;
        }
    }
}
