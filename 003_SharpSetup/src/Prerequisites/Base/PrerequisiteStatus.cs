namespace SharpSetup.Prerequisites.Base {
    using System;

    /// <summary>
    /// What a prerequisite check found, with a text for the user.
    /// </summary>
    [Serializable]
    public class PrerequisiteStatus {
        public PrerequisiteStatusType Type { get; set; }
        public string Description { get; set; }
    }
}
