namespace LorsaFen {
    using System;
    using System.IO;

    internal class GameInfo {
        public GameInfo(LorsaFenForm mainForm) {
            string gameInfo = mainForm.LocationDota + @"\gameinfo.gi";
            string dataLang = string.Empty;
            using (StreamReader readtext = File.OpenText(gameInfo)) {
                dataLang = readtext.ReadToEnd();
            }

            // The Contains guards keep repeat runs from adding duplicate lines. The tabs must
            // match the file exactly, or the guard fails.
            if (!dataLang.Contains("\t\t\tGame\t\t\t\tdota/materials/lorsafen")) {
                // The mod path goes in ahead of the existing entry. If the anchor text is missing,
                // Replace changes nothing and the file is rewritten as it was.
                dataLang = dataLang.Replace(
                    "\t\t\tGame_Language\t\tdota_*LANGUAGE*",
                    "\t\t\tGame\t\t\t\tdota/materials/lorsafen\n\t\t\tGame_Language\t\tdota_*LANGUAGE*");
            }

            if (!dataLang.Contains("\t\t\tMod\t\t\t\t\tdota/materials/lorsafen")) {
                dataLang = dataLang.Replace(
                    "\t\t\tMod\t\t\t\t\tdota",
                    "\t\t\tMod\t\t\t\t\tdota/materials/lorsafen\n\t\t\tMod\t\t\t\t\tdota");
            }

            using (StreamWriter writetext = new StreamWriter(gameInfo)) {
                writetext.Write(dataLang);
            }
        }
    }
}
