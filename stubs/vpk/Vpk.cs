// A stand-in for Valve's vpk tool. Run as `vpk.exe pak01_dir`, it writes pak01_dir.vpk beside the
// folder: a VPK version 1 archive of every file under it, the files' bytes after the tree. CRC-32
// is computed here, since vpk.exe is written alone into the game folder and no library lies beside it.
namespace Vpk {
    using System.IO;
    using System.Linq;
    using System.Text;

    internal static class Program {
        private static int Main(string[] args) {
            var root = Path.GetFullPath(args[0]);
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                .Select(file => file.Substring(root.Length + 1).Replace('\\', '/'))
                .ToList();
            var tree = new MemoryStream();
            var data = new MemoryStream();
            var writer = new BinaryWriter(tree);
            foreach (var extension in files.GroupBy(file => Path.GetExtension(file).TrimStart('.'))) {
                WriteString(writer, extension.Key);
                foreach (var folder in extension.GroupBy(file => Path.GetDirectoryName(file).Replace('\\', '/'))) {
                    WriteString(writer, folder.Key);
                    foreach (var file in folder) {
                        var bytes = File.ReadAllBytes(Path.Combine(root, file));
                        WriteString(writer, Path.GetFileNameWithoutExtension(file));
                        writer.Write(Crc32(bytes));
                        writer.Write((ushort)0);
                        writer.Write((ushort)0x7FFF);
                        writer.Write((uint)data.Length);
                        writer.Write((uint)bytes.Length);
                        writer.Write((ushort)0xFFFF);
                        data.Write(bytes, 0, bytes.Length);
                    }

                    writer.Write((byte)0);
                }

                writer.Write((byte)0);
            }

            writer.Write((byte)0);
            using (var output = new BinaryWriter(File.Create(root + ".vpk"))) {
                output.Write(0x55AA1234u);
                output.Write(1u);
                output.Write((uint)tree.Length);
                tree.WriteTo(output.BaseStream);
                data.WriteTo(output.BaseStream);
            }

            return 0;
        }

        /// <summary>
        /// Writes a NUL-ended string; an empty folder or extension is written as a space.
        /// </summary>
        private static void WriteString(BinaryWriter writer, string value) {
            writer.Write(Encoding.UTF8.GetBytes((value.Length == 0 ? " " : value) + "\0"));
        }

        private static uint Crc32(byte[] bytes) {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes) {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++) {
                    crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
                }
            }

            return ~crc;
        }
    }
}
