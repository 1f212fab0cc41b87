/*
 * Parses through NestedElementFile. DeEscapeString turns every doubled backslash into a single
 * one.
 */
namespace VDF {

    internal class VDFFile : NestedElementFile {
        public VDFFile(string fileName)
            : base(fileName) {
        }

        protected static string DeEscapeString(string value) {
            return value.Replace("\\\\", "\\");
        }
    }
}
