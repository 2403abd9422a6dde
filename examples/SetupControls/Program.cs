/*
 * Builds one setup window: opens the MSI package that lies beside the executable, adds one sample
 * prerequisite to the prerequisite manager, then stacks a prerequisite list, a disk cost box and a
 * SQL Server selector in a one-column table layout. The list also carries one custom check,
 * answered by its Check handler. The MSI connection is opened before the form's title reads the
 * ProductName property and is closed once the message loop ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SharpSetup.Base;
using SharpSetup.Prerequisites.Base;
using SharpSetup.UI.Controls;

namespace SetupControls
{
    /// <summary>
    /// A setup screen with the prerequisite list, the disk cost box and the SQL Server selector, on a
    /// sample package.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// A prerequisite that always reports it will be installed and whose prepare, download and
        /// install steps do nothing.
        /// </summary>
        class SampleRuntime : PrerequisiteBase
        {
            public SampleRuntime() { Initialize(new PrerequisiteConfiguration { Name = "runtime" }); }
            public override string Name { get { return "Sample runtime"; } }
            public override PrerequisiteStatus GetStatus()
            {
                return new PrerequisiteStatus { Type = PrerequisiteStatusType.WillBeInstalled, Description = "Sample runtime will be installed." };
            }
            public override void Prepare() { }
            public override void Download() { }
            public override void Install() { }
        }

        [STAThread]
        static void Main()
        {
            MsiConnection.Instance.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.msi"));
            PrerequisiteManager.Instance.Prerequisites.Add(new SampleRuntime());

            var form = new Form { Text = MsiConnection.Instance.GetProperty("ProductName") + " setup", Width = 520, Height = 720 };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1 };
            form.Controls.Add(layout);

            var prerequisites = new PrerequisiteList { Dock = DockStyle.Fill, Height = 150 };
            prerequisites.CheckItems.Add(new PrerequisiteCheckItem { Id = "memory", Title = "Enough memory" });
            // Only the memory item is answered; any other id leaves the event arguments as they
            // were.
            prerequisites.Check += (sender, e) =>
            {
                if (e.Id == "memory")
                {
                    e.Status = PrerequisiteCheckStatus.Ok;
                    e.Message = "Enough memory is available.";
                }
            };
            layout.Controls.Add(prerequisites);
            layout.Controls.Add(new SimpleDiskCostBox { Dock = DockStyle.Fill });
            layout.Controls.Add(new SqlServerSelector { Dock = DockStyle.Fill, Height = 230 });

            // Checking starts once the window is on screen rather than while the controls are
            // built.
            form.Shown += (sender, e) => prerequisites.Start();
            Application.Run(form);
            // Runs after Application.Run returns, that is, after the form is closed.
            MsiConnection.Instance.Close();
        }
    }
}
