/*
 * Tests of the prerequisite list control. It builds rows from the visible registered prerequisites
 * followed by its own check items, runs the checks when started, and reports an overall status.
 * Row contents are read through the grid's BindingList data source. The Check handler answers two
 * of the three custom items, so the third stays Unknown. Window messages are pumped with
 * Ui.PumpUntil while waiting for results.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SharpSetup.Base;
using SharpSetup.Prerequisites.Base;
using SharpSetup.UI.Controls;
using Xunit;

namespace Tests.UIControls
{
    public class PrerequisiteListTests
    {
        /// <summary>
        /// The handler sets a status only for disk and network, and network also carries a message;
        /// silent gets no answer.
        /// </summary>
        static PrerequisiteList NewList(Form form)
        {
            var list = new PrerequisiteList();
            list.CheckItems.Add(new PrerequisiteCheckItem { Id = "disk", Title = "Disk space" });
            list.CheckItems.Add(new PrerequisiteCheckItem { Id = "network", Title = "Network" });
            list.CheckItems.Add(new PrerequisiteCheckItem { Id = "silent", Title = "Unanswered" });
            list.Check += (sender, e) =>
            {
                if (e.Id == "disk") e.Status = PrerequisiteCheckStatus.Ok;
                if (e.Id == "network") { e.Status = PrerequisiteCheckStatus.Warning; e.Message = "Slow network"; }
            };
            form.Controls.Add(list);
            form.Show();
            return list;
        }

        static BindingList<PrerequisiteRow> Rows(PrerequisiteList list)
        {
            // The first child control is taken to be a DataGridView bound to a BindingList of
            // rows, and the casts fail if that layout differs.
            return (BindingList<PrerequisiteRow>)((DataGridView)list.Controls[0]).DataSource;
        }

        [Fact]
        public void CheckRunFillsEachRowAndFinishesWithTheOverallStatus()
        {
            // Prerequisites is the shared manager's list, so the two added here are removed in
            // finally.
            var prerequisites = PrerequisiteManager.Instance.Prerequisites;
            var runtime = new SamplePrerequisite("runtime", "Runtime", PrerequisiteStatusType.AlreadyInstalled) { SortOrder = 1 };
            // hidden is not visible, so it gets no row and its CannotBeInstalled status does not
            // raise the overall status to Error.
            var hidden = new SamplePrerequisite("hidden", "Hidden", PrerequisiteStatusType.CannotBeInstalled) { Visible = false };
            prerequisites.Add(runtime);
            prerequisites.Add(hidden);
            try
            {
                using (var form = new Form())
                {
                    var list = NewList(form);
                    int finished = 0;
                    list.Finish += (sender, e) => finished++;
                    var rows = Rows(list);
                    // The prerequisite row comes first, ahead of the check items in the order they
                    // were added.
                    Assert.Equal(new[] { "Runtime", "Disk space", "Network", "Unanswered" }, rows.Select(r => r.Title).ToArray());
                    Assert.Equal(PrerequisiteCheckStatus.NotChecked, list.Status);

                    list.Start();
                    // Waits up to ten seconds for Finish, then pumps another 0.3 s so that a
                    // second Finish would be counted.
                    Assert.True(Ui.PumpUntil(() => finished > 0));
                    Ui.PumpUntil(() => false, 0.3);

                    Assert.Equal(1, finished);
                    // The overall status folds the rows with updateStatus: Ok, Ok, Warning and
                    // Unknown give Warning, because Unknown does not change the total.
                    Assert.Equal(PrerequisiteCheckStatus.Warning, list.Status);
                    Assert.Equal(new[] { PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Warning, PrerequisiteCheckStatus.Unknown },
                        rows.Select(r => r.Status).ToArray());
                    // A prerequisite row's message is the description of its status.
                    Assert.Equal("Runtime checked", rows[0].Message);
                    Assert.Equal("Slow network", rows[2].Message);
                    // An unanswered item shows "Unknown" as its status link text.
                    Assert.Equal("Unknown", rows[3].StatusLink);
                }
            }
            finally
            {
                // Removal runs even when an assertion fails, so other tests do not see these
                // prerequisites.
                prerequisites.Remove(runtime);
                prerequisites.Remove(hidden);
            }
        }

        [Fact]
        public void ClearStopsTheRunningCheckAndResetsTheRows()
        {
            using (var form = new Form())
            {
                var list = NewList(form);
                int finished = 0;
                list.Finish += (sender, e) => finished++;

                list.Start();
                // Clear right after Start stops the run before Finish is raised.
                list.Clear();
                Ui.PumpUntil(() => false, 1);

                Assert.Equal(0, finished);
                // Only the three check items remain as rows, each reset to Unknown.
                Assert.Equal(3, Rows(list).Count);
                Assert.All(Rows(list), row => Assert.Equal(PrerequisiteCheckStatus.Unknown, row.Status));
            }
        }

        [Fact]
        public void OverallStatusRules()
        {
            // toStatus maps installed or not needed to Ok, will-install and missing-not-critical
            // to Warning, cannot-install to Error, and any other value, such as 99, to Unknown.
            Assert.Equal(PrerequisiteCheckStatus.Ok, PrerequisiteListHelper.toStatus(PrerequisiteStatusType.AlreadyInstalled));
            Assert.Equal(PrerequisiteCheckStatus.Ok, PrerequisiteListHelper.toStatus(PrerequisiteStatusType.InstallationNotNeeded));
            Assert.Equal(PrerequisiteCheckStatus.Warning, PrerequisiteListHelper.toStatus(PrerequisiteStatusType.WillBeInstalled));
            Assert.Equal(PrerequisiteCheckStatus.Warning, PrerequisiteListHelper.toStatus(PrerequisiteStatusType.MissingNotCritical));
            Assert.Equal(PrerequisiteCheckStatus.Error, PrerequisiteListHelper.toStatus(PrerequisiteStatusType.CannotBeInstalled));
            Assert.Equal(PrerequisiteCheckStatus.Unknown, PrerequisiteListHelper.toStatus((PrerequisiteStatusType)99));

            var total = PrerequisiteCheckStatus.Ok;
            var steps = new[] {
                PrerequisiteCheckStatus.Unknown, PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Warning,
                PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Error, PrerequisiteCheckStatus.Warning };
            // updateStatus keeps the worse of the running total and the new step and ignores
            // Unknown, so the totals run Ok, Ok, Warning, Warning, Error, Error, and a later
            // Warning does not lower an Error.
            var seen = steps.Select(step => total = PrerequisiteListHelper.updateStatus(total, step)).ToArray();
            Assert.Equal(new[] {
                PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Ok, PrerequisiteCheckStatus.Warning,
                PrerequisiteCheckStatus.Warning, PrerequisiteCheckStatus.Error, PrerequisiteCheckStatus.Error }, seen);
        }
    }
}
