/*
 * Tests of the disk cost box, which shows a drive, its total and free space, the space a package
 * needs and what remains, taking its input from the session properties PrimaryVolumePath and
 * PrimaryVolumeSpaceRequired. Displayed sizes are turned back into bytes and checked to within one
 * percent of the DriveInfo figures. The session is closed in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SharpSetup.Base;
using SharpSetup.UI.Controls;
using Xunit;

namespace Tests.UIControls
{
    public class SimpleDiskCostBoxTests
    {
        /// <summary>
        /// The labels that hold figures, as opposed to their captions.
        /// </summary>
        static readonly string[] AmountLabels = { "lblDiskNameActual", "lblSpaceTotalAmount", "lblSpaceFreeAmount", "lblSpaceRequiredAmount", "lblSpaceRemainsAmount" };

        static string Text(Control box, string label)
        {
            // Single fails the lookup when a label name is absent or appears twice.
            return box.Controls.Find(label, true).Single().Text;
        }

        /// <summary>"1.5 GB" as bytes.</summary>
        static double Bytes(string text)
        {
            var parts = text.Split(' ');
            // The unit's index is the power of 1024, so "1.5 MB" is 1.5 × 1024² = 1572864 bytes;
            // an unknown unit fails the assertion.
            int power = Array.IndexOf(new[] { "B", "KB", "MB", "GB", "TB" }, parts[1]);
            Assert.True(power >= 0, text);
            return double.Parse(parts[0], CultureInfo.CurrentCulture) * Math.Pow(1024, power);
        }

        [Fact]
        public void BoxShowsTheDriveAndPackageFiguresAndFollowsChanges()
        {
            var connection = MsiConnection.Instance;
            // The required amount reads as 512-byte blocks: 2048 shows as 1 MB, and the 3072 set
            // below shows as 1.5 MB.
            connection.Open(Stores.Package("PrimaryVolumePath=/", "PrimaryVolumeSpaceRequired=2048"));
            try
            {
                using (var form = new Form())
                {
                    var box = new SimpleDiskCostBox();
                    form.Controls.Add(box);
                    form.Show();
                    var drive = new DriveInfo("/");

                    Assert.Equal(drive.Name, Text(box, "lblDiskNameActual"));
                    Assert.InRange(Bytes(Text(box, "lblSpaceTotalAmount")), drive.TotalSize * 0.99, drive.TotalSize * 1.01);
                    Assert.InRange(Bytes(Text(box, "lblSpaceFreeAmount")), drive.AvailableFreeSpace * 0.99, drive.AvailableFreeSpace * 1.01);
                    Assert.Equal("1 MB", Text(box, "lblSpaceRequiredAmount"));
                    // The remaining space is the free space minus the required 1 MB.
                    double remains = drive.AvailableFreeSpace - 1024 * 1024;
                    Assert.InRange(Bytes(Text(box, "lblSpaceRemainsAmount")), remains * 0.99, remains * 1.01);

                    // The box follows a property change on the session without any call on the
                    // box.
                    connection.SetProperty("PrimaryVolumeSpaceRequired", "3072");
                    Assert.Equal("1.5 MB", Text(box, "lblSpaceRequiredAmount"));

                    // A path whose drive does not exist here leaves the earlier drive name on
                    // display and the required amount unchanged.
                    connection.SetProperty("PrimaryVolumePath", @"Q:\");
                    Assert.Equal("1.5 MB", Text(box, "lblSpaceRequiredAmount"));
                    Assert.Equal(drive.Name, Text(box, "lblDiskNameActual"));

                    // Adding to InfoTypes limits the table to the chosen rows in the order added,
                    // required space and then disk name, each a caption and amount pair, which
                    // makes four controls.
                    box.InfoTypes.Add(DiskSpaceInfoType.DiskReq);
                    box.InfoTypes.Add(DiskSpaceInfoType.DiskName);
                    var table = (TableLayoutPanel)box.Controls[0].Controls[0];
                    Assert.Equal(4, table.Controls.Count);
                    Assert.Equal("lblSpaceRequired", table.GetControlFromPosition(0, 0).Name);
                    Assert.Equal("lblSpaceRequiredAmount", table.GetControlFromPosition(1, 0).Name);
                    Assert.Equal("lblDiskName", table.GetControlFromPosition(0, 1).Name);
                }
            }
            finally
            {
                connection.Close();
            }
        }

        [Fact]
        public void BoxStaysEmptyWithoutAnOpenSession()
        {
            // With the session closed every amount label is empty, while the captions keep their
            // text.
            MsiConnection.Instance.Close();
            using (var form = new Form())
            {
                var box = new SimpleDiskCostBox();
                form.Controls.Add(box);
                form.Show();
                Assert.All(AmountLabels, label => Assert.Equal("", Text(box, label)));
                Assert.Equal("Required space:", Text(box, "lblSpaceRequired"));
            }
        }
    }
}
