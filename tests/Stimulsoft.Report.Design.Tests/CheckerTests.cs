using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Check;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class CheckerTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// Clearing a status group in the checker's settings switches its checks off: the check of a report no
        /// longer lists a sub-report without its page; ticking it again lists it.
        /// </summary>
        [Fact]
        public void ASwitchedOffGroupIsNotChecked()
        {
            var report = new StiReport();
            report.Pages[0].Components.Add(new StiSubReport { Name = "SubReport1" });

            using (var form = new StiCheckSettingsForm())
            {
                form.Show();
                var tree = Field<TreeView>(form, "tvChecks");
                var errors = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "Error Messages");
                Assert.Contains(errors.Nodes.Cast<TreeNode>(), n => n.Tag is StiSubReportPageZeroCheck);

                try
                {
                    errors.Checked = false;
                    Assert.DoesNotContain(new StiCheckEngine().CheckReport(report), c => c is StiSubReportPageZeroCheck);
                }
                finally
                {
                    errors.Checked = true;
                }
                Assert.Contains(new StiCheckEngine().CheckReport(report), c => c is StiSubReportPageZeroCheck);
            }
        }
    }
}
