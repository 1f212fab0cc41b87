namespace VDF {
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// One element of a nested key-value file, taken off the front of a queue of lines: a line
    /// "key" "value", or a line "key" followed by a brace-enclosed block of child elements. Any
    /// other line is taken alone and leaves Ready false.
    /// </summary>
    internal class NestedElement {
        private static readonly Regex Line = new Regex(@"^\s*""((?:[^""\\]|\\.)*)""(?:\s+""((?:[^""\\]|\\.)*)"")?\s*$");

        public NestedElement(Queue<string> lines) {
            var line = Line.Match(lines.Dequeue());
            if (!line.Success) {
                return;
            }

            this.Name = line.Groups[1].Value;
            if (line.Groups[2].Success) {
                // The value stays as written, escapes and all.
                this.Value = line.Groups[2].Value;
                this.Ready = true;
                return;
            }

            if (lines.Count == 0 || lines.Peek().Trim() != "{") {
                return;
            }

            lines.Dequeue();
            while (lines.Count > 0 && lines.Peek().Trim() != "}") {
                var child = new NestedElement(lines);
                if (child.Ready) {
                    this.Children.Add(child.Name, child);
                }
            }

            if (lines.Count > 0) {
                lines.Dequeue();
            }

            this.Ready = true;
        }

        public string Name { get; protected set; }

        public string Value { get; protected set; }

        public bool Ready { get; protected set; }

        public Dictionary<string, NestedElement> Children { get; protected set; } = new Dictionary<string, NestedElement>();
    }
}
