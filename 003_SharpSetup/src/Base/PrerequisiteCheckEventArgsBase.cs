namespace SharpSetup.Base {
    using System;

    /// <summary>
    /// The check the helper asks for, and the answer it reads back after the event.
    /// </summary>
    public class PrerequisiteCheckEventArgsBase : EventArgs {
        public string Id { get; set; }
        public PrerequisiteCheckStatus Status { get; set; }
        public string Message { get; set; }
    }
}
