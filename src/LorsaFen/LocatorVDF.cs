namespace LorsaFen {
    using System.IO;

    using Microsoft.Win32;

    using VDF;

    internal class LocatorVDF {
        public string Location { get; private set; }

        public bool Search() {
            var location = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Valve\Steam")?.GetValue("InstallPath");
            if (location == null) {
                return false;
            }

            var libraryPath = Path.Combine(location.ToString(), "steamapps", "libraryfolders.vdf");

            if (!File.Exists(libraryPath)) {
                return false;
            }

            VDFFile library = new VDFFile(libraryPath);
            int number = 0;
            // Only numeric keys are treated as library entries. The first library that holds the
            // game folder wins.
            foreach (var path in library.Elements["LibraryFolders"].Children) {
                if (int.TryParse(path.Key, out number)) {
                    // Doubled backslashes in the stored path are collapsed before use.
                    var currentPath = Path.Combine(path.Value.Value.Replace(@"\\", @"\"), "steamapps", "common", "dota 2 beta", "game", "dota");
                    if (!Directory.Exists(currentPath)) {
                        continue;
                    }

                    this.Location = currentPath;
                    break;
                }
            }

            // True only means the file exists. Location stays null if no library holds the game.
            return true;
        }
    }
}
