/*
 * Tests of the update check against Game.Feed, the local feed, whose version file the form reads
 * shortly after it starts and again on UpdateButtonClick. Game's timer answers each box, and the
 * test asserts on the texts kept in Asked.
 */
namespace LorsaFen.Tests {
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using Xunit;

    public class UpdateTests {
        [Fact]
        public void OnlyANewerVersionIsOffered() {
            var game = new Game();
            using (var form = game.Open()) {
                Assert.Empty(game.Asked);

                Game.Feed.Version = "1.0.0.1";
                game.Answer = DialogResult.No;
                Game.Click(form, "UpdateButtonClick");
                Game.Pump(() => game.Asked.Count == 1 && Game.Idle(form));
                Assert.Equal("\n\nNew Version!!! LorsaFen 1.0.0.1", game.Asked[0]);
                // With No as the answer, nothing is downloaded.
                Assert.False(File.Exists("LorsaFenNew.exe"));
            }
        }

        [Fact]
        public void YesPutsTheDownloadInPlaceOfTheProgram() {
            var game = new Game();
            // A one-byte LorsaFen.exe makes the replacement visible.
            File.WriteAllBytes("LorsaFen.exe", new byte[] { 1 });
            // The download is a program that ends at once when the updater starts it.
            Game.Feed.Exe = Properties.Resources.vpk;
            Game.Feed.Version = "1.0.0.1";
            game.Answer = DialogResult.Yes;
            using (var form = game.Open()) {
                Game.Pump(() => !File.Exists("LorsaFenNew.exe") && File.ReadAllBytes("LorsaFen.exe").SequenceEqual(Game.Feed.Exe));
                Assert.Equal("100%", form.ProgressBarForm.GetAmautLabel.Text);
            }

            // Updater.exe is written to the working folder during the update, and the next form to
            // start deletes it.
            Assert.True(File.Exists("Updater.exe"));
            new LorsaFenForm().Dispose();
            Assert.False(File.Exists("Updater.exe"));
        }

        [Fact]
        public void AFailedCheckOrDownloadSaysSoAndKeepsTheProgram() {
            var game = new Game();
            File.WriteAllBytes("LorsaFen.exe", new byte[] { 1 });
            // "new" is not a version, so the check fails and one box reports it.
            Game.Feed.Version = "new";
            using (var form = game.Open()) {
                Assert.Single(game.Asked);

                Game.Feed.Version = "1.0.0.1";
                game.Answer = DialogResult.Yes;
                Game.Click(form, "UpdateButtonClick");
                // The third box appears because Exe is null and the feed answers the download with
                // 404. The boxes before it are the failed check and the offer.
                Game.Pump(() => game.Asked.Count == 3 && Game.Idle(form));
                Assert.Contains("404", game.Asked[2]);
                Assert.Equal(new byte[] { 1 }, File.ReadAllBytes("LorsaFen.exe"));
            }
        }
    }
}
