namespace SharpSetup.Base {
    using System;

    /// <summary>
    /// A component that a feature installs.
    /// </summary>
    [Serializable]
    public class Component {
        public string Id { get; set; }
    }
}
