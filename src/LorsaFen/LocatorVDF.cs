/*
 * Finds Dota's game folder by checking each Steam library listed in libraryfolders.vdf, not only
 * the default one.
 */
namespace LorsaFen {
    using System.IO;

    using Microsoft.Win32;

    using VDF;

    internal class LocatorVDF {
        public string Location { get; private set; }

        public bool Search() {
            var installPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Valve\Steam")?.GetValue("InstallPath");
            if (installPath == null) {
                return false;
            }

            var libraryFoldersPath = Path.Combine(installPath.ToString(), "steamapps", "libraryfolders.vdf");

            if (!File.Exists(libraryFoldersPath)) {
                return false;
            }

            VDFFile libraryFolders = new VDFFile(libraryFoldersPath);
            // Looking up "LibraryFolders" uses the dictionary indexer, which throws if the file
            // has no such element.
            foreach (var library in libraryFolders.Elements["LibraryFolders"].Children) {
                // Only numeric keys are treated as library entries.
                if (int.TryParse(library.Key, out _)) {
                    // Doubled backslashes in the stored path are collapsed, so "D:\\Games" becomes
                    // "D:\Games".
                    var gamePath = Path.Combine(library.Value.Value.Replace(@"\\", @"\"), "steamapps", "common", "dota 2 beta", "game", "dota");
                    if (!Directory.Exists(gamePath)) {
                        continue;
                    }

                    this.Location = gamePath;
                    break;
                }
            }

            // This returns true once the file exists, whether or not a library matched. When
            // nothing matched, Location keeps its previous value.
            return true;
        }
    }
}
