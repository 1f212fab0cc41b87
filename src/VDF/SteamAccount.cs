namespace VDF {
    internal class SteamAccount {
        public SteamAccount(NestedElement uele) {
            this.Name = uele.Name;
            // SteamID stays null when the element has no such child.
            if (uele.Children.ContainsKey("SteamID")) {
                this.SteamID = uele.Children["SteamID"].Value;
            }
        }

        public string Name { get; protected set; }

        public string SteamID { get; protected set; }
    }
}
