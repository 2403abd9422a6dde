namespace SharpSetup.Prerequisites.Base {
    using System.Collections.ObjectModel;

    /// <summary>
    /// Holds the prerequisites of the setup; the setup fills Prerequisites.
    /// </summary>
    public sealed class PrerequisiteManager {
        static readonly PrerequisiteManager instance = new PrerequisiteManager();

        PrerequisiteManager() {
            Prerequisites = new Collection<IPrerequisite>();
        }

        public static PrerequisiteManager Instance {
            get { return instance; }
        }

        public Collection<IPrerequisite> Prerequisites { get; private set; }
    }
}
