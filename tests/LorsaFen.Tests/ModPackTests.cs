namespace LorsaFen.Tests {
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Ionic.Crc;

    using Xunit;

    public class ModPackTests {
        [Fact]
        public void ChoosingAPackKeepsItForTheNextStart() {
            var game = new Game();
            using (var form = game.Open()) {
                // The list has one entry per preview in lorsafen_zip/image; the test after this
                // one removes that folder and the list stays empty.
                Assert.Equal(new[] { "hud", "terrain" }, Game.Texts(form.ListView));
                Assert.Equal(2, form.ListView.LargeImageList.Images.Count);
                Game.Choose(form, "hud");
                Game.Choose(form, "terrain");
                // Each choice rewrites SelectedItems.txt in the working folder with the whole
                // choice, in the order it was made.
                Assert.Equal(new[] { "hud", "terrain" }, File.ReadAllLines("SelectedItems.txt"));
            }

            // A new form in the same working folder fills ListView2 from SelectedItems.txt.
            using (var form = game.Open()) {
                Assert.Equal(new[] { "hud", "terrain" }, Game.Texts(form.ListView2));
                // Both ways of unchoosing are tried: clicking hud in ListView2, then choosing
                // terrain again while it is already chosen, which toggles it off.
                form.ListView2.Items[0].Selected = true;
                Game.Click(form, "ListView2Click");
                Game.Choose(form, "terrain");
                Assert.Empty(form.ListView2.Items);
                Assert.Empty(File.ReadAllLines("SelectedItems.txt"));
            }
        }

        [Fact]
        public void WithoutPreviewsTheListStaysEmpty() {
            var game = new Game();
            Directory.Delete(Path.Combine(game.Dota, "materials", "ensage_ui", "lorsafen_zip", "image"), true);
            using (var form = game.Open()) {
                Assert.Empty(form.ListView.Items);
            }
        }

        [Fact]
        public void ClearListEmptiesTheChoiceAndItsFile() {
            var game = new Game();
            using (var form = game.Open()) {
                Game.Choose(form, "hud");
                form.ClearButton.PerformClick();
                Assert.Empty(form.List);
                Assert.Empty(form.ListView2.Items);
                // The file is written empty rather than deleted, so ReadAllText succeeds.
                Assert.Equal(string.Empty, File.ReadAllText("SelectedItems.txt"));
            }
        }

        [Fact]
        public void InstalUnpacksTheChosenPacksAndPacksThemWithVpk() {
            var game = new Game();
            var mods = Path.Combine(game.Dota, "materials", "lorsafen");
            using (var form = game.Open()) {
                var counts = new List<string>();
                // Records each text the progress label takes, one per pack unpacked, as
                // "done/total".
                form.ProgressBarForm.GetAmautLabel.TextChanged += (sender, e) => counts.Add(((Label)sender).Text);
                Game.Choose(form, "hud");
                Game.Choose(form, "terrain");
                Install(form, mods);

                Assert.Equal(new[] { "1/2", "2/2" }, counts);
                var unpacked = Directory.GetFiles(Path.Combine(mods, "pak01_dir"), "*", SearchOption.AllDirectories);
                Assert.Equal(5, unpacked.Length);
                var packed = ReadVpk(Path.Combine(mods, "pak01_dir.vpk"));
                Assert.Equal(unpacked.Length, packed.Count);
                foreach (var file in unpacked) {
                    var name = file.Substring(Path.Combine(mods, "pak01_dir").Length + 1);
                    Assert.Equal(File.ReadAllBytes(file), packed[name]);
                }

                // These are written beside pak01_dir from Resources, where every library except
                // vpk is the blank resource.
                foreach (var library in new[] { "vpk.exe", "filesystem_stdio.dll", "tier0.dll", "tier0_s.dll", "vstdlib.dll", "vstdlib_s.dll" }) {
                    Assert.True(File.Exists(Path.Combine(mods, library)), library);
                }

                // A second install replaces the first.
                Game.Choose(form, "hud");
                Install(form, mods);
                // Choosing hud again unchooses it, so the second install packs terrain alone. The
                // archive then holds only terrain's three files, and nothing remains from the
                // first install.
                Assert.Equal(new[] { "materials/terrain/grass.txt", "materials/terrain/rock.txt", "particles/terrain/ambient.txt" }, ReadVpk(Path.Combine(mods, "pak01_dir.vpk")).Keys.OrderBy(name => name));
            }
        }

        [Fact]
        public void InstalWithNothingChosenOrAPackMissingSaysSo() {
            var game = new Game();
            var mods = Path.Combine(game.Dota, "materials", "lorsafen");
            using (var form = game.Open()) {
                form.InstalButton.PerformClick();
                // The modal box is answered by Game's timer, so the test waits until Asked has
                // grown and the form is idle again.
                Game.Pump(() => game.Asked.Count == 1 && Game.Idle(form));
                Assert.Equal("\n\nNothing Selected.", game.Asked[0]);
                // Nothing is written to the mods folder when nothing is chosen.
                Assert.Empty(Directory.GetFiles(mods));

                // The preview stays in place, so hud can still be chosen, but its zip is missing
                // and the message names it.
                File.Delete(Path.Combine(game.Dota, "materials", "ensage_ui", "lorsafen_zip", "hud.zip"));
                Game.Choose(form, "hud");
                form.InstalButton.PerformClick();
                Game.Pump(() => game.Asked.Count == 2 && Game.Idle(form));
                Assert.Contains("hud.zip", game.Asked[1]);
            }
        }

        [Fact]
        public void RemoveAllModDeletesTheModsOnlyWhenConfirmed() {
            var game = new Game();
            var mods = Directory.CreateDirectory(Path.Combine(game.Dota, "materials", "lorsafen", "pak01_dir")).Parent.FullName;
            using (var form = game.Open()) {
                game.Answer = DialogResult.No;
                form.RemoveButton.PerformClick();
                // PerformClick returns only after the modal box has been answered, because
                // ShowDialog runs the message loop in which Game's timer answers it.
                Assert.Equal(new[] { "\n\nAre you sure?" }, game.Asked);
                Assert.True(Directory.Exists(mods));

                game.Answer = DialogResult.Yes;
                form.RemoveButton.PerformClick();
                // The deletion finishes after the click returns, so the test pumps until the
                // folder is gone.
                Game.Pump(() => !Directory.Exists(mods) && Game.Idle(form));
            }
        }

        private static void Install(LorsaFenForm form, string mods) {
            var vpk = Path.Combine(mods, "pak01_dir.vpk");
            // Deleting the old archive first keeps the later wait from being met by the archive of
            // an earlier install.
            File.Delete(vpk);
            form.InstalButton.PerformClick();
            // The button is disabled while the work runs. Waiting for that first keeps Idle from
            // being true before the install has started.
            Game.Pump(() => !form.InstalButton.Enabled);
            // Twelve bytes is the header (signature, version and tree size), so a longer file has
            // its tree started. The sleep gives vpk.exe time to finish writing.
            Game.Pump(() => Game.Idle(form) && File.Exists(vpk) && new FileInfo(vpk).Length > 12);
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Reads a VPK version 1 archive with its data in the same file, checking each file's CRC-32.
        /// </summary>
        private static Dictionary<string, byte[]> ReadVpk(string file) {
            var files = new Dictionary<string, byte[]>();
            using (var reader = new BinaryReader(File.OpenRead(file))) {
                Assert.Equal(0x55AA1234u, reader.ReadUInt32());
                Assert.Equal(1u, reader.ReadUInt32());
                // File data starts after the 12-byte header and the tree.
                var data = 12 + reader.ReadUInt32();
                for (var extension = ReadString(reader); extension != string.Empty; extension = ReadString(reader)) {
                    for (var folder = ReadString(reader); folder != string.Empty; folder = ReadString(reader)) {
                        for (var name = ReadString(reader); name != string.Empty; name = ReadString(reader)) {
                            var crc = reader.ReadUInt32();
                            Assert.Equal(0, reader.ReadUInt16());
                            // An archive index of 0x7FFF means the bytes are in this same file.
                            // The zero before it is the preload size, and 0xFFFF closes the entry.
                            Assert.Equal(0x7FFF, reader.ReadUInt16());
                            var offset = reader.ReadUInt32();
                            var length = reader.ReadUInt32();
                            Assert.Equal(0xFFFF, reader.ReadUInt16());
                            // The tree position is saved before jumping to the data and restored
                            // afterwards, so tree reading goes on where it left off.
                            var tree = reader.BaseStream.Position;
                            reader.BaseStream.Position = data + offset;
                            var bytes = reader.ReadBytes((int)length);
                            Assert.Equal(crc, (uint)new CRC32().GetCrc32(new MemoryStream(bytes)));
                            reader.BaseStream.Position = tree;
                            // A space stands for an empty folder or extension, because an empty
                            // string would end the list.
                            files.Add((folder == " " ? string.Empty : folder + "/") + name + (extension == " " ? string.Empty : "." + extension), bytes);
                        }
                    }
                }

                // After the last terminator the tree must end exactly where the data begins.
                Assert.Equal(data, reader.BaseStream.Position);
            }

            return files;
        }

        private static string ReadString(BinaryReader reader) {
            var bytes = new List<byte>();
            for (var b = reader.ReadByte(); b != 0; b = reader.ReadByte()) {
                bytes.Add(b);
            }

            return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
