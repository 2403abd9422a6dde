namespace SharpSetup.Base {
    using System;

    /// <summary>
    /// Arguments of the prerequisite list's Check event. Status and Message are written through to
    /// the arguments the helper reads after the event.
    /// </summary>
    public class PrerequisiteCheckEventArgs : EventArgs {
        readonly PrerequisiteCheckEventArgsBase args;

        public PrerequisiteCheckEventArgs(PrerequisiteCheckEventArgsBase args) {
            this.args = args;
        }

        /// <summary>
        /// Id of the check item to check.
        /// </summary>
        public string Id {
            get { return args.Id; }
        }

        public PrerequisiteCheckStatus Status {
            get { return args.Status; }
            set { args.Status = value; }
        }

        public string Message {
            get { return args.Message; }
            set { args.Message = value; }
        }
    }
}
