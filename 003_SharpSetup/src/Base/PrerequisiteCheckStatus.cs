namespace SharpSetup.Base {
    /// <summary>
    /// Result of one prerequisite check, or of the whole list.
    /// </summary>
    public enum PrerequisiteCheckStatus {
        Unknown,
        InProgress,
        Ok,
        Warning,
        Error,
        NotChecked
    }
}
