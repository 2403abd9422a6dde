namespace SharpSetup.Prerequisites.Base {
    /// <summary>
    /// Lets the setup steer the prerequisite manager: what is installed, downloaded and initialized,
    /// and the status and visibility of each prerequisite.
    /// </summary>
    public interface IPrerequsiteManagerHooks {
        void PreInstall();
        bool QueryInstall(IPrerequisite prerequisite);
        void PostInstall();
        void PreDownload();
        bool QueryDownload(IPrerequisite prerequisite);
        void PostDownload();
        void PreInitialize();
        bool QueryInitialize(IPrerequisite prerequisite);
        void PostInitialize();
        /// <summary>
        /// Null keeps the prerequisite's own status.
        /// </summary>
        PrerequisiteStatus QueryStatus(IPrerequisite prerequisite);
        object QueryGeneric(IPrerequisite prerequisite, object query);
        /// <summary>
        /// Null keeps the prerequisite's own visibility.
        /// </summary>
        bool? QueryVisible(IPrerequisite prerequisite);
    }
}
