using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.SaveLoad;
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

        /// <summary>
        /// The options form's drop-downs and check boxes show the settings the designer reads (the designer's options,
        /// the report's default save format, the settings file) and OK writes the changed ones back; the second row of
        /// a two-row group (Request Changes) lies within its group.
        /// </summary>
        [Fact]
        public void TheOptionsFormShowsAndWritesBackItsOtherSettings()
        {
            StiOptions.Designer.CompilationAccess = StiCompilationAccess.Ask;
            try
            {
                Run(new StiReport(), designer => StiActions.MainMenu.InvokeOptions(designer), new Dictionary<string, Action<Form>>
                {
                    ["StiOptionsForm"] = form =>
                    {
                        var compilationAccess = Field<StiComboBox>(form, "comboBoxCompilationAccess");
                        var saveFormat = Field<StiComboBox>(form, "comboBoxDefaultSaveFormat");
                        var storeUserName = Field<StiCheckBox>(form, "checkBoxStoreUserNameInReportAuthor");
                        var showDialogForms = Field<StiCheckBox>(form, "checkBoxShowDialogForms");
                        var requestChanges = Field<Control>(form, "panelRequestChanges");
                        Field<StiTabControl>(form, "TabControl").SelectedTab = Field<StiTabPage>(form, "pageSaving");
                        Application.DoEvents();
                        Assert.InRange(requestChanges.Bottom, 0, requestChanges.Parent.ClientSize.Height);
                        Assert.Equal(4, compilationAccess.Items.Count);
                        Assert.Equal(2, compilationAccess.SelectedIndex);
                        Assert.Equal(0, saveFormat.SelectedIndex);
                        Assert.True(storeUserName.Checked);
                        Assert.False(showDialogForms.Checked);

                        compilationAccess.SelectedIndex = 3;
                        saveFormat.SelectedIndex = 2;
                        storeUserName.Checked = false;
                        showDialogForms.Checked = true;
                        form.AcceptButton.PerformClick();
                    }
                }, designer =>
                {
                    Assert.Equal(StiCompilationAccess.Deny, StiOptions.Designer.CompilationAccess);
                    Assert.False(StiOptions.Designer.StoreUserNameInReportAuthor);
                    Assert.Equal(StiReportSaveFormatId.PackedTemplate, designer.Report.Info.DefaultSaveFormat);

                    StiSettings.Load();
                    Assert.True(StiSettings.GetBool("Designer", "ShowDialogFormsV1", false));
                    Assert.Equal(StiReportSaveFormatId.PackedTemplate, (StiReportSaveFormatId)StiSettings.Get("StiDesigner", "DefaultSaveFormat", StiReportSaveFormatId.XmlTemplate));
                });
            }
            finally
            {
                StiOptions.Designer.CompilationAccess = StiCompilationAccess.Allow;
                StiOptions.Designer.StoreUserNameInReportAuthor = true;
                StiSettings.Load();
                StiSettings.Set("Designer", "ShowDialogFormsV1", false);
                StiSettings.Set("StiDesigner", "DefaultSaveFormat", StiReportSaveFormatId.XmlTemplate);
                StiSettings.Save();
            }
        }
    }
}
