using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Xunit;

// The windows of the tests share the one message loop of the test thread: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Report.Design.Tests
{
    public class PageSetupTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        [Fact]
        public void OkWritesPaperColumnsAndWatermarkToThePage()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var width = page.PageWidth;
            var height = page.PageHeight;

            using (var form = new StiPageSetupForm(page, null, StiPageSetupForm.StiActiveTabIndex.WatermarkTab))
            {
                form.Show();
                Field<RadioButton>(form, "radioLandscape").Checked = true;
                Field<NumericUpDown>(form, "numericLeft").Value = 2;
                Field<NumericUpDown>(form, "numericColumns").Value = 2;
                Field<TextBox>(form, "textWatermark").Text = "Draft";
                Field<Button>(form, "buttonOk").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // Turning the paper swaps its sides.
            Assert.Equal(StiPageOrientation.Landscape, page.Orientation);
            Assert.Equal(height, page.PageWidth, 2);
            Assert.Equal(width, page.PageHeight, 2);
            Assert.Equal(2, page.Margins.Left, 2);
            Assert.Equal(2, page.Columns);
            Assert.Equal("Draft", page.Watermark.Text);
        }

        [Fact]
        public void MarginsWiderThanThePaperLeaveThePageAsItWas()
        {
            var report = new StiReport();
            var page = report.Pages[0];
            var margins = page.Margins.Left;

            using (var form = new StiPageSetupForm(page, null, StiPageSetupFormPagesSelection.All))
            {
                form.Show();
                Field<NumericUpDown>(form, "numericLeft").Value = (decimal)page.PageWidth;
                Field<NumericUpDown>(form, "numericColumns").Value = 3;
                Field<Button>(form, "buttonOk").PerformClick();

                Assert.Equal(DialogResult.None, form.DialogResult);
            }

            Assert.Equal(margins, page.Margins.Left, 2);
            Assert.Equal(0, page.Columns);
        }
    }
}
