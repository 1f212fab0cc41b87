/*
 * Writes four embedded assemblies from the resources into the working directory.
 */
namespace LorsaFen {
    using System.IO;

    internal class Library {

        public Library() {
            // A relative path resolves against the current directory, which may differ from the
            // executable's folder, and WriteAllBytes overwrites any existing file.
            File.WriteAllBytes(".\\Bunifu_UI_v1.5.3.dll", Properties.Resources.Bunifu_UI_v1_5_3);
            File.WriteAllBytes(".\\DotNetZip.dll", Properties.Resources.DotNetZip);
            File.WriteAllBytes(".\\MetroFramework.dll", Properties.Resources.MetroFramework);
            File.WriteAllBytes(".\\MetroFramework.Design.dll", Properties.Resources.MetroFramework_Design);
        }
    }
}
