namespace SharpSetup.Icons {
    /// <summary>
    /// Represents single type of built-in icons
    /// </summary>
    internal class IconType {
    }
}
