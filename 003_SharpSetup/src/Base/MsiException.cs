namespace SharpSetup.Base {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Raised when the installer session or the feature tree is used in a way it does not allow.
    /// </summary>
    [Serializable]
    public class MsiException : Exception {
        public MsiException(string message) : base(message) { }

        protected MsiException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
