// Stand-in for the ComponentOne preview library (C1.C1Preview, C1.C1Preview.Export,
// C1.Win.C1Preview): only the types and members that C1PrintControl uses. A renderer, so plain:
// the document keeps its page header and footer and the render objects added to its body in
// order; there is no layout engine.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;

namespace C1.C1Preview
{
    public enum AlignHorzEnum { Left, Center, Right, Justify }

    /// <summary>A length such as "1in", ".2cm" or "4cm".</summary>
    public struct Unit
    {
        static readonly Dictionary<string, double> twipsPerUnit = new Dictionary<string, double> {
            { "in", 1440 }, { "cm", 1440 / 2.54 }, { "mm", 144 / 2.54 }, { "pt", 20 } };

        public Unit(string text) : this()
        {
            text = text.Trim();
            int split = text.Length;
            while (split > 0 && char.IsLetter(text[split - 1])) split--;
            Value = double.Parse(text.Substring(0, split), CultureInfo.InvariantCulture);
            UnitName = text.Substring(split).ToLowerInvariant();
            if (!twipsPerUnit.ContainsKey(UnitName)) throw new FormatException("Unknown unit: " + text);
        }

        public double Value { get; private set; }
        public string UnitName { get; private set; }
        public int Twips { get { return (int)Math.Round(Value * twipsPerUnit[UnitName]); } }

        public static implicit operator Unit(string text) { return new Unit(text); }
        public override string ToString() { return Value.ToString(CultureInfo.InvariantCulture) + UnitName; }
    }

    public class LineDef
    {
        public static readonly LineDef Empty = new LineDef();
    }

    public class GridLines
    {
        public LineDef All { get; set; }
    }

    public class Spacing
    {
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    public class Style
    {
        public Style() { Spacing = new Spacing(); GridLines = new GridLines(); }
        public Font Font { get; set; }
        public Spacing Spacing { get; private set; }
        public AlignHorzEnum TextAlignHorz { get; set; }
        public GridLines GridLines { get; private set; }
    }

    public abstract class RenderObject
    {
        protected RenderObject() { Style = new Style(); }
        public Style Style { get; private set; }
    }

    public class RenderText : RenderObject
    {
        public RenderText() : this("") { }
        public RenderText(string text) { Text = text; }
        public RenderText(string text, Font font) : this(text) { Style.Font = font; }
        public string Text { get; set; }
    }

    public class TableCell
    {
        public string Text { get; set; }
    }

    /// <summary>Cells by row and column; a cell comes into being when it is first addressed.</summary>
    public class TableCells
    {
        readonly List<List<TableCell>> rows = new List<List<TableCell>>();

        public TableCell this[int row, int col]
        {
            get
            {
                while (rows.Count <= row) rows.Add(new List<TableCell>());
                while (rows[row].Count <= col) rows[row].Add(new TableCell());
                return rows[row][col];
            }
        }

        public int RowCount { get { return rows.Count; } }
        public IList<TableCell> Row(int row) { return rows[row]; }
    }

    public class TableCol
    {
        public Unit? Width { get; set; }
    }

    public class TableCols
    {
        readonly List<TableCol> cols = new List<TableCol>();

        public TableCol this[int index]
        {
            get
            {
                while (cols.Count <= index) cols.Add(new TableCol());
                return cols[index];
            }
        }
    }

    public class RenderTable : RenderObject
    {
        public RenderTable() { Cells = new TableCells(); Cols = new TableCols(); }
        public TableCells Cells { get; private set; }
        public TableCols Cols { get; private set; }
    }

    public class RenderObjectCollection : List<RenderObject> { }

    public class RenderArea
    {
        public RenderArea() { Children = new RenderObjectCollection(); }
        public RenderObjectCollection Children { get; private set; }
    }

    public class C1PageSettings
    {
        public C1PageSettings(PaperKind paperKind, bool landscape, Unit left, Unit right, Unit top, Unit bottom)
        {
            PaperKind = paperKind;
            Landscape = landscape;
            LeftMargin = left; RightMargin = right; TopMargin = top; BottomMargin = bottom;
        }

        public PaperKind PaperKind { get; private set; }
        public bool Landscape { get; private set; }
        public Unit LeftMargin { get; private set; }
        public Unit RightMargin { get; private set; }
        public Unit TopMargin { get; private set; }
        public Unit BottomMargin { get; private set; }
    }

    public class PageLayout
    {
        public C1PageSettings PageSettings { get; set; }
        public RenderObject PageHeader { get; set; }
        public RenderObject PageFooter { get; set; }
    }

    public class PageLayouts
    {
        public PageLayouts() { Default = new PageLayout(); }
        public PageLayout Default { get; private set; }
    }

    /// <summary>
    /// This stub never produces pages: the preview pane and the exporter walk RenderObjects
    /// directly, whereas the library works from the pages it generates.
    /// </summary>
    public class C1PrintDocument
    {
        public C1PrintDocument()
        {
            PageLayouts = new PageLayouts();
            Style = new Style();
            Body = new RenderArea();
        }

        public PageLayouts PageLayouts { get; private set; }
        /// <summary>The layout of the pages: the default one.</summary>
        public PageLayout PageLayout { get { return PageLayouts.Default; } }
        public Style Style { get; private set; }
        public RenderArea Body { get; private set; }

        /// <summary>What is shown and exported, in order: the page header, the body items, the page footer.</summary>
        internal IEnumerable<RenderObject> RenderObjects()
        {
            if (PageLayout.PageHeader != null) yield return PageLayout.PageHeader;
            foreach (RenderObject item in Body.Children) yield return item;
            if (PageLayout.PageFooter != null) yield return PageLayout.PageFooter;
        }

        /// <summary>Starts the document anew, with an empty body.</summary>
        public void StartDoc()
        {
            Body.Children.Clear();
        }

        /// <summary>
        /// EndDoc does nothing in this stub; in the library it ends the generation begun by
        /// StartDoc and lays the document out into pages.
        /// </summary>
        public void EndDoc() { }

        /// <summary>No layout engine: the document is ready to be shown and exported as it is.</summary>
        public void Generate() { }
    }
}
