/*
 * Checks that NestedElementFile reads a temporary file of quoted key/value pairs and braced blocks
 * into a tree of keyed elements, and that a surplus closing brace at the end is ignored.
 */
namespace LorsaFen.Tests {
    using System.IO;
    using System.Linq;

    using VDF;

    using Xunit;

    public class VdfTests {
        [Fact]
        public void ReadsValuesAndNestedBlocksAndSkipsStrayLines() {
            var file = Path.GetTempFileName();
            // The last closing brace has no matching block, so it is the stray line.
            File.WriteAllText(file, "\n\"LibraryFolders\"\n{\n\t\"TimeNextStatsReport\"\t\t\"1700000000\"\n\t\"1\"\t\t\"D:\\\\Games\"\n\t\"apps\"\n\t{\n\t\t\"570\"\t\t\"1\"\n\t}\n}\n}\n");

            var library = new NestedElementFile(file);

            Assert.Equal(new[] { "LibraryFolders" }, library.Elements.Keys.ToArray());
            var folders = library.Elements["LibraryFolders"].Children;
            Assert.Equal("1700000000", folders["TimeNextStatsReport"].Value);
            // The file holds two backslashes here, and the value keeps both.
            Assert.Equal(@"D:\\Games", folders["1"].Value);
            Assert.Equal("1", folders["apps"].Children["570"].Value);
        }
    }
}
