using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Interaction;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class InteractionEditorTests
    {
        /// <summary>
        /// The interaction editor's cross-header tab switches on the collapsing of a cross-tab's row header,
        /// which the report keeps in its .mrt.
        /// </summary>
        [Fact]
        public void TheCrossHeaderTabMakesTheRowHeaderCollapsibleAndTheMrtKeepsIt()
        {
            var report = new StiReport();
            var crossTab = new StiCrossTab(new RectangleD(0, 0, 400, 100)) { Name = "CrossTab1" };
            var row = new StiCrossRow { Name = "Row", Value = new StiExpression("{Sales.Region}") };
            crossTab.Components.Add(row);
            report.Pages[0].Components.Add(crossTab);

            var interaction = Assert.IsType<StiCrossHeaderInteraction>(row.Interaction);
            using (var tab = new StiInteractionCrossHeaderCollapsingControl(row, interaction))
            {
                var checkBox = (CheckBox)typeof(StiInteractionCrossHeaderCollapsingControl)
                    .GetField("checkBoxCollapsingEnabled", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tab);
                Assert.False(checkBox.Checked);
                checkBox.Checked = true;
                tab.Save();
            }
            Assert.True(interaction.CollapsingEnabled);

            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            var loadedRow = (StiCrossRow)loaded.GetComponentByName("Row");
            Assert.True(Assert.IsType<StiCrossHeaderInteraction>(loadedRow.Interaction).CollapsingEnabled);
        }
    }
}
