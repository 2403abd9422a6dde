namespace SharpSetup.Base {
    /// <summary>
    /// The answer given to a message.
    /// </summary>
    public enum MessageResult {
        Ok,
        Cancel,
        Yes,
        No,
        Retry,
        Abort,
        Ignore
    }
}
