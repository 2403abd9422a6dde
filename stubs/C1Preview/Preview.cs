// Stand-in for the ComponentOne preview library: the preview control (see Document.cs). A plain
// UserControl with real tool strips and a pane that draws the document's texts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
    [Flags]
    public enum C1PreviewActionFlags
    {
        None = 0,
        FileSetup = 1 << 0, FilePrint = 1 << 1, Reflow = 1 << 2, FileSave = 1 << 3,
        NavFirst = 1 << 4, NavLast = 1 << 5, NavNext = 1 << 6, NavPrev = 1 << 7, NavSpecific = 1 << 8,
        PageContinuous = 1 << 9, PageFacing = 1 << 10, PageFacingContinuous = 1 << 11, PageSingle = 1 << 12,
        ZoomDropDownItems = 1 << 13, ZoomIn = 1 << 14, ZoomOut = 1 << 15, ZoomTool = 1 << 16,
    }

    public class ExporterOptions
    {
        public ExporterOptions(string providerName, string optionsFormTypeName, bool canShowOptions, bool canOpenFile, bool canPaginate)
        {
            ProviderName = providerName;
            OptionsFormTypeName = optionsFormTypeName;
        }

        public string ProviderName { get; private set; }
        public string OptionsFormTypeName { get; private set; }
    }

    public class ExportOptions
    {
        public ExporterOptions[] Content { get; set; }
    }

    /// <summary>Draws the header, the body texts and table rows, and the footer, one line each.</summary>
    public class C1PreviewPane : Panel, ISupportInitialize
    {
        C1PrintDocument document;

        public C1PreviewPane()
        {
            ExportOptions = new ExportOptions();
            BackColor = Color.White;
        }

        public C1PrintDocument Document
        {
            get { return document; }
            set { document = value; Invalidate(); }
        }

        public ExportOptions ExportOptions { get; private set; }
        public bool IntegrateExternalTools { get; set; }
        public bool PrintingLayout { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Draws every text and table row in a single column from the top, stepping 200 pixels per
        /// cell, with no pages, zoom or scrolling; the library's pane draws the generated pages.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (document == null) return;
            float y = 4;
            foreach (RenderObject item in document.RenderObjects())
            {
                var text = item as RenderText;
                var table = item as RenderTable;
                Font font = item.Style.Font ?? document.Style.Font ?? Font;
                if (text != null)
                {
                    e.Graphics.DrawString(text.Text, font, Brushes.Black, 4, y);
                    y += font.GetHeight(e.Graphics) + 2;
                }
                for (int row = 0; table != null && row < table.Cells.RowCount; row++)
                {
                    float x = 4;
                    foreach (TableCell cell in table.Cells.Row(row))
                    {
                        e.Graphics.DrawString(cell.Text, font, Brushes.Black, x, y);
                        x += 200;
                    }
                    y += font.GetHeight(e.Graphics) + 2;
                }
            }
        }
    }

    public class C1PreviewOutlineView : TreeView { }

    public class C1PreviewTextSearchPanel : Panel { }

    public class C1PreviewThumbnailView : ListView
    {
        public Size ThumbnailSize { get; set; }
        public bool UseImageAsThumbnail { get; set; }
    }

    public class FileToolBar : ToolStrip
    {
        /// <summary>
        /// These buttons carry only text and have no click handlers, so print, page setup, reflow
        /// and save do nothing here, unlike the library's tool bars.
        /// </summary>
        public FileToolBar()
        {
            Items.AddRange(new ToolStripItem[] { Print = new ToolStripButton("Print"), PageSetup = new ToolStripButton("Page Setup"),
                Reflow = new ToolStripButton("Reflow"), Save = new ToolStripButton("Save") });
        }
        public ToolStripButton PageSetup { get; private set; }
        public ToolStripButton Print { get; private set; }
        public ToolStripButton Reflow { get; private set; }
        public ToolStripButton Save { get; private set; }
    }

    public class NavigationToolBar : ToolStrip
    {
        public NavigationToolBar()
        {
            Items.AddRange(new ToolStripItem[] { GoFirst = new ToolStripButton("|<"), GoPrev = new ToolStripButton("<"),
                LblPage = new ToolStripLabel("Page"), LblOfPages = new ToolStripLabel("of 0"),
                GoNext = new ToolStripButton(">"), GoLast = new ToolStripButton(">|") });
        }
        public ToolStripButton GoFirst { get; private set; }
        public ToolStripButton GoLast { get; private set; }
        public ToolStripButton GoNext { get; private set; }
        public ToolStripButton GoPrev { get; private set; }
        public ToolStripLabel LblOfPages { get; private set; }
        public ToolStripLabel LblPage { get; private set; }
    }

    public class PageToolBar : ToolStrip
    {
        public PageToolBar()
        {
            Items.AddRange(new ToolStripItem[] { Single = new ToolStripButton("Single"), Continuous = new ToolStripButton("Continuous"),
                Facing = new ToolStripButton("Facing"), FacingContinuous = new ToolStripButton("Facing continuous") });
        }
        public ToolStripButton Continuous { get; private set; }
        public ToolStripButton Facing { get; private set; }
        public ToolStripButton FacingContinuous { get; private set; }
        public ToolStripButton Single { get; private set; }
    }

    /// <summary>The zoom factor list holds 17 percentages, then Actual size, Page width, Text width and Whole page.</summary>
    public class ZoomToolBar : ToolStrip
    {
        static readonly int[] percentages = { 10, 25, 50, 75, 100, 125, 150, 175, 200, 250, 300, 400, 500, 600, 700, 800, 1000 };

        /// <summary>
        /// The zoom buttons and factor items change nothing in this stub.
        /// </summary>
        public ZoomToolBar()
        {
            ZoomTool = new ToolStripSplitButton("Zoom tool");
            ZoomTool.DropDownItems.AddRange(new ToolStripItem[] { ZoomInTool = new ToolStripMenuItem("Zoom In Tool"), ZoomOutTool = new ToolStripMenuItem("Zoom Out Tool") });
            DropZoomFactor = new ToolStripDropDownButton("100%");
            foreach (int percentage in percentages) DropZoomFactor.DropDownItems.Add(percentage + "%");
            foreach (string fit in new[] { "Actual size", "Page width", "Text width", "Whole page" }) DropZoomFactor.DropDownItems.Add(fit);
            Items.AddRange(new ToolStripItem[] { ZoomTool, ZoomOut = new ToolStripButton("-"), DropZoomFactor, ZoomIn = new ToolStripButton("+") });
        }
        public ToolStripDropDownButton DropZoomFactor { get; private set; }
        public ToolStripButton ZoomIn { get; private set; }
        public ToolStripButton ZoomOut { get; private set; }
        public ToolStripSplitButton ZoomTool { get; private set; }
        public ToolStripMenuItem ZoomInTool { get; private set; }
        public ToolStripMenuItem ZoomOutTool { get; private set; }
    }

    public class C1PreviewToolBars
    {
        internal C1PreviewToolBars()
        {
            File = new FileToolBar();
            Navigation = new NavigationToolBar();
            Page = new PageToolBar();
            Zoom = new ZoomToolBar();
        }
        public FileToolBar File { get; private set; }
        public NavigationToolBar Navigation { get; private set; }
        public PageToolBar Page { get; private set; }
        public ZoomToolBar Zoom { get; private set; }
    }

    public class C1PrintPreviewControl : UserControl
    {
        public C1PrintPreviewControl()
        {
            PreviewPane = new C1PreviewPane { Dock = DockStyle.Fill };
            PreviewOutlineView = new C1PreviewOutlineView();
            PreviewTextSearchPanel = new C1PreviewTextSearchPanel();
            PreviewThumbnailView = new C1PreviewThumbnailView();
            ToolBars = new C1PreviewToolBars();
            Controls.Add(PreviewPane);
            foreach (ToolStrip bar in new ToolStrip[] { ToolBars.Zoom, ToolBars.Page, ToolBars.Navigation, ToolBars.File })
            {
                Controls.Add(bar);
            }
        }

        /// <summary>
        /// Only stored: no action is hidden or disabled here, whereas the library shows just the
        /// actions named in these flags.
        /// </summary>
        public C1PreviewActionFlags AvailablePreviewActions { get; set; }
        public bool NavigationPanelVisible { get; set; }
        public C1PreviewPane PreviewPane { get; private set; }
        public C1PreviewOutlineView PreviewOutlineView { get; private set; }
        public C1PreviewTextSearchPanel PreviewTextSearchPanel { get; private set; }
        public C1PreviewThumbnailView PreviewThumbnailView { get; private set; }
        public C1PreviewToolBars ToolBars { get; private set; }

        /// <summary>The document shown.</summary>
        public C1PrintDocument Document
        {
            get { return PreviewPane.Document; }
            set { PreviewPane.Document = value; }
        }
    }
}
