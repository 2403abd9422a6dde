namespace SharpSetup.Base {
    /// <summary>
    /// Installation state of a feature.
    /// </summary>
    public enum FeatureState {
        NotInstalled,
        Local,
        Source
    }
}
