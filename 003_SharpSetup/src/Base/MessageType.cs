namespace SharpSetup.Base {
    /// <summary>
    /// Buttons offered by a message.
    /// </summary>
    public enum MessageType {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        RetryCancel,
        AbortRetryIgnore
    }
}
