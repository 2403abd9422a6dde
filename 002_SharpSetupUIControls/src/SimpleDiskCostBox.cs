/*
 * Shows disk name, total, free, required and remaining space in a two-column table of caption and
 * value labels. The constructor pairs each DiskSpaceInfoType value with the two labels in one
 * table row and subscribes to the MSI connection's SettingsChanged, so the values are read again
 * whenever the settings change. InfoTypes chooses which rows appear and in what order, and each
 * change to it rebuilds the table. Values come from SimpleDiskCostBoxHelper and are written only
 * at run time while the connection is open.
 */
using System;
using System.Windows.Forms;
using SharpSetup.Base;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using SharpSetup.Icons;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using SharpSetup.UI.Helpers;
using System.IO;

namespace SharpSetup.UI.Controls
{

    [Description("Displays information about disk space for disk on which application will be installed.")]
    [DesignerSerializer( "SharpSetup.WinForms.Design.SimpleDiskCostBoxSerializer, SharpSetup.WinForms.Design, Version=2.2.0.0, Culture=neutral, PublicKeyToken=null",
                        "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" )]
    [ToolboxItem( true )]
    [ToolboxBitmap(typeof(IconType), "costbox.bmp")]    
    public partial class SimpleDiskCostBox : UserControl
    {
        /// <summary>
        /// Maps each info type to its caption label (Key, column 0) and its value label (Value,
        /// column 1).
        /// </summary>
        Dictionary<DiskSpaceInfoType,KeyValuePair<Control,Control>> dict = new Dictionary<DiskSpaceInfoType,KeyValuePair<Control,Control>>();
        /// <summary>
        /// A BindingList, so every add or remove raises ListChanged. InfoTypes exposes it through
        /// its Collection base type.
        /// </summary>
        BindingList<DiskSpaceInfoType> infoTypes = new BindingList<DiskSpaceInfoType>();

        public SimpleDiskCostBox()
        {
            InitializeComponent();

            // Added after InitializeComponent has hooked SimpleDiskCostBox_Load_1, so on each Load
            // this handler runs second.
            Load += new EventHandler( SimpleDiskCostBox_Load );
            infoTypes.ListChanged += new ListChangedEventHandler( infoTypes_ListChanged );
            MsiConnection.Instance.SettingsChanged += new EventHandler<EventArgs>( connection_OnFeatureSelectionChanged );
            // The connection outlives the box, so the handler goes with the box.
            Disposed += ( sender, e ) => MsiConnection.Instance.SettingsChanged -= connection_OnFeatureSelectionChanged;
            // Called once directly so the labels are filled at construction and not only after the
            // first settings change.
            connection_OnFeatureSelectionChanged( this, EventArgs.Empty );

            // dict.Count doubles as the row index: the first value from Enum.GetValues gets the
            // labels of row 0, the second those of row 1, and so on. This must be filled before
            // InfoTypes changes, because the ListChanged handler looks types up in dict.
            foreach(DiskSpaceInfoType value in Enum.GetValues(typeof(DiskSpaceInfoType)))
                dict.Add( value, 
                    new KeyValuePair<Control,Control>(
                        tlpMain.GetControlFromPosition(0, dict.Count),
                        tlpMain.GetControlFromPosition(1, dict.Count)
                    )
                  );
        }

        void SimpleDiskCostBox_Load( object sender, EventArgs e )
        {
            // In the designer, an empty list gets four sample types so the box has something to
            // show. DiskName is not among them.
            if ( DesignMode && infoTypes.Count == 0 )
            {
                infoTypes.Add( DiskSpaceInfoType.DiskSize );
                infoTypes.Add( DiskSpaceInfoType.DiskFree );
                infoTypes.Add( DiskSpaceInfoType.DiskReq );
                infoTypes.Add( DiskSpaceInfoType.DiskState );
            }
        }

        /// <summary>
        /// Empties the table and adds back only the label pairs of listed types, in list order. For
        /// example, [DiskFree, DiskReq] puts free space in row 0 and required space in row 1, and
        /// the other labels leave the table.
        /// </summary>
        void infoTypes_ListChanged( object sender, ListChangedEventArgs e )
        {
            tlpMain.Controls.Clear();
            int r = 0;
            foreach ( DiskSpaceInfoType infoType in infoTypes )
            {
                tlpMain.Controls.Add( dict[infoType].Key );
                tlpMain.Controls.Add( dict[infoType].Value );
                tlpMain.SetCellPosition( dict[infoType].Key, new TableLayoutPanelCellPosition( 0, r ) );
                tlpMain.SetCellPosition( dict[infoType].Value, new TableLayoutPanelCellPosition( 1, r ) );
                r++;
            }
        }

        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        public Collection<DiskSpaceInfoType> InfoTypes { get { return infoTypes; } }

        /// <summary>
        /// Virtual so a subclass can change which drives count. By default, a drive must be ready
        /// and of the fixed, network or removable type.
        /// </summary>
        protected virtual Boolean IsDriveValid(DriveInfo driveInfo)
        {
            return (driveInfo.IsReady
                && (driveInfo.DriveType == DriveType.Fixed
                    || driveInfo.DriveType == DriveType.Network
                    || driveInfo.DriveType == DriveType.Removable));
        }

        void connection_OnFeatureSelectionChanged( object sender, EventArgs e )
        {
            // No MSI data is read in the designer or before the connection is opened.
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) return;
            if ( !MsiConnection.Instance.IsOpened ) return;

            Dictionary<DiskSpaceInfoType, String> data = SimpleDiskCostBoxHelper.GetData(IsDriveValid);
            // With no data, the labels keep their previous text.
            if (data == null) return;

            lblSpaceRemainsAmount.Text = data[DiskSpaceInfoType.DiskState];
            lblSpaceFreeAmount.Text = data[DiskSpaceInfoType.DiskFree];
            lblSpaceTotalAmount.Text = data[DiskSpaceInfoType.DiskSize];
            lblDiskNameActual.Text = data[DiskSpaceInfoType.DiskName];
            lblSpaceRequiredAmount.Text = data[DiskSpaceInfoType.DiskReq];
        }

        private void SimpleDiskCostBox_Load_1( object sender, EventArgs e )
        {
            PerformLayout();
        }
    }
}
