// Stand-in for the ComponentOne preview library: the RTF exporter (see Document.cs).
using System.Drawing;
using System.IO;
using System.Text;

namespace C1.C1Preview.Export
{
    /// <summary>
    /// Writes a document as RTF: the page header, the body items in order (a table row as a row of
    /// its cells) and the page footer, each text in its font.
    /// </summary>
    public class RtfExporter
    {
        /// <summary>Width of the text on a Letter page with 1in margins.</summary>
        const int TextWidthTwips = 9360;

        public bool Paginated { get; set; }
        public bool FixedPositioning { get; set; }
        public bool Preview { get; set; }
        public bool ShowOptions { get; set; }
        public C1PrintDocument Document { get; set; }

        /// <summary>
        /// Paginated, FixedPositioning, Preview and ShowOptions are stored but never read here, so
        /// no options dialog is shown and no viewer is opened, unlike the library's exporter, which
        /// acts on them when they are set.
        /// </summary>
        public void Export(string fileName)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}" + "\n");
            Font defaultFont = Document.Style.Font;
            foreach (RenderObject item in Document.RenderObjects())
            {
                writeObject(rtf, item, defaultFont);
            }
            rtf.Append("}\n");
            File.WriteAllText(fileName, rtf.ToString(), Encoding.ASCII);
        }

        static void writeObject(StringBuilder rtf, RenderObject item, Font defaultFont)
        {
            var text = item as RenderText;
            if (text != null)
            {
                rtf.Append(@"\pard").Append(text.Style.TextAlignHorz == AlignHorzEnum.Center ? @"\qc" : @"\ql");
                rtf.Append(format(text.Style.Font ?? defaultFont)).Append(' ');
                rtf.Append(escape(text.Text)).Append("\\par\n");
            }
            var table = item as RenderTable;
            if (table != null)
            {
                int firstWidth = table.Cols[0].Width.HasValue ? table.Cols[0].Width.Value.Twips : TextWidthTwips / 2;
                for (int row = 0; row < table.Cells.RowCount; row++)
                {
                    rtf.Append(@"\trowd\cellx").Append(firstWidth).Append(@"\cellx").Append(TextWidthTwips).Append('\n');
                    rtf.Append(@"\pard\intbl\ql").Append(format(table.Style.Font ?? defaultFont));
                    foreach (TableCell cell in table.Cells.Row(row))
                    {
                        rtf.Append(' ').Append(escape(cell.Text)).Append(@"\cell");
                    }
                    rtf.Append("\\row\n");
                }
            }
        }

        static string format(Font font)
        {
            if (font == null) return @"\f0";
            return @"\f0\fs" + (int)(font.SizeInPoints * 2) + (font.Bold ? @"\b" : @"\b0") + (font.Italic ? @"\i" : @"\i0");
        }

        static string escape(string text)
        {
            var escaped = new StringBuilder();
            foreach (char c in (text ?? "").Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}') escaped.Append('\\').Append(c);
                else if (c == '\n') escaped.Append(@"\line ");
                else if (c > 127) escaped.Append(@"\u").Append((short)c).Append('?');
                else escaped.Append(c);
            }
            return escaped.ToString();
        }
    }
}
