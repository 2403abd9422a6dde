namespace SharpSetup.Base {
    /// <summary>
    /// Name of recognized lifecycle action types
    /// </summary>
    public sealed class LifecycleActionType {
        LifecycleActionType() { }

        /// <summary>
        /// Initialization lifecycle action
        /// </summary>
        public const string Initialization = "Initialization";

        /// <summary>
        /// Connection opened lifecycle action
        /// </summary>
        public const string ConnectionOpened = "ConnectionOpened";

        /// <summary>
        /// Just before user mode is selected and displayed to the user.
        /// </summary>
        public const string ModeSelected = "ModeSelected";
    }
}
