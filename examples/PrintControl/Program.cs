using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Basler.C1PrintControlLibrary;

namespace PrintControl
{
    /// <summary>
    /// Does what a COM container does with the print control: registers it, places it in a window,
    /// builds a settings document through its COM interface, shows it and exports it to RTF.
    /// Arguments: the UI culture (en or ru) and the RTF file to write.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string culture = args.Length > 0 ? args[0] : "en";
            string rtfFile = Path.GetFullPath(args.Length > 1 ? args[1] : "settings.rtf");

            MethodInfo register = typeof(C1PrintControl).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(m => m.IsDefined(typeof(ComRegisterFunctionAttribute), false));
            register.Invoke(null, new object[] { typeof(C1PrintControl) });

            var form = new Form { Text = "Camera settings", Width = 700, Height = 600 };
            var control = new C1PrintControl { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            form.Shown += (sender, e) =>
            {
                C1PrintControl._C1PrintControl com = control;
                com.SetThreadCulture(culture);
                com.StartDoc();
                com.AddDocumentHeader("Camera settings");
                com.AddSectionHeader("Acquisition");
                com.addSettingDescription("Exposure time in microseconds");
                com.AddSetting("ExposureTime = 5000");
                com.AddBlankLine();
                com.StartTable();
                com.AddTableRow("Gain", "12 dB");
                com.AddTableRow("Gamma", "1.0");
                com.EndTable("4cm");
                com.EndDoc();
                com.ExportToRTFFile(rtfFile);
                Console.WriteLine("Exported " + rtfFile);
            };
            Application.Run(form);
        }
    }
}
