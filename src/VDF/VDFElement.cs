/*
 * Passes the line queue straight to NestedElement and declares a Children dictionary of VDFElement
 * values.
 */
namespace VDF {
    using System.Collections.Generic;

    internal class VDFElement : NestedElement {
        public VDFElement(Queue<string> lines)
            : base(lines) {
        }

        public Dictionary<string, VDFElement> Children { get; protected set; }
    }
}
