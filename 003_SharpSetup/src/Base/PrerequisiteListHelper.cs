/*
 * Builds an ordered list of prerequisite rows from the host's check items and the visible
 * registered prerequisites, then checks them one at a time on a worker thread. Each row's status
 * is updated as it is checked, and the rows' results are folded into one combined status. Start
 * resets the rows, sets Status to InProgress and launches the worker. The worker first calls
 * waitForLoopStart, and initRows calls notifyLoopStart once the rows are filled, so those two host
 * callbacks decide when the loop first reads the rows. The worker uses doEvents, raiseCheckEvent
 * and raiseFinishedEvent to let the host pump the UI, evaluate its own items and receive the
 * combined result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using SharpSetup.Properties;
using SharpSetup.Prerequisites.Base;

using SharpSetup.Utilities;

namespace SharpSetup.Base
{
    class PrerequisiteListHelper : INotifyPropertyChanged
    {
        /// <summary>
        /// This parameterless delegate hides System.Action inside the class, while the generic
        /// Action&lt;T&gt; fields below still resolve to System.Action&lt;T&gt; because their arity
        /// differs.
        /// </summary>
        public delegate void Action();

        public Action doEvents;
        public Action waitForLoopStart;
        public Action notifyLoopStart;

        /// <summary>
        /// initRows casts each element to PrerequisiteCheckItem, so any other element type fails
        /// there with an InvalidCastException.
        /// </summary>
        public System.Collections.IEnumerable items;

        public BindingList<PrerequisiteRow> rows = new BindingList<PrerequisiteRow>();

        public Action<PrerequisiteCheckStatus> raiseFinishedEvent;
        public Action<PrerequisiteCheckEventArgsBase> raiseCheckEvent;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Example: WillBeInstalled maps to Warning, and any type not listed maps to Unknown.
        /// </summary>
        public static PrerequisiteCheckStatus toStatus(PrerequisiteStatusType type)
        {
            switch (type)
            {
                case PrerequisiteStatusType.AlreadyInstalled:
                case PrerequisiteStatusType.InstallationNotNeeded:
                    return PrerequisiteCheckStatus.Ok;
                case PrerequisiteStatusType.CannotBeInstalled:
                    return PrerequisiteCheckStatus.Error;
                case PrerequisiteStatusType.WillBeInstalled:
                case PrerequisiteStatusType.MissingNotCritical:
                    return PrerequisiteCheckStatus.Warning;
                default:
                    return PrerequisiteCheckStatus.Unknown;
            }
        }

        /// <summary>
        /// Error always wins, and Warning replaces anything except Error; Ok, Unknown and
        /// InProgress leave the current value as it is. Example: starting from Ok, the inputs
        /// Warning, Error, Warning give Warning, then Error, then Error.
        /// </summary>
        public static PrerequisiteCheckStatus updateStatus(PrerequisiteCheckStatus currentStatus, PrerequisiteCheckStatus itemStatus)
        {
            if (itemStatus == PrerequisiteCheckStatus.Error)
            {
                currentStatus = PrerequisiteCheckStatus.Error;
            }
            else if (itemStatus == PrerequisiteCheckStatus.Warning && currentStatus != PrerequisiteCheckStatus.Error)
            {
                currentStatus = PrerequisiteCheckStatus.Warning;
            }
            return currentStatus;
        }

        private PrerequisiteCheckStatus status;
        public PrerequisiteCheckStatus Status
        {
            get { return status; }
            // Only Start assigns this property, so it stays InProgress after the run; the combined
            // result goes out through raiseFinishedEvent instead.
            private set
            {
                status = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Status"));
                }
            }
        }

        private Thread th;
        public void Start()
        {
            // Stops any earlier worker first, so an old loop does not keep writing into rows after
            // they are reset.
            AbortThread();
            foreach (PrerequisiteRow row in rows)
            {
                row.SetStatus(PrerequisiteCheckStatus.Unknown, String.Empty);
            }
            Status = PrerequisiteCheckStatus.InProgress;
            th = new Thread(loop);
            // The worker gets the caller's cultures, so text formatted from resources on that
            // thread matches the UI language.
            th.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            th.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            th.Start();
        }

        public void AbortThread()
        {
            try
            {
                if (th != null)
                {
                    th.Abort();
                }
            }
            catch (System.Threading.ThreadStateException) { }
        }

        public void initRows()
        {
            var infos = new List<PrerequisiteRow>();
            int index = 1;
            foreach (PrerequisiteCheckItem item in items)
            {
                infos.Add(new PrerequisiteRow
                {
                    Title = item.Title,
                    Id = item.Id,
                    SortOrder = (item.SortOrder != 0) ? item.SortOrder : (1000000 + (index++)),
                    Source = item
                });
            }
            foreach (IPrerequisite prereq in LinqHelper20.Where(PrerequisiteManager.Instance.Prerequisites, prereq => prereq.Visible))
            {
                infos.Add(new PrerequisiteRow
                {
                    Title = prereq.Name,
                    Id = prereq.Id,
                    SortOrder = (prereq.SortOrder != 0) ? prereq.SortOrder : (2000000 + (index++)),
                    Source = prereq
                });
            }

            // List.Sort is unstable, so rows with equal explicit SortOrder values may come out in
            // any order.
            infos.Sort((x, y) => x.SortOrder.CompareTo(y.SortOrder));

            // The BindingList is cleared and refilled rather than replaced, so anything bound to
            // rows keeps the same list.
            rows.Clear();
            foreach (var info in infos)
            {
                rows.Add(info);
            }
            
            this.notifyLoopStart();
        }

        void loop()
        {
            this.waitForLoopStart();

            PrerequisiteCheckStatus status = PrerequisiteCheckStatus.Ok;
            int index = 0;
            // index follows the position of row, so ResetItem can raise a change notice for that
            // entry.
            foreach (PrerequisiteRow row in rows)
            {
                rows[index].SetStatus(PrerequisiteCheckStatus.InProgress);
                rows.ResetItem(index);
                this.doEvents();
                // The short pause keeps the InProgress state visible before the row's result
                // replaces it.
                Thread.Sleep(100);

                if (row.Source is PrerequisiteCheckItem)
                {
                    var item = (PrerequisiteCheckItem)row.Source;
                    var args = new PrerequisiteCheckEventArgsBase();
                    // If the host's handler leaves Status as Unknown, updateStatus keeps the
                    // combined result unchanged.
                    args.Status = PrerequisiteCheckStatus.Unknown;
                    args.Id = item.Id;
                    this.raiseCheckEvent(args);
                    status = updateStatus(status, args.Status);
                    rows[index].SetStatus(args.Status, args.Message);
                }

                if (row.Source is IPrerequisite)
                {
                    var prereq = (IPrerequisite)row.Source;
                    var ps = prereq.Status;
                    status = updateStatus(status, toStatus(ps.Type));

                    rows[index].SetStatus(toStatus(ps.Type), ps.Description);
                }

                rows.ResetItem(index);
                this.doEvents(); index++;
            }

            // The result is Ok when every row ended as Ok or Unknown.
            this.raiseFinishedEvent(status);
        }

        public static void handleItemClick(IWin32Window window, PrerequisiteRow row)
        {
            String msg = row.Message;
            if (row.Status == PrerequisiteCheckStatus.InProgress)
            {
                msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.PL_CheckInProgress, row.Title);
            }

            // Unknown, or any other status not listed below, gets no icon.
            MessageBoxIcon icon = MessageBoxIcon.None;
            if (row.Status == PrerequisiteCheckStatus.Error)
            {
                icon = MessageBoxIcon.Hand;
            }
            else if (row.Status == PrerequisiteCheckStatus.InProgress)
            {
                icon = MessageBoxIcon.Question;
            }
            else if (row.Status == PrerequisiteCheckStatus.Warning)
            {
                icon = MessageBoxIcon.Warning;
            }
            else if (row.Status == PrerequisiteCheckStatus.Ok)
            {
                icon = MessageBoxIcon.Asterisk;
            }

            // Nothing is shown when the row has no message; a running check shows the in-progress text.
            if (!String.IsNullOrEmpty(msg))
            {
                MessageBoxHelper.Show(window, msg, row.StatusLink, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
