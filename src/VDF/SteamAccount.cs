/*
 * Holds an element's name and its SteamID child value. SteamID stays null when the child is
 * missing.
 */
namespace VDF {
    internal class SteamAccount {
        public SteamAccount(NestedElement element) {
            this.Name = element.Name;
            if (element.Children.ContainsKey("SteamID")) {
                this.SteamID = element.Children["SteamID"].Value;
            }
        }

        public string Name { get; protected set; }

        public string SteamID { get; protected set; }
    }
}
