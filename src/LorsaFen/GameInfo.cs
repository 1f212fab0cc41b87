/*
 * Adds a lorsafen search path to Dota's gameinfo.gi. The file is read whole, up to two lines are
 * inserted by text replacement, and the result is written back over the original.
 */
namespace LorsaFen {
    using System;
    using System.IO;

    internal class GameInfo {
        public GameInfo(LorsaFenForm mainForm) {
            string gameInfo = mainForm.LocationDota + @"\gameinfo.gi";
            string gameInfoText = string.Empty;
            using (StreamReader readtext = File.OpenText(gameInfo)) {
                gameInfoText = readtext.ReadToEnd();
            }

            // The Contains check keeps a repeated run from inserting the same line twice. If the
            // Game_Language anchor is absent, Replace changes nothing.
            if (!gameInfoText.Contains("\t\t\tGame\t\t\t\tdota/materials/lorsafen")) {
                gameInfoText = gameInfoText.Replace(
                    "\t\t\tGame_Language\t\tdota_*LANGUAGE*",
                    "\t\t\tGame\t\t\t\tdota/materials/lorsafen\n\t\t\tGame_Language\t\tdota_*LANGUAGE*");
            }

            // The new Mod entry is placed directly above the existing plain dota Mod line.
            if (!gameInfoText.Contains("\t\t\tMod\t\t\t\t\tdota/materials/lorsafen")) {
                gameInfoText = gameInfoText.Replace(
                    "\t\t\tMod\t\t\t\t\tdota",
                    "\t\t\tMod\t\t\t\t\tdota/materials/lorsafen\n\t\t\tMod\t\t\t\t\tdota");
            }

            // A StreamWriter built from a path overwrites the file rather than appending to it.
            using (StreamWriter writetext = new StreamWriter(gameInfo)) {
                writetext.Write(gameInfoText);
            }
        }
    }
}
