/*
 * Shows a grid of prerequisite checks and hands the work of running them to a
 * PrerequisiteListHelper, which the constructor wires up with callbacks for raising events,
 * pumping messages and reading the check items. When the helper calls back, the Check event is
 * raised on the UI thread. When the helper reports a final status, that status is stored in Status
 * and then Finish is raised. On Load the helper builds its rows, the grid binds to them, a link
 * column for the result is added, and columns that only carry data are hidden. Clicking a link in
 * a row passes that row back to the helper, and disposing the control or calling Clear aborts the
 * helper's thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SharpSetup.Base;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using SharpSetup.Icons;
using System.Collections.ObjectModel;
using SharpSetup.Properties;

namespace SharpSetup.UI.Controls
{
    /// <summary>
    /// Displays list of prerequisites that need to be checked prior to application installation.
    /// </summary>

    [Description("Displays list of prerequisites that need to be checked prior to application installation.")]
    [DesignerSerializer("SharpSetup.WinForms.Design.PrerequisiteListSerializer, SharpSetup.WinForms.Design, Version=2.2.0.0, Culture=neutral, PublicKeyToken=null",
    "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(IconType), "checklist.bmp")]
    public partial class PrerequisiteList : UserControl
    {
        /// <summary>
        /// Holds the rows and runs the checks; every link between it and this control is set in the
        /// constructor.
        /// </summary>
        PrerequisiteListHelper helper = new PrerequisiteListHelper();
        /// <summary>
        /// Backing store for CheckItems. The helper is given this same collection, so it sees the
        /// items added by the designer or by code.
        /// </summary>
        Collection<PrerequisiteCheckItem> tests = new Collection<PrerequisiteCheckItem>();

        public PrerequisiteList()
        {
            InitializeComponent();
            Disposed += new EventHandler(PrerequisiteList_Disposed);
            // The helper reaches the control only through these delegates. doEvents lets it
            // process pending window messages through Application.DoEvents, and the two loop-start
            // hooks do nothing here.
            helper.raiseFinishedEvent = raiseFinishedEvent;
            helper.raiseCheckEvent = raiseCheckEvent;
            helper.items = CheckItems;
            helper.doEvents = () => { Application.DoEvents(); };
            helper.waitForLoopStart = () => { };
            helper.notifyLoopStart = () => { };
        }

        /// <summary>
        /// Aborts the helper's thread when the control is disposed.
        /// </summary>
        void PrerequisiteList_Disposed(object sender, EventArgs e)
        {
            helper.AbortThread();
        }

        /// <summary>
        /// Content serialization makes the designer write out the items inside the collection,
        /// since the property itself has no setter.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Collection<PrerequisiteCheckItem> CheckItems { get { return tests; } }

        /// <summary>
        /// Private key objects for the control's Events list, so the handlers of each event are
        /// kept apart from all others in that list.
        /// </summary>
        object check = new object();

        /// <summary>
        /// Fired to check prerequisite.
        /// </summary>
        [Category("Prerequisites")]
        [Description("Fired to check prerequisite")]
        [Browsable(true)]
        public event EventHandler<PrerequisiteCheckEventArgs> Check
        {
            add { Events.AddHandler( check, value ); }
            remove { Events.RemoveHandler( check, value ); }
        }

        object finish = new object();
        /// <summary>
        /// Fired when check is complete.
        /// </summary>
        [Category("Prerequisites")]
        [Description("Fired when checking is complete")]
        [Browsable( true )]        
        public event EventHandler<EventArgs> Finish
        {
            add { Events.AddHandler( finish, value ); }
            remove { Events.RemoveHandler( finish, value ); }
        }

        public PrerequisiteCheckStatus Status { get; private set; }

        /// <summary>
        /// The helper may call this from another thread. In that case, Invoke re-enters this method
        /// on the UI thread and blocks until the handlers return.
        /// </summary>
        void raiseCheckEvent( PrerequisiteCheckEventArgsBase _tea )
        {
            if ( InvokeRequired )
            {
                Invoke( new Action<PrerequisiteCheckEventArgsBase>( raiseCheckEvent ), _tea );
                return;
            }

            // Handlers receive a wrapper built from the helper's argument object, not that object
            // itself.
            PrerequisiteCheckEventArgs e = new PrerequisiteCheckEventArgs( _tea );

            EventHandler<PrerequisiteCheckEventArgs> eh = (EventHandler<PrerequisiteCheckEventArgs>)Events[check];
            if ( eh != null ) eh( this, e );
        }

        /// <summary>
        /// Status is set on the calling thread before Invoke, so it already holds the new value
        /// when Finish handlers read it. With no handlers attached, only Status changes.
        /// </summary>
        void raiseFinishedEvent( PrerequisiteCheckStatus status )
        {
            Status = status;

            EventHandler<EventArgs> eh = (EventHandler<EventArgs>)Events[finish];
            if ( eh != null ) Invoke( eh, this, EventArgs.Empty );
        }

        //// Utility APIs
        public void Start()
        {
            helper.Start();
        }

        /// <summary>
        /// The thread is aborted before the rows are rebuilt, so a running pass does not go on
        /// while the rows are reset.
        /// </summary>
        public void Clear()
        {
            helper.AbortThread();
            helper.initRows();
        }

        /// <summary>
        /// initRows must run before DataSource is set, because the grid reads helper.rows and
        /// generates its columns from the properties of the row type.
        /// </summary>
        private void PrerequisiteList_Load( object sender, EventArgs e )
        {
            helper.initRows();
            dgvMain.DataSource = helper.rows;
            var statusLink = new DataGridViewLinkColumn();
            statusLink.DataPropertyName = "StatusLink";
            statusLink.HeaderText = Resources.PL_Result;
            statusLink.MinimumWidth = 80;

            dgvMain.Columns.Add( statusLink );

            // Generated columns are adjusted by property name. A bound StatusLink column that is
            // not a link column is hidden, so only the added link column shows the result. Id,
            // Message and Status are always hidden.
            foreach ( DataGridViewColumn col in dgvMain.Columns )
            {
                if ( col.DataPropertyName == "StatusImage" ) { col.HeaderText = Resources.PL_Image;  col.Width = 40; }
                if ( col.DataPropertyName == "Title" ) { col.HeaderText = Resources.PL_Rule; col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; }
                if ( col.DataPropertyName == "StatusLink" && !(col is DataGridViewLinkColumn) ) col.Visible = false;
                if ( col.DataPropertyName == "Id"
                    || col.DataPropertyName == "Message"
                    || col.DataPropertyName == "Status"
                    ) col.Visible = false;
            }

            // Reset on each load; the helper's finish callback later overwrites it.
            Status = PrerequisiteCheckStatus.NotChecked;

            PerformLayout();
        }

        private void dgvMain_CellContentClick( object sender, DataGridViewCellEventArgs e )
        {
            // A click on a column header's text arrives with row index -1.
            if ( e.RowIndex < 0 ) return;
            PrerequisiteListHelper.handleItemClick( this, helper.rows[e.RowIndex] );
        }
    }
}
