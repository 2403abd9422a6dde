/*
 * Holds one prerequisite check's display state: a title, id, status and message, plus text and a
 * 16x16 image derived from the status. Status and Message can only change through SetStatus, which
 * then raises PropertyChanged so bound views refresh. The derived values are recomputed from
 * Status on every read and never stored.
 */
using System;
using System.ComponentModel;
using SharpSetup.Properties;
using System.Drawing;


namespace SharpSetup.Base
{
    class PrerequisiteRow : INotifyPropertyChanged
    {
        #region Constructor
        /// <summary>
        /// A new row starts as Unknown so StatusLink and StatusImage already resolve before any
        /// check runs.
        /// </summary>
        public PrerequisiteRow()
        {
            Status = PrerequisiteCheckStatus.Unknown;
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Maps each of the five statuses to its resource text; any other value throws
        /// ArgumentException, so a new status needs a case here and in statusToImage.
        /// </summary>
        static string statusToString(PrerequisiteCheckStatus sts)
        {
            switch (sts)
            {
                case PrerequisiteCheckStatus.Unknown:
                    return Resources.PL_Unknown;

                case PrerequisiteCheckStatus.InProgress:
                    return Resources.PL_InProgress;

                case PrerequisiteCheckStatus.Ok:
                    return Resources.PL_Ok;

                case PrerequisiteCheckStatus.Warning:
                    return Resources.PL_Warning;

                case PrerequisiteCheckStatus.Error:
                    return Resources.PL_Error;

                default:
                    throw new ArgumentException(PrivateResources.UnknownTestStatus);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Same as the two-argument overload with an empty message.
        /// </summary>
        public void SetStatus(PrerequisiteCheckStatus status)
        {
            SetStatus(status, string.Empty);
        }


        /// <summary>
        /// Both values are assigned before any event fires, so handlers read the new state; nothing
        /// is raised when there are no subscribers.
        /// </summary>
        public void SetStatus(PrerequisiteCheckStatus status, string message)
        {
            Status = status;
            Message = message;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Status"));
                PropertyChanged(this, new PropertyChangedEventArgs("Message"));
                PropertyChanged(this, new PropertyChangedEventArgs("StatusLink"));
            }
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// The private setter keeps outside code from changing Status without the notifications
        /// SetStatus sends.
        /// </summary>
        public PrerequisiteCheckStatus Status { get; private set; }

        public Image StatusImage { get { return statusToImage(Status); } }

        public string Title { get; set; }

        /// <summary>
        /// Derived text with no backing field; it changes whenever Status does.
        /// </summary>
        public string StatusLink { get { return statusToString(Status); } }

        public string Id { get; set; }

        public string Message { get; private set; }

        /// <summary>
        /// Hidden from components that honour BrowsableAttribute, such as a PropertyGrid.
        /// </summary>
        [Browsable(false)]
        public int SortOrder { get; set; }

        [Browsable(false)]
        public Object Source { get; set; }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region PrivateMethods
        /// <summary>
        /// Uses the same five cases and the same ArgumentException as statusToString.
        /// </summary>
        private static Image statusToImage(PrerequisiteCheckStatus sts)
        {
            // Asking for 16x16 makes each Icon pick that size from the resource. A new bitmap is
            // built on every read of StatusImage; the sized icon is released once it is copied.
            Size s = new Size(16, 16);
            switch (sts)
            {
                case PrerequisiteCheckStatus.Unknown:
                    using (Icon icon = new Icon(Resources.Blank, s)) return icon.ToBitmap();

                case PrerequisiteCheckStatus.InProgress:
                    using (Icon icon = new Icon(Resources.InProgress, s)) return icon.ToBitmap();

                case PrerequisiteCheckStatus.Ok:
                    using (Icon icon = new Icon(Resources.Ok, s)) return icon.ToBitmap();

                case PrerequisiteCheckStatus.Warning:
                    using (Icon icon = new Icon(Resources.Warning, s)) return icon.ToBitmap();

                case PrerequisiteCheckStatus.Error:
                    using (Icon icon = new Icon(Resources.Error, s)) return icon.ToBitmap();

                default:
                    throw new ArgumentException(PrivateResources.UnknownTestStatus);
            }
        }
        #endregion

    }
}
