namespace SharpSetup.Prerequisites.Base {
    using SharpSetup.Base;

    /// <summary>
    /// Default hooks used by the prerequisite manager: every prerequisite is installed, downloaded
    /// and initialized, and status and visibility fall back to each prerequisite's own values.
    /// </summary>
    public class DefaultPrerequsiteManagerHooks : IPrerequsiteManagerHooks {
        
        public virtual void PreInstall() {
            // Saves the current MSI connection under a fixed key before installing, so PostInstall
            // can reopen it. The two keys must stay identical.
            MsiConnection.Instance.SaveAs("{4B275B8D-44F9-4233-9A88-1DB0C4FE66C0}");
        }
        
        public virtual bool QueryInstall(IPrerequisite prerequisite) {
            // install all prerequisites
            return true;
        }

        public virtual void PostInstall() {
            MsiConnection.Instance.OpenSaved("{4B275B8D-44F9-4233-9A88-1DB0C4FE66C0}");
        }

        public virtual void PreDownload() {
        }

        public virtual bool QueryDownload(IPrerequisite prerequisite) {
            // fetch all prerequisites
            return true;
        }

        public virtual void PostDownload() {
        }

        public virtual void PreInitialize() {
        }

        public virtual bool QueryInitialize(IPrerequisite prerequisite) {
            // initialize all prerequisites
            return true;
        }

        public virtual void PostInitialize() {
        }

        /// <summary>
        /// Returning null tells PrerequisiteBase.Status to use the prerequisite's own GetStatus.
        /// </summary>
        public virtual PrerequisiteStatus QueryStatus(IPrerequisite prerequisite) {
            // return default status
            return null;
        }

        public virtual object QueryGeneric(IPrerequisite prerequisite, object query) {
            // respond to no queries
            return null;
        }

        /// <summary>
        /// Check if the prerequisite should be visible or not
        /// </summary>
        /// <param name="prerequisite"></param>
        /// <returns>Default process visibility value</returns>
        public bool? QueryVisible(IPrerequisite prerequisite)
        {
            // Use default value in all cases
            return null;
        }
    }
}
