/*
 * Deletes an Updater.exe file from the current working directory when one exists.
 */
namespace LorsaFen {
    using System.IO;

    internal class ClearApplication {
        public ClearApplication() {
            string localPath = @".\Updater.exe";

            if (File.Exists(localPath)) {
                File.Delete(localPath);
            }
        }
    }
}
