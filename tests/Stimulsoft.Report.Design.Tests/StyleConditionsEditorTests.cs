using System;
using System.Reflection;
using Stimulsoft.Report.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class StyleConditionsEditorTests
    {
        private static void Invoke(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { form, EventArgs.Empty });
        }

        /// <summary>
        /// The style conditions editor adds a condition to a report style (through StiBaseStyle.Conditions); the .mrt
        /// keeps it, and a style of another kind writes no conditions.
        /// </summary>
        [Fact]
        public void TheEditorAddsAConditionToAStyleAndTheMrtKeepsIt()
        {
            var report = new StiReport();
            StiBaseStyle style = new StiStyle { Name = "Highlight" };
            report.Styles.Add(style);
            report.Styles.Add(new StiChartStyle { Name = "Chart1" });

            using (var form = new StiStyleConditionsEditorForm(style))
            {
                Invoke(form, "ButtonAddLevel_Click");
                Invoke(form, "This_OkClick");
            }

            var condition = Assert.Single(style.Conditions);
            Assert.Equal(StiStyleConditionType.Placement, condition.Type);
            Assert.Equal(StiStyleComponentType.Text, condition.ComponentType);

            var text = report.SaveToString();
            var loaded = new StiReport();
            loaded.LoadFromString(text);
            var loadedCondition = Assert.Single(((StiStyle)loaded.Styles["Highlight"]).Conditions);
            Assert.Equal(StiStyleConditionType.Placement, loadedCondition.Type);
            var chartStyle = text.Substring(text.IndexOf("StiChartStyle, Stimulsoft.Report"));
            Assert.DoesNotContain("<Conditions", chartStyle.Substring(0, chartStyle.IndexOf("</Styles>")));
        }
    }
}
