namespace SharpSetup.Prerequisites.Base {
    /// <summary>
    /// Kinds of prerequisite status.
    /// </summary>
    public enum PrerequisiteStatusType {
        AlreadyInstalled,
        InstallationNotNeeded,
        WillBeInstalled,
        MissingNotCritical,
        CannotBeInstalled
    }
}
