namespace LorsaFen.Properties {
    using System.IO;

    /// <summary>
    /// The files that the program writes out, embedded by LorsaFen.csproj under these names. The
    /// blank one stands for the libraries that nothing here loads.
    /// </summary>
    internal static class Resources {
        internal static byte[] Bunifu_UI_v1_5_3 => Read(nameof(Bunifu_UI_v1_5_3));

        internal static byte[] DotNetZip => Read(nameof(DotNetZip));

        internal static byte[] MetroFramework => Read(nameof(MetroFramework));

        internal static byte[] MetroFramework_Design => Read("blank");

        internal static byte[] Updater => Read(nameof(Updater));

        internal static byte[] vpk => Read(nameof(vpk));

        internal static byte[] filesystem_stdio => Read("blank");

        internal static byte[] tier0 => Read("blank");

        internal static byte[] tier0_s => Read("blank");

        internal static byte[] vstdlib => Read("blank");

        internal static byte[] vstdlib_s => Read("blank");

        private static byte[] Read(string name) {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (var bytes = new MemoryStream()) {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
