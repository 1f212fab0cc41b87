/*
 * Reads a text file into a queue of lines, then builds top-level NestedElements from that queue
 * until it is empty.
 */
namespace VDF {
    using System.Collections.Generic;
    using System.IO;

    internal class NestedElementFile {
        public Dictionary<string, NestedElement> Elements = new Dictionary<string, NestedElement>();

        public NestedElementFile(string fileName) {
            var queue = new Queue<string>();
            using (TextReader reader = new StreamReader(fileName)) {
                var line = reader.ReadLine();
                while (line != null) {
                    queue.Enqueue(line);
                    line = reader.ReadLine();
                }
            }

            // The loop can only end if each NestedElement constructor takes lines off the shared
            // queue.
            while (queue.Count > 0) {
                var nestedElement = new NestedElement(queue);
                if (nestedElement.Ready) {
                    // Dictionary.Add throws on a duplicate top-level name. Elements that are not
                    // Ready are dropped.
                    this.Elements.Add(nestedElement.Name, nestedElement);
                }
            }
        }
    }
}
