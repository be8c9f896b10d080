using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Xunit;
using static Stimulsoft.Report.Design.Tests.DesignerDialogs;

namespace Stimulsoft.Report.Design.Tests
{
    public class StyleDesignerTests
    {
        /// <summary>
        /// A .sts opened as the designer's start opens it (its styles loaded into the report), the style designer of
        /// the designer window lists them; OK applies them to the report: a text of the style takes its color.
        /// </summary>
        [Fact]
        public void AStylesFileOpenedInTheStyleDesignerIsAppliedToTheReport()
        {
            var path = Path.Combine(Path.GetTempPath(), "StyleDesignerTests.sts");
            var styles = new StiStylesCollection();
            styles.Add(new StiStyle("Title") { TextBrush = new StiSolidBrush(Color.Red) });
            new StiStylesSheet(styles).Save(path);

            var report = new StiReport();
            report.Styles.Load(path);
            var text = new StiText(new RectangleD(0, 0, 3, 1)) { Name = "Heading", ComponentStyle = "Title" };
            report.Pages[0].Components.Add(text);

            Form styleDesigner = null;
            Run(report, designer =>
            {
                StiActions.Style.InvokeStyleDesigner(designer);
                styleDesigner = Application.OpenForms.OfType<StiStyleDesigner>().Single();
            }, new Dictionary<string, Action<Form>>(), designer =>
            {
                Assert.Equal(new[] { "Title" }, ((StiStyleDesigner)styleDesigner).HashAllStyles.Select(s => s.Name));
                Field<Button>(styleDesigner, "btOk").PerformClick();
                Application.DoEvents();
                Assert.Equal(Color.Red.ToArgb(), ((StiSolidBrush)((StiText)designer.Report.GetComponentByName("Heading")).TextBrush).Color.ToArgb());
            });
            File.Delete(path);
        }
    }
}
