/*
 * Exercises the print control on a live form. A document is built through its COM interface and
 * then checked both in the preview's document and in the exported RTF. Other tests cover switching
 * the UI culture of the tool bars and page footer, COM registration in the registry, and the OLE
 * colour properties with the COM click events. The last test checks the Leave and validation
 * events raised when a child loses focus. Protected event methods and the COM register functions
 * are reached by reflection. The culture test puts back the thread's UI culture, and the
 * registration test unregisters in a finally block, so neither leaves state behind for other
 * tests.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Basler.C1PrintControlLibrary;
using C1.C1Preview;
using Microsoft.Win32;
using Xunit;

namespace Tests.PrintControl
{
    public class C1PrintControlTests
    {
        /// <summary>
        /// Adds a new control to the form and shows the form before handing the control back; the
        /// tests that need a live control start here.
        /// </summary>
        static C1PrintControl Show(Form form)
        {
            var control = new C1PrintControl();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        /// <summary>
        /// Builds the same document as the PrintControl example, plus a secondary header and a
        /// third row whose braces must come out escaped in the RTF.
        /// </summary>
        static void BuildDocument(C1PrintControl._C1PrintControl com)
        {
            com.StartDoc();
            com.AddDocumentHeader("Camera settings");
            com.AddSectionHeader("Acquisition");
            com.AddSecondaryHeader("Exposure");
            com.addSettingDescription("Exposure time in microseconds");
            com.AddSetting("ExposureTime = 5000");
            com.AddBlankLine();
            com.StartTable();
            com.AddTableRow("Gain", "12 dB");
            com.AddTableRow("Gamma", "1.0");
            com.AddTableRow("Width", "1920 {px}");
            com.EndTable("4cm");
            com.EndDoc();
        }

        [Fact]
        public void DocumentIsShownAndExportedToRtfInOrder()
        {
            using (var form = new Form())
            {
                var control = Show(form);
                BuildDocument(control);

                C1PrintDocument doc = control.C1PrintPreview.Document;
                Assert.NotNull(doc);
                Assert.Equal("Camera settings", ((RenderText)doc.PageLayout.PageHeader).Text);
                // The document header goes to the page header, not the body, so the body texts
                // start with the section header; the blank line is stored as "\r\n", and OfType
                // drops the table, which is the last child.
                Assert.Equal(new[] { "Acquisition", "Exposure", "Exposure time in microseconds", "ExposureTime = 5000", "\r\n" },
                    doc.Body.Children.OfType<RenderText>().Select(t => t.Text).ToArray());
                // Index 1 is the secondary header "Exposure" and index 2 the setting description.
                Assert.True(((RenderText)doc.Body.Children[1]).Style.Font.Bold);
                Assert.True(((RenderText)doc.Body.Children[2]).Style.Font.Italic);
                var table = (RenderTable)doc.Body.Children.Last();
                Assert.Equal(3, table.Cells.RowCount);
                Assert.Equal("1.0", table.Cells[1, 1].Text);
                // EndTable("4cm") gives 4 × 1440 / 2.54 ≈ 2267.7 twips, which Unit.Twips rounds to
                // 2268.
                Assert.Equal(2268, table.Cols[0].Width.Value.Twips);

                string file = Path.Combine(Stores.TempFolder(), "settings.rtf");
                control.ExportToRTFFile(file);
                string rtf = File.ReadAllText(file);
                Assert.StartsWith(@"{\rtf1", rtf);
                int position = 0;
                // Each search starts just past the previous match, so the texts must appear in
                // this order. The footer comes last because the exporter writes it after the body.
                // The braces in "1920 {px}" appear as \{ and \}.
                foreach (string text in new[] { "Camera settings", "Acquisition", "Exposure", "Exposure time in microseconds", "ExposureTime = 5000",
                    @"\cellx2268", "Gain\\cell 12 dB\\cell\\row", "Gamma\\cell 1.0\\cell\\row", "Width\\cell 1920 \\{px\\}\\cell\\row", "Page [PageNo] of [PageCount]" })
                {
                    int found = rtf.IndexOf(text, position, StringComparison.Ordinal);
                    Assert.True(found >= 0, text + " not found in order");
                    position = found + text.Length;
                }
            }
        }

        [Fact]
        public void ThreadCultureSwitchesTheToolbarsAndTheFooter()
        {
            // SetThreadCulture changes the thread's UI culture, so the old one is saved here and
            // restored in the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (var form = new Form())
                {
                    var control = Show(form);
                    var toolBars = control.C1PrintPreview.ToolBars;

                    control.SetThreadCulture("ru");
                    Assert.Equal("Печать", toolBars.File.Print.ToolTipText);
                    // Index 20 is the last item: the 17 percentages fill 0 to 16, then come Actual
                    // size (17), Page width (18), Text width (19) and Whole page (20).
                    Assert.Equal("Страница целиком", toolBars.Zoom.DropZoomFactor.DropDownItems[20].Text);
                    Assert.Equal("Инструмент увеличения", toolBars.Zoom.ZoomTool.DropDownItems[0].Text);
                    BuildDocument(control);
                    Assert.Equal("Страница [PageNo] из [PageCount]", ((RenderText)control.C1PrintPreview.Document.PageLayout.PageFooter).Text);

                    control.SetThreadCulture("en");
                    Assert.Equal("Print", toolBars.File.Print.ToolTipText);
                    Assert.Equal("Actual size", toolBars.Zoom.DropZoomFactor.DropDownItems[17].Text);

                    // A culture that cannot be found throws and leaves both the tool bars and the
                    // thread's UI culture at en.
                    Assert.ThrowsAny<CultureNotFoundException>(() => control.SetThreadCulture("xx-unknown"));
                    Assert.Equal("Print", toolBars.File.Print.ToolTipText);
                    Assert.Equal("en", Thread.CurrentThread.CurrentUICulture.Name);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        /// <summary>
        /// Finds the single static method that carries the given attribute and calls it with the
        /// control's type, as COM registration does.
        /// </summary>
        static void InvokeComFunction(Type attribute)
        {
            var method = typeof(C1PrintControl).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(m => m.IsDefined(attribute, false));
            method.Invoke(null, new object[] { typeof(C1PrintControl) });
        }

        [Fact]
        public void ComRegistrationWritesAndRemovesTheControlKeys()
        {
            // The class key lies under HKEY_CLASSES_ROOT\CLSID, named by the control's class id in
            // braces.
            string classKey = @"CLSID\{" + C1PrintControl.ClassId + "}";
            InvokeComFunction(typeof(ComRegisterFunctionAttribute));
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(classKey))
                {
                    Assert.NotNull(key.OpenSubKey("Control"));
                    Assert.Equal("131457", key.OpenSubKey(@"MiscStatus\1").GetValue(""));
                    Assert.Equal("{1f09179c-a95b-48bf-9b43-998c7a888ffb}", key.OpenSubKey("TypeLib").GetValue(""));
                    Assert.Equal("1.0", key.OpenSubKey("Version").GetValue(""));
                }
            }
            finally
            {
                // Unregistering runs in finally, so the keys are removed even when an assertion
                // above fails.
                InvokeComFunction(typeof(ComUnregisterFunctionAttribute));
            }
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(classKey))
            {
                // Afterwards the class key is either gone or has no subkeys left.
                Assert.True(key == null || key.GetSubKeyNames().Length == 0);
            }
        }

        /// <summary>
        /// Calls a protected On… method by reflection, so events can be raised without real input.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void ComFacingPropertiesAndEvents()
        {
            using (var form = new Form())
            {
                var control = Show(form);
                // OLE colours are 0x00BBGGRR, so red is 0x000000FF; likewise 0x00336699 below
                // means red 0x99, green 0x66, blue 0x33.
                int red = ColorTranslator.ToOle(Color.Red);
                control.ForegroundColor = red;
                Assert.Equal(Color.Red.ToArgb(), control.ForeColor.ToArgb());
                Assert.Equal(red, control.ForegroundColor);
                control.BackgroundColor = 0x00336699;
                Assert.Equal(Color.FromArgb(0x99, 0x66, 0x33).ToArgb(), control.BackColor.ToArgb());
                Assert.Equal(0x00336699, control.BackgroundColor);

                // These first raises happen before any handler is attached, so after the second
                // pair each count is exactly 1.
                Raise(control, "OnClick", EventArgs.Empty);
                Raise(control, "OnDoubleClick", EventArgs.Empty);
                int clicks = 0, doubleClicks = 0;
                control.Click += () => clicks++;
                control.DblClick += () => doubleClicks++;
                Raise(control, "OnClick", EventArgs.Empty);
                Raise(control, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(1, clicks);
                Assert.Equal(1, doubleClicks);
            }
        }

        [Fact]
        public void FocusLeavingAChildRaisesValidation()
        {
            var control = new C1PrintControl();
            var events = new System.Collections.Generic.List<string>();
            bool cancel = false;
            control.Leave += (s, e) => events.Add("Leave");
            control.Validating += (s, e) => { events.Add("Validating"); e.Cancel = cancel; };
            control.Validated += (s, e) => events.Add("Validated");

            // Focus lost by a child, here the preview, makes the control raise Leave, Validating
            // and Validated, in that order.
            Raise(control.C1PrintPreview, "OnLostFocus", EventArgs.Empty);
            Assert.Equal(new[] { "Leave", "Validating", "Validated" }, events);

            events.Clear();
            cancel = true;
            // With Cancel set in Validating, Validated is not raised.
            Raise(control.C1PrintPreview.ToolBars.File, "OnLostFocus", EventArgs.Empty);
            Assert.Equal(new[] { "Leave", "Validating" }, events);

            // The fonts outlive focus leaving: a document built afterwards still renders with them.
            BuildDocument(control);
            var texts = control.C1PrintPreview.Document.Body.Children.OfType<RenderText>();
            // Only texts given a font of their own are checked.
            Assert.All(texts.Where(t => t.Style.Font != null), t => Assert.True(t.Style.Font.GetHeight() > 0));
            control.Dispose();
        }
    }
}
