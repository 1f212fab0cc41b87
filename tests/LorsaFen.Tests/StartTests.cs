/*
 * Checks that the form finds the game folder from Steam's registry value or from a library named
 * in libraryfolders.vdf. It also checks that the form adds its mod folder to gameinfo.gi only
 * once, however many times it starts.
 */
namespace LorsaFen.Tests {
    using System;
    using System.IO;

    using Microsoft.Win32;

    using Xunit;

    public class StartTests {
        [Fact]
        public void FindsTheGameInSteamOrInTheLibraryThatSteamNames() {
            var game = new Game();
            using (var form = new LorsaFenForm()) {
                // The fresh copy keeps the game under Steam's own steamapps folder.
                Assert.Equal(game.Dota, form.LocationDota);
            }

            var library = Path.Combine(game.Steam, "..", "library");
            Directory.CreateDirectory(Path.Combine(library, "steamapps"));
            Directory.Move(Path.Combine(game.Steam, "steamapps", "common"), Path.Combine(library, "steamapps", "common"));
            // Moves the game to a second library and names it under key "1" in libraryfolders.vdf,
            // next to an entry that is not a folder.
            File.WriteAllText(
                Path.Combine(game.Steam, "steamapps", "libraryfolders.vdf"),
                "\"LibraryFolders\"\n{\n\t\"TimeNextStatsReport\"\t\t\"1700000000\"\n\t\"1\"\t\t\"" + library + "\"\n}\n");
            using (var form = new LorsaFenForm()) {
                Assert.Equal(Path.Combine(library, "steamapps", "common", "dota 2 beta", "game", "dota"), form.LocationDota);
            }

            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\Valve\Steam");
            // Without the registry key, both locators report failure.
            Assert.False(new Locator().Search());
            Assert.False(new LocatorVDF().Search());
        }

        [Fact]
        public void AddsTheModToGameInfoOnce() {
            var game = new Game();
            // Two starts, yet each line must appear once.
            game.Open().Dispose();
            game.Open().Dispose();

            var lines = File.ReadAllLines(Path.Combine(game.Dota, "gameinfo.gi"));
            Assert.Single(lines, "\t\t\tGame\t\t\t\tdota/materials/lorsafen");
            Assert.Single(lines, "\t\t\tMod\t\t\t\t\tdota/materials/lorsafen");
            // The Game line goes just above Game_Language, and the Mod line just above the plain
            // dota Mod line.
            Assert.Equal(Array.IndexOf(lines, "\t\t\tGame_Language\t\tdota_*LANGUAGE*") - 1, Array.IndexOf(lines, "\t\t\tGame\t\t\t\tdota/materials/lorsafen"));
            Assert.Equal(Array.IndexOf(lines, "\t\t\tMod\t\t\t\t\tdota") - 1, Array.IndexOf(lines, "\t\t\tMod\t\t\t\t\tdota/materials/lorsafen"));
        }
    }
}
