namespace SharpSetup.Prerequisites.Base {

    /// <summary>
    /// Standard property names used by pre-requisites
    /// </summary>
    public sealed class StandardProperties {
        StandardProperties() { }

        /// <summary>
        /// Name of the property indicating that a reboot is required
        /// </summary>
        public static string RebootRequired {
            // A fixed identifier used as a property name. Producers and readers must use the same
            // value.
            get { return "{45EEC7EC-BD74-47c4-BDA4-0328E1F3FB7C}"; }
        }
    }
}
