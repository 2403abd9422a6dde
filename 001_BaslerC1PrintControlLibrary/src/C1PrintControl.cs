/*
 * Hosts a C1 print preview inside a WinForms UserControl that is exposed to COM as an
 * ActiveX-style control, and lets a COM client build a simple report through it. A client calls
 * StartDoc, then any mix of AddDocumentHeader, table calls (StartTable, repeated AddTableRow,
 * EndTable) and text lines, then EndDoc, which generates the document and shows it in the preview.
 * ExportToRTFFile then writes the previewed document to disk. The doc, table and rowCounter fields
 * carry this state between calls, and the five fonts created on Load are shared by all content
 * methods. SetThreadCulture switches the UI culture and relabels the preview toolbar from MLString
 * resources.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using C1.Win.C1Preview;
using C1.C1Preview;

namespace Basler.C1PrintControlLibrary
{
    /// <summary>
    /// ClassInterface None means COM clients see only _C1PrintControl and the event interface named
    /// in ComSourceInterfaces, and the Guid here must match ClassId.
    /// </summary>
    [
        ClassInterface(ClassInterfaceType.None),
        ComSourceInterfaces(typeof(C1PrintControl.__C1PrintControl)),
        Guid("39669269-eba2-4aa8-aac3-428fbed3de20")
    ]

    public class C1PrintControl : System.Windows.Forms.UserControl, C1PrintControl._C1PrintControl
    {
        private System.ComponentModel.IContainer components;
        // Required COM GUIDs
        public const string ClassId = "39669269-eba2-4aa8-aac3-428fbed3de20";
        /// <summary>
        /// Used as the Guid of _C1PrintControl, while EventsId below is the Guid of the
        /// __C1PrintControl event interface.
        /// </summary>
        public const string InterfaceId = "df71ea8f-8eb7-4cf2-b878-843e8e1a7142";
        public const string EventsId = "55123125-6e83-4924-be99-1eaf9f85cd63";

        /// <summary>
        /// Dual interface for COM callers, whose DispIds fix the dispatch numbers that late-bound
        /// clients bind to, so changing a DispId breaks clients built against the old one.
        /// </summary>
        [Guid(C1PrintControl.InterfaceId)]
        [InterfaceType(ComInterfaceType.InterfaceIsDual)]
        [ComVisible(true)]
        public interface _C1PrintControl
        {
            [DispId(1)]
            bool Visible { set; get; }
            [DispId(2)]
            bool Enabled { set; get; }
            [DispId(3)]
            int ForegroundColor { set; get; }
            [DispId(4)]
            int BackgroundColor { set; get; }
            [DispId(5)]
            Image BackgroundImage { set; get; }
            [DispId(6)]
            void Refresh();
            [DispId(7)]
            void SetThreadCulture(string uiCultureName);
            [DispId(8)]
            void StartDoc();
            [DispId(9)]
            void EndDoc();
            [DispId(10)]
            void AddDocumentHeader(string header);
            [DispId(11)]
            void StartTable();
            [DispId(12)]
            void AddTableRow(string col1Data, string col2Data);
            [DispId(13)]
            void EndTable(string firstColumnWidth);
            [DispId(14)]
            void AddSectionHeader(string text);
            [DispId(15)]
            void AddSecondaryHeader(string text);
            [DispId(16)]
            void addSettingDescription(string text);
            [DispId(17)]
            void AddSetting(string text);
            [DispId(18)]
            void AddBlankLine();
            [DispId(19)]
            void ExportToRTFFile(string fileName);
        }

	    //Delegates for events
	    public delegate void ClickEventHandler ();
	    public delegate void DblClickEventHandler ();

	    /// <summary>
	    /// Event source interface for COM: .NET routes each class event to the method of the same
	    /// name here, so Click and DblClick must keep matching names on both sides.
	    /// </summary>
	    [Guid(C1PrintControl.EventsId)]
	    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	    [ComVisible(true)]
	    public interface __C1PrintControl
	    {
		    [DispId(1)]
		    void Click();
		    [DispId(2)]
		    void DblClick();
	    }

	    //Events of com-component
	    public new event ClickEventHandler Click;
	    public event DblClickEventHandler DblClick;

	    /// <summary>
	    /// Each content method picks one of these fonts; note that the running page header uses
	    /// sectionHeaderFont (14pt bold) while AddSectionHeader uses headerFont (12pt bold).
	    /// </summary>
	    Font descriptionFont, documentFont, headerFont, sectionHeaderFont, secondaryHeaderFont;

        /// <summary>
        /// Created by StartDoc and used by EndDoc and every Add method; it is null until the first
        /// StartDoc, so all of those calls need StartDoc first.
        /// </summary>
        C1PrintDocument doc;

        /// <summary>
        /// Holds the table under construction between StartTable and EndTable; it is not part of
        /// doc until EndTable appends it.
        /// </summary>
        RenderTable table;
        /// <summary>
        /// Row index for the next AddTableRow, reset to 0 by StartTable; after two rows have been
        /// added it is 2.
        /// </summary>
        int rowCounter;

        /// <summary>
        /// The handlers are attached before InitializeComponent and the direct OnCreateControl
        /// call, so the Load handler is already in place when OnCreateControl raises Load, and the
        /// fonts exist as soon as construction returns.
        /// </summary>
        public C1PrintControl()
        {
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(InteropUserControl_ControlAdded);
            this.Disposed += new EventHandler(C1PrintControl_Disposed);
            this.Load += new EventHandler(C1PrintControl_Load);
            // The handler is attached to base.Click because this class's own Click is a separate
            // COM event with a different delegate type.
            base.Click += new EventHandler(InteropUserControl_Click);
            this.DoubleClick += new EventHandler(InteropUserControl_DoubleClick);
            this.LostFocus += new EventHandler(UserControl_LostFocus);
            InitializeComponent();
            OnCreateControl();
        }

        //UserControl overrides dispose to clean up the component list.
	    protected override void Dispose(bool disposing)
	    {
	        if (disposing && components != null)
		    {
		        components.Dispose();
		    }
		    base.Dispose(disposing);
	    }

        #region " Windows Form Designer generated code "

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        internal C1PrintPreviewControl C1PrintPreview;
        internal C1PrintDocument C1PrintDocument;        

        /// <summary>
        /// Builds the preview control with its toolbar actions, export formats and thumbnail view,
        /// binds it to the C1PrintDocument field, and gives that document Letter pages with 1in
        /// margins. StartDoc later creates a separate C1PrintDocument, and the shown code does not
        /// carry these page settings over to it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C1PrintControl));
            this.C1PrintPreview = new C1.Win.C1Preview.C1PrintPreviewControl();
            this.C1PrintDocument = new C1.C1Preview.C1PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.C1PrintPreview.PreviewPane)).BeginInit();
            this.C1PrintPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // C1PrintPreview
            // 
            this.C1PrintPreview.AvailablePreviewActions = ((C1.Win.C1Preview.C1PreviewActionFlags)(((((((((((((((((C1.Win.C1Preview.C1PreviewActionFlags.FileSetup | C1.Win.C1Preview.C1PreviewActionFlags.FilePrint)
                        | C1.Win.C1Preview.C1PreviewActionFlags.Reflow)
                        | C1.Win.C1Preview.C1PreviewActionFlags.FileSave)
                        | C1.Win.C1Preview.C1PreviewActionFlags.NavFirst)
                        | C1.Win.C1Preview.C1PreviewActionFlags.NavLast)
                        | C1.Win.C1Preview.C1PreviewActionFlags.NavNext)
                        | C1.Win.C1Preview.C1PreviewActionFlags.NavPrev)
                        | C1.Win.C1Preview.C1PreviewActionFlags.NavSpecific)
                        | C1.Win.C1Preview.C1PreviewActionFlags.PageContinuous)
                        | C1.Win.C1Preview.C1PreviewActionFlags.PageFacing)
                        | C1.Win.C1Preview.C1PreviewActionFlags.PageFacingContinuous)
                        | C1.Win.C1Preview.C1PreviewActionFlags.PageSingle)
                        | C1.Win.C1Preview.C1PreviewActionFlags.ZoomDropDownItems)
                        | C1.Win.C1Preview.C1PreviewActionFlags.ZoomIn)
                        | C1.Win.C1Preview.C1PreviewActionFlags.ZoomOut)
                        | C1.Win.C1Preview.C1PreviewActionFlags.ZoomTool)));
            resources.ApplyResources(this.C1PrintPreview, "C1PrintPreview");
            this.C1PrintPreview.Name = "C1PrintPreview";
            this.C1PrintPreview.NavigationPanelVisible = false;
            resources.ApplyResources(this.C1PrintPreview.PreviewOutlineView, "C1PrintPreview.OutlineView");
            this.C1PrintPreview.PreviewOutlineView.Name = "OutlineView";
            this.C1PrintPreview.PreviewPane.Document = this.C1PrintDocument;
            this.C1PrintPreview.PreviewPane.ExportOptions.Content = new C1.Win.C1Preview.ExporterOptions[] {
        new C1.Win.C1Preview.ExporterOptions("C1dExportProvider", "", false, false, false),
        new C1.Win.C1Preview.ExporterOptions("PdfExportProvider", "C1.C1Preview.Export.PdfOptionsForm", true, false, false),
        new C1.Win.C1Preview.ExporterOptions("DocxExportProvider", "C1.C1Preview.Export.DocxOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("XlsExportProvider", "C1.C1Preview.Export.XlsOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("XlsxExportProvider", "C1.C1Preview.Export.XlsxOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("EmfExportProvider", "C1.C1Preview.Export.EmfOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("TiffExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("PngExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("JpegExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("GifExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("BmpExportProvider", "C1.C1Preview.Export.ImagesOptionsForm", false, true, true),
        new C1.Win.C1Preview.ExporterOptions("HtmlExportProvider", "C1.C1Preview.Export.HtmlOptionsForm", false, true, true)
};
            this.C1PrintPreview.PreviewPane.IntegrateExternalTools = true;
            this.C1PrintPreview.PreviewPane.PrintingLayout = true;
            resources.ApplyResources(this.C1PrintPreview.PreviewPane, "C1PrintPreview.PreviewPane");
            resources.ApplyResources(this.C1PrintPreview.PreviewTextSearchPanel, "C1PrintPreview.PreviewTextSearchPanel");
            this.C1PrintPreview.PreviewTextSearchPanel.MinimumSize = new System.Drawing.Size(180, 240);
            this.C1PrintPreview.PreviewTextSearchPanel.Name = "PreviewTextSearchPanel";
            resources.ApplyResources(this.C1PrintPreview.PreviewThumbnailView, "C1PrintPreview.ThumbnailView");
            this.C1PrintPreview.PreviewThumbnailView.HideSelection = false;
            this.C1PrintPreview.PreviewThumbnailView.Name = "ThumbnailView";
            this.C1PrintPreview.PreviewThumbnailView.OwnerDraw = true;
            this.C1PrintPreview.PreviewThumbnailView.ThumbnailSize = new System.Drawing.Size(96, 96);
            this.C1PrintPreview.PreviewThumbnailView.UseImageAsThumbnail = false;
            // 
            // C1PrintDocument
            // 
            this.C1PrintDocument.PageLayouts.Default.PageSettings = new C1.C1Preview.C1PageSettings(System.Drawing.Printing.PaperKind.Letter, false, "1in", "1in", "1in", "1in");
            // 
            // C1PrintControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.C1PrintPreview);
            this.Name = "C1PrintControl";
            ((System.ComponentModel.ISupportInitialize)(this.C1PrintPreview.PreviewPane)).EndInit();
            this.C1PrintPreview.ResumeLayout(false);
            this.C1PrintPreview.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

	    #region " COM Registration "

	    // NOTE: These functions must be static.
	    [ComRegisterFunction(), EditorBrowsable(EditorBrowsableState.Never)]
	    static void Register(Type t)
	    {
		    // Runs when the assembly is registered for COM and hands the control-specific
		    // registration to ComRegistration; Unregister below mirrors it.
		    ComRegistration.RegisterControl(t);
	    }

	    [ComUnregisterFunction(), EditorBrowsable(EditorBrowsableState.Never)]
	    static void Unregister(Type t)
	    {
		    ComRegistration.UnregisterControl(t);
	    }

	    #endregion

        #region " Interop Event Handlers "

        /// <summary>
        /// Forwards a WinForms click to COM sinks as a Click with no arguments; the null check
        /// skips raising it when no handler is attached.
        /// </summary>
        private void InteropUserControl_Click(object sender, EventArgs e )
        {
            if (Click != null)
            {
                Click();
            }
        }

        /// <summary>
        /// Same forwarding as the click handler, mapping the WinForms DoubleClick onto the COM
        /// DblClick event.
        /// </summary>
        private void InteropUserControl_DoubleClick(object sender, EventArgs e )
        {
            if (DblClick != null)
            {
                DblClick();
            }
        }

        #endregion
        
        #region " Interop Property Handlers "

        /// <summary>
        /// Redeclared so that DispId 1 of the COM interface maps directly onto the control's own
        /// visibility.
        /// </summary>
        public bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// COM clients pass colors as int, and ActiveXControlHelpers converts them to and from
        /// ForeColor in both directions; BackgroundColor does the same for BackColor.
        /// </summary>
        public int ForegroundColor
        {
            get
            {
                return ActiveXControlHelpers.GetOleColorFromColor(this.ForeColor);
            }
            set
            {
                this.ForeColor = ActiveXControlHelpers.GetColorFromOleColor(value);
            }
        }

        public int BackgroundColor
        {
            get
            {
                return ActiveXControlHelpers.GetOleColorFromColor(this.BackColor);
            }
            set
            {
                this.BackColor = ActiveXControlHelpers.GetColorFromOleColor(value);
            }
        }

        /// <summary>
        /// The getter always returns null and the setter always clears the base image, so an
        /// assigned image never takes effect; a non-null value also shows an informational message
        /// box.
        /// </summary>
        public override Image BackgroundImage
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    Microsoft.VisualBasic.Interaction.MsgBox("Setting the background image of an Interop UserControl is not supported, please use a PictureBox instead.", Microsoft.VisualBasic.MsgBoxStyle.Information);
                }
                base.BackgroundImage = null;
            }
        }

        #endregion
        
        #region " Interop Methods "

        /// <summary>
        /// Overridden so that DispId 6 has a public member to bind to; it adds nothing to
        /// base.Refresh.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }

        #endregion

        #region " Interop Event Re-Routing "

        void UserControl_LostFocus(object sender, EventArgs e)
        {
            ActiveXControlHelpers.HandleFocus(this);
        }

        /// <summary>
        /// Each child control that is added gets ValidationHandler attached through
        /// ActiveXControlHelpers, so leave and validation logic runs for whichever of the child's
        /// events the helper hooks.
        /// </summary>
        void InteropUserControl_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            ActiveXControlHelpers.WireUpHandlers(e.Control, new EventHandler(ValidationHandler));
        }

        /// <summary>
        /// Message 0x7 raises Enter. Message 0x210 with a WParam of 0x201 or 0x204 raises Enter
        /// only while focus is not already inside the control, so Enter is not raised again for a
        /// click within it. Message 0x2 disposes the control unless disposal is already under way.
        /// Every message, including these, still reaches base.WndProc afterwards.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x7)
            {
                this.OnEnter(new System.EventArgs());
            }
            else if (m.Msg == 0x210)
            {
                if (m.WParam.ToInt32() == 0x201 || m.WParam.ToInt32() == 0x204)
                {
                    if (!this.ContainsFocus)
                    {
                        this.OnEnter(new System.EventArgs());
                    }
                }
            }
            else if (m.Msg == 0x2)
            {
                if (!this.IsDisposed && !this.Disposing)
                {
                    Dispose();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Does nothing while focus is still inside the control. Otherwise it raises Leave, and
        /// when CausesValidation is set it runs Validating; a cancel sends focus back to the active
        /// child, if there is one, instead of raising Validated.
        /// </summary>
        internal void ValidationHandler(object sender, System.EventArgs e)
        {
            if (this.ContainsFocus)
            {
                return;
            }

            this.OnLeave(e);
            if (this.CausesValidation)
            {
                System.ComponentModel.CancelEventArgs ve = new System.ComponentModel.CancelEventArgs();
                this.OnValidating(ve);
                if (ve.Cancel)
                {
                    if (this.ActiveControl != null)
                    {
                        this.ActiveControl.Focus();
                    }
                }
                else
                {
                    this.OnValidated(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// uiCultureName must be a name that CultureInfo accepts, such as "ru"; an unknown name
        /// throws before anything changes. Only the calling thread's CurrentUICulture is set, which
        /// is what the MLString resource lookups read, so ml_UpdateControls has to run after it to
        /// pick up the new texts.
        /// </summary>
        public void SetThreadCulture(string uiCultureName)
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(uiCultureName);

            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            ml_UpdateControls();
        }

        /// <summary>
        /// Replaces any previous document, and the font assignment needs Load to have run first.
        /// </summary>
        public void StartDoc()
        {
            doc = new C1PrintDocument();
            doc.StartDoc();

            doc.Style.Font = documentFont;

        }

        /// <summary>
        /// Generate runs before the document is assigned, so the preview receives it already laid
        /// out.
        /// </summary>
        public void EndDoc()
        {
            doc.EndDoc();

            doc.Generate();
            C1PrintPreview.Document = doc;

        }

        /// <summary>
        /// Sets the running page header and footer instead of adding body content, so it can be
        /// called anywhere between StartDoc and EndDoc. The footer text comes from resource 53
        /// through MLString, so it follows the UI culture that is current at the time of the call.
        /// </summary>
        public void AddDocumentHeader(string header)
        {
            doc.PageLayout.PageHeader = new RenderText(header, sectionHeaderFont);
            doc.PageLayout.PageHeader.Style.Spacing.Bottom = ".2cm";
            doc.PageLayout.PageHeader.Style.TextAlignHorz = AlignHorzEnum.Center;

            RenderText footer = new RenderText();
            footer.Text = MLString.ml_string(53, "Page [PageNo] of [PageCount]");
            doc.PageLayout.PageFooter = footer;
            doc.PageLayout.PageFooter.Style.Spacing.Top = ".2cm";
            doc.PageLayout.PageFooter.Style.TextAlignHorz = AlignHorzEnum.Center;

        }

        /// <summary>
        /// Starts a borderless table with left-aligned text in the document font, and resets the
        /// row index.
        /// </summary>
        public void StartTable()
        {
            table = new RenderTable();
            table.Style.GridLines.All = LineDef.Empty;
            table.Style.TextAlignHorz = AlignHorzEnum.Left;
            table.Style.Font = documentFont;
            rowCounter = 0;

        }

        /// <summary>
        /// Requires StartTable to have run. It writes both columns of row rowCounter and then
        /// advances it, so the third call after StartTable fills row 2.
        /// </summary>
        public void AddTableRow(string col1Data, string col2Data)
        {
            table.Cells[rowCounter, 0].Text = col1Data;
            table.Cells[rowCounter, 1].Text = col2Data;

            ++rowCounter;

        }

        /// <summary>
        /// Appends the table after the body content added so far, so its place in the document is
        /// set by when EndTable is called, not StartTable. firstColumnWidth is parsed by Unit, for
        /// example "4cm", and the second column's width is left unset. Clearing table means another
        /// StartTable is needed before more rows can be added.
        /// </summary>
        public void EndTable(string firstColumnWidth)
        {
            doc.Body.Children.Add(table);
            table.Cols[0].Width = new Unit(firstColumnWidth);

            table = null;

        }

        /// <summary>
        /// This method and the three that follow each append one paragraph to the body in call
        /// order, and they differ only in font: headerFont 12pt bold, secondaryHeaderFont 10pt
        /// bold, descriptionFont 10pt italic, documentFont 10pt.
        /// </summary>
        public void AddSectionHeader(string text)
        {
            doc.Body.Children.Add(new RenderText(text, headerFont));

        }

        public void AddSecondaryHeader(string text)
        {
            doc.Body.Children.Add(new RenderText(text, secondaryHeaderFont));

        }

        public void addSettingDescription(string text)
        {
            doc.Body.Children.Add(new RenderText(text, descriptionFont));

        }

        public void AddSetting(string text)
        {
            doc.Body.Children.Add(new RenderText(text, documentFont));

        }

        /// <summary>
        /// Unlike the other Add methods, no font is passed here.
        /// </summary>
        public void AddBlankLine()
        {
            doc.Body.Children.Add(new RenderText("\r\n"));

        }

        /// <summary>
        /// Exports whatever the preview currently holds, so it belongs after EndDoc. It writes
        /// paginated, fixed-position RTF straight to fileName, with no options dialog and no
        /// preview.
        /// </summary>
        public void ExportToRTFFile(string fileName)
        {
            C1.C1Preview.Export.RtfExporter rtfExp = new C1.C1Preview.Export.RtfExporter();
            rtfExp.Paginated = true;
            rtfExp.FixedPositioning = true;
            rtfExp.Preview = false;
            rtfExp.ShowOptions = false;
            rtfExp.Document = C1PrintPreview.Document;
            rtfExp.Export(fileName);
            rtfExp = null;
        }

        /// <summary>
        /// Releases the fonts created in Load; Dispose(bool) handles only the components container.
        /// </summary>
        private void C1PrintControl_Disposed(object sender, EventArgs e)
        {
            descriptionFont.Dispose();
            documentFont.Dispose();
            headerFont.Dispose();
            sectionHeaderFont.Dispose();
            secondaryHeaderFont.Dispose();
            
        }

        /// <summary>
        /// Creates the five fonts that C1PrintControl_Disposed disposes. Load runs from the
        /// constructor and again when the handle is created; the fonts are created once.
        /// </summary>
        private void C1PrintControl_Load(object sender, EventArgs e)
        {
            if (documentFont != null)
            {
                return;
            }
            descriptionFont = new Font("Arial", 10, FontStyle.Italic);
            documentFont = new Font("Arial", 10);
            headerFont = new Font("Arial", 12, FontStyle.Bold);
            sectionHeaderFont = new Font("Arial", 14, FontStyle.Bold);
            secondaryHeaderFont = new Font("Arial", 10, FontStyle.Bold);

        }

        /// <summary>
        /// Relabels the preview toolbars from MLString under the current UI culture. The indices
        /// into DropZoomFactor (17 to 20) and ZoomTool (0 and 1) rely on the item order of the
        /// preview's toolbars, and the zoom tool button's tooltip reuses the Zoom In Tool string.
        /// </summary>
        private void ml_UpdateControls()
	    {
            C1PrintPreview.ToolBars.File.PageSetup.ToolTipText = MLString.ml_string(33, "Page Setup");
            C1PrintPreview.ToolBars.File.Print.ToolTipText = MLString.ml_string(37, "Print");
            C1PrintPreview.ToolBars.File.Reflow.ToolTipText = MLString.ml_string(34, "Reflow");
            C1PrintPreview.ToolBars.File.Save.ToolTipText = MLString.ml_string(36, "Save File");
            C1PrintPreview.ToolBars.Navigation.GoFirst.ToolTipText = MLString.ml_string(38, "Go To First Page");
            C1PrintPreview.ToolBars.Navigation.GoLast.ToolTipText = MLString.ml_string(46, "Go To Last Page");
            C1PrintPreview.ToolBars.Navigation.GoNext.ToolTipText = MLString.ml_string(45, "Go To Next Page");
            C1PrintPreview.ToolBars.Navigation.GoPrev.ToolTipText = MLString.ml_string(43, "Go To Previous Page");
            C1PrintPreview.ToolBars.Navigation.LblOfPages.Text = MLString.ml_string(42, "of 0");
            C1PrintPreview.ToolBars.Navigation.LblPage.Text = MLString.ml_string(40, "Page");
            C1PrintPreview.ToolBars.Page.Continuous.ToolTipText = MLString.ml_string(26, "Continuous View");
            C1PrintPreview.ToolBars.Page.Facing.ToolTipText = MLString.ml_string(28, "Pages Facing View");
            C1PrintPreview.ToolBars.Page.FacingContinuous.ToolTipText = MLString.ml_string(29, "Pages Facing Continuous View");
            C1PrintPreview.ToolBars.Page.Single.ToolTipText = MLString.ml_string(27, "Single Page View");
            C1PrintPreview.ToolBars.Zoom.DropZoomFactor.DropDownItems[17].Text = MLString.ml_string(20, "Actual size");
            C1PrintPreview.ToolBars.Zoom.DropZoomFactor.DropDownItems[18].Text = MLString.ml_string(21, "Page width");
            C1PrintPreview.ToolBars.Zoom.DropZoomFactor.DropDownItems[19].Text = MLString.ml_string(22, "Text width");
            C1PrintPreview.ToolBars.Zoom.DropZoomFactor.DropDownItems[20].Text = MLString.ml_string(23, "Whole page");
            C1PrintPreview.ToolBars.Zoom.ZoomIn.ToolTipText = MLString.ml_string(25, "Zoom In");
            C1PrintPreview.ToolBars.Zoom.ZoomInTool.Text = MLString.ml_string(2, "Zoom In Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomInTool.ToolTipText = MLString.ml_string(2, "Zoom In Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomOut.ToolTipText = MLString.ml_string(24, "Zoom Out");
            C1PrintPreview.ToolBars.Zoom.ZoomOutTool.Text = MLString.ml_string(3, "Zoom Out Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomOutTool.ToolTipText = MLString.ml_string(3, "Zoom Out Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomTool.DropDownItems[0].Text = MLString.ml_string(2, "Zoom In Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomTool.DropDownItems[0].ToolTipText = MLString.ml_string(2, "Zoom In Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomTool.DropDownItems[1].Text = MLString.ml_string(3, "Zoom Out Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomTool.DropDownItems[1].ToolTipText = MLString.ml_string(3, "Zoom Out Tool");
            C1PrintPreview.ToolBars.Zoom.ZoomTool.ToolTipText = MLString.ml_string(2, "Zoom In Tool");

	    }
    }
}
