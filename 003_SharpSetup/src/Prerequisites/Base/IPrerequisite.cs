namespace SharpSetup.Prerequisites.Base {
    /// <summary>
    /// A prerequisite as the manager, its hooks and the prerequisite list see it.
    /// </summary>
    public interface IPrerequisite {
        string Id { get; }
        string Name { get; }
        int SortOrder { get; }
        bool Visible { get; }
        PrerequisiteStatus Status { get; }

        void Prepare();
        void Download();
        void Install();
        PrerequisiteStatus GetStatus();
    }
}
