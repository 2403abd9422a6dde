namespace SharpSetup.Base {
    /// <summary>
    /// Registry view a read goes to.
    /// </summary>
    public enum WindowsRegistryReadType {
        /// <summary>The view of the current process.</summary>
        ReadNative,
        /// <summary>The 32-bit view.</summary>
        Read32,
        /// <summary>The 64-bit view.</summary>
        Read64,
        /// <summary>The view of the current process, then the other one.</summary>
        PreferNative
    }
}
