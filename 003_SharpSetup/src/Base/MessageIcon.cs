namespace SharpSetup.Base {
    /// <summary>
    /// Icon shown beside a message.
    /// </summary>
    public enum MessageIcon {
        None,
        Information,
        Question,
        Warning,
        Error
    }
}
