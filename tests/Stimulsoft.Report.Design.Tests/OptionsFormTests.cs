using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static Stimulsoft.Report.Design.Tests.DesignerDialogs;

namespace Stimulsoft.Report.Design.Tests
{
    public class OptionsFormTests
    {
        /// <summary>
        /// The designer's options form (the main menu's Options): the grid switched off and its size changed are the
        /// report's designer settings after OK and are kept in the designer's settings, and a
        /// designer made afterwards reads them back.
        /// </summary>
        [Fact]
        public void TheOptionsFormSavesTheDesignersOptions()
        {
            var report = new StiReport();
            try
            {
                Run(report, designer => StiActions.MainMenu.InvokeOptions(designer), new Dictionary<string, Action<Form>>
                {
                    ["StiOptionsForm"] = form =>
                    {
                        var showGrid = Field<Control>(form, "checkBoxShowGrid");
                        showGrid.GetType().GetProperty("Checked").SetValue(showGrid, false);
                        Field<Control>(form, "textBoxCentimetres").Text = 0.5.ToString();
                        form.AcceptButton.PerformClick();
                    }
                }, designer =>
                {
                    Assert.False(designer.Report.Info.ShowGrid);
                    Assert.Equal(0.5, designer.Report.Info.GridSizeCentimetres);

                    StiSettings.Load();
                    Assert.False(StiSettings.GetBool("StiDesigner", "ShowGrid", true));
                    Assert.Equal(0.5, StiSettings.GetDouble("StiDesigner", "GridSizeCentimetres", 0));
                });

                // A designer made afterwards reads the saved options back into its report.
                using (var form = new StiRibbonDesigner(new StiReport()))
                {
                    var info = ((StiDesignerControl)form.DesignerControl).Report.Info;
                    Assert.False(info.ShowGrid);
                    Assert.Equal(0.5, info.GridSizeCentimetres);
                }
            }
            finally
            {
                StiSettings.Load();
                StiSettings.Set("StiDesigner", "ShowGrid", true);
                StiSettings.Set("StiDesigner", "GridSizeCentimetres", 0.2);
                StiSettings.Save();
            }
        }
    }
}
