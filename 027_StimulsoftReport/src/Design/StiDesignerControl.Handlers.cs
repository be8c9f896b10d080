using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Check;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The handlers of the controls of the designer control: the tabs of the pages and their context menu, the
    /// status bar (unit, report checker, zoom), the auto save timer and the subscription panel.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Handlers.Control
        private void This_Load(object sender, EventArgs e)
        {
            // The layout of the panels that the designer saved is read back once the window shows (the main menu
            // keeps its shown state, which a control that is not shown yet does not tell).
            DesignerConfig?.LoadLayout();
            SetAutoSaveMode();
            InvokeBuidingToolbox();
            UpdateCheckHelperButton();

            // Once the window is shown: the wizard that the start names ("-runwizard=") runs once, and a style file
            // given to the start (".sts") opens the style designer.
            BeginInvoke(() =>
            {
                var wizardType = StiOptions.Designer.RunSpecificWizardAfterLoad;
                StiOptions.Designer.RunSpecificWizardAfterLoad = null;
                var newReport = StiDesignerOptions.Wizards.FirstOrDefault(w => w.GetType().FullName == wizardType)?.CreateReport(Report);
                if (newReport != null) StiActions.MainMenu.InvokeRegNewReport(this, newReport);

                if (StiOptions.Designer.ShowDesignerInStylesMode) StiActions.Style.InvokeStyleDesigner(this);
            });
        }

        private void TimerAutoSave_Tick(object sender, EventArgs e)
        {
            // Only a changed report that has a file is saved by the timer.
            if (report == null || !report.IsModified || ReportNeverSaved || LockReportPreview) return;

            StiActions.MainMenu.InvokeReportSave(this);
        }

        private void TabControl_SelectedTabChanged(object sender, StiTabPageChangedEventArgs e)
        {
            if (LockTabControlRefresh || report == null) return;

            var index = TabControl.SelectedTabIndex;
            var previousIndex = PreviousSelectedIndex;
            PreviousSelectedIndex = index;

            // Leaving the code tab takes its text into the script of the report.
            if (previousIndex != -1 && previousIndex == PageCodeIndex)
                Builder.GetCodeEditor()?.SaveScript();

            if (index == PagePreviewIndex)
            {
                Builder.GetPreviewControl()?.DoRefresh();
                return;
            }

            if (index == PageCodeIndex)
            {
                Builder.GetCodeEditor()?.LoadScript();
                return;
            }

            if (index >= 0 && index < report.Pages.Count)
            {
                report.CurrentPage = index;
                InvokeBuidingToolbox();
                AddSelectedToPropertyGrid();
                InvokeSelectedObjectsChanged();
                Refresh();
            }
        }
        #endregion

        #region Handlers.ContextMenu
        private void ContextMenuDesigner_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // The quick buttons of the selected component stand at the end of the menu of the page.
            cmDesigner.SubItems.Clear();
            var component = SelectedObject as StiComponent;
            if (component == null) return;

            foreach (var button in GetQuickButtons(component))
            {
                var item = new ButtonItem { Text = button.Name, Image = button.Image, Tag = button };
                item.Click += (s, a) => button.OnClick(this, Cursor.Position, component, this);
                cmDesigner.SubItems.Add(item);
            }
        }

        private void ContextMenuPage_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var page = report?.GetCurrentPage();
            var pageSelected = page != null && TabControl.SelectedTabIndex < report.Pages.Count;

            ciPageNew.Visible = StiOptions.Designer.TabsContextMenu.ShowPageNew;
            ciFormNew.Visible = StiOptions.Designer.TabsContextMenu.ShowFormNew;
            ciDashboardNew.Visible = StiOptions.Designer.TabsContextMenu.ShowDashboardNew && Stimulsoft.Report.Dashboard.StiDashboardDesignAssembly.IsAssemblyLoaded;
            ciScreenNew.Visible = StiOptions.Designer.TabsContextMenu.ShowScreenNew && App.StiAppDesignAssembly.IsAssemblyLoaded;
            ciPageViewQuery.Visible = false;

            ciPageDuplicate.Enabled = pageSelected;
            ciPageRename.Enabled = pageSelected;
            ciPageDelete.Enabled = pageSelected && report.Pages.Count > 1;
            ciPageMoveLeft.Enabled = pageSelected && report.CurrentPage > 0;
            ciPageMoveRight.Enabled = pageSelected && report.CurrentPage < report.Pages.Count - 1;
            ciPageSetup.Enabled = pageSelected;
            ciPageSave.Enabled = pageSelected;

            ciShowCodeTab.Visible = StiOptions.Designer.CodeTabVisible;
            ciShowCodeTab.Checked = PageCodeIndex != -1;
        }

        private void ContextMenuPage_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void OnPageNewClick(object sender, EventArgs e) => StiActions.MainMenu.InvokePageNew(this);

        private void OnDashboardNewClick(object sender, EventArgs e) => StiActions.MainMenu.InvokeDashboardNew(this);

        private void OnFormNewClick(object sender, EventArgs e) => StiActions.MainMenu.InvokeFormNew(this);

        private void OnScreenNewClick(object sender, EventArgs e) => StiActions.MainMenu.InvokeScreenNew(this);

        /// <summary>
        /// Puts a copy of the current page (with new names for it and its components) after it.
        /// </summary>
        private void OnPageDuplicateClick(object sender, EventArgs e)
        {
            try
            {
                var page = report.GetCurrentPage();
                if (page == null) return;

                UndoRedoSave(StiLocalization.Get("Buttons", "Duplicate"));

                var copy = (StiPage)page.Clone(true, true);
                copy.Report = report;
                copy.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(copy));
                foreach (StiComponent comp in copy.GetComponents())
                {
                    comp.Report = report;
                    comp.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(comp));
                }

                var index = report.CurrentPage + 1;
                report.Pages.Insert(index, copy);
                report.CurrentPage = index;
                Builder.BuildReport();
                TabControl.SelectedTabIndex = index;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void OnPageRenameClick(object sender, EventArgs e)
        {
            var page = report?.GetCurrentPage();
            if (page == null) return;

            using (var form = new StiPageRenameForm(page))
            {
                AddOwnedForm(form);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    report.IsModified = true;
                    Builder.RefreshPageNames();
                }
            }
        }

        private void OnPageDeleteClick(object sender, EventArgs e) => StiActions.MainMenu.InvokePageDelete(this);

        /// <summary>
        /// The query view of a dashboard comes from the dashboard designer, which this build does not hold; the
        /// item is not shown.
        /// </summary>
        private void OnPageViewQueryClick(object sender, EventArgs e)
        {
        }

        private void OnPageMoveLeftClick(object sender, EventArgs e) => MoveCurrentPage(-1);

        private void OnPageMoveRightClick(object sender, EventArgs e) => MoveCurrentPage(1);

        private void MoveCurrentPage(int offset)
        {
            var index = report.CurrentPage;
            var newIndex = index + offset;
            if (newIndex < 0 || newIndex >= report.Pages.Count) return;

            UndoRedoSave("Page Move");
            var page = report.Pages[index];
            report.Pages.Remove(page);
            report.Pages.Insert(newIndex, page);
            report.IsModified = true;
            report.CurrentPage = newIndex;

            Builder.BuildReport(false);
            TabControl.SelectedTabIndex = newIndex;
        }

        private void OnPageSetupClick(object sender, EventArgs e) => StiActions.MainMenu.InvokePageSetup(this);

        private void OnPageOpen_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokePageOpen(this);

        private void OnPageSave_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokePageSave(this);

        /// <summary>
        /// Shows or hides the code tab; the choice is kept in the settings.
        /// </summary>
        private void ButtonItemShowCodeTab_Click(object sender, EventArgs e)
        {
            var show = PageCodeIndex == -1;

            StiSettings.Load();
            StiSettings.Set("StiDesignerOptions", "ShowCodeTab", show);
            StiSettings.Save();

            Builder.BuildReport();
        }
        #endregion

        #region Handlers.StatusBar
        private void ButtonUnit_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var unit = report?.Unit;
            tbCentimeters.Checked = unit is StiCentimetersUnit;
            tbHundredthsOfInch.Checked = unit is StiHundredthsOfInchUnit;
            tbInches.Checked = unit is StiInchesUnit;
            tbMillimeters.Checked = unit is StiMillimetersUnit;
        }

        private void ButtonCentimeters_Click(object sender, EventArgs e) => SetReportUnit(StiReportUnitType.Centimeters);

        private void ButtonHundredthsOfInch_Click(object sender, EventArgs e) => SetReportUnit(StiReportUnitType.HundredthsOfInch);

        private void ButtonInches_Click(object sender, EventArgs e) => SetReportUnit(StiReportUnitType.Inches);

        private void ButtonMillimeters_Click(object sender, EventArgs e) => SetReportUnit(StiReportUnitType.Millimeters);

        /// <summary>
        /// Converts the report into the unit.
        /// </summary>
        private void SetReportUnit(StiReportUnitType unitType)
        {
            if (report == null || report.ReportUnit == unitType) return;

            UndoRedoSave(StiLocalization.Get("PropertyMain", "ReportUnit"));
            report.ReportUnit = unitType;
            report.IsModified = true;

            sbpUnit.Text = StiLocalization.Get("PropertyEnum", "StiReportUnitType" + unitType);
            Builder.BuildReport(true);
            InvokeSelectedObjectsChanged();
        }

        private void ButtonReportChecker_Click(object sender, EventArgs e)
        {
            try
            {
                StiReportChecker.RunReportChecker(report, true);
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        private void ButtonZoomPageWidth_Click(object sender, EventArgs e) => StiActions.Zoom.SetZoomPageWidth(this);

        private void ButtonZoomPageHeight_Click(object sender, EventArgs e) => StiActions.Zoom.SetZoomPageHeight(this);

        private void ButtonZoomOnePage_Click(object sender, EventArgs e) => StiActions.Zoom.SetZoomOnePage(this);

        private void ButtonZoom100_Click(object sender, EventArgs e) => StiActions.Zoom.SetZoom100(this);

        /// <summary>
        /// The slider sets the zoom after a short pause, so dragging it does not rebuild the page on every step.
        /// </summary>
        private void SliderZoom_ValueChanged(object sender, EventArgs e)
        {
            siZoom.Text = $"{siZoom.Value}%";
            timerZoomSlider.Stop();
            timerZoomSlider.Start();
        }

        private void TimerZoomSlider_Tick(object sender, EventArgs e)
        {
            timerZoomSlider.Stop();
            if (report != null && Math.Abs(report.Info.Zoom * 100 - siZoom.Value) > 0.5)
                SetZoom(siZoom.Value / 100d);
        }
        #endregion

        #region Handlers.Subscription
        private bool isMouseOverUpdateLicense;

        private void PanelUpdateLicense_Paint(object sender, PaintEventArgs e)
        {
            var rect = panelUpdateLicense.ClientRectangle;
            using (var brush = new SolidBrush(isMouseOverUpdateLicense ? StiUX.ButtonBackgroundMouseOver : StiUX.Background))
                e.Graphics.FillRectangle(brush, rect);

            TextRenderer.DrawText(e.Graphics, StiLocalization.Get("Notices", "ActivationLicenseIsNotCorrect"), Font, rect,
                StiUX.Foreground, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        private void PanelUpdateLicense_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseOverUpdateLicense) return;
            isMouseOverUpdateLicense = true;
            panelUpdateLicense.Invalidate();
        }

        private void PanelUpdateLicense_MouseLeave(object sender, EventArgs e)
        {
            isMouseOverUpdateLicense = false;
            panelUpdateLicense.Invalidate();
        }

        /// <summary>
        /// The banner of the subscription is closed by a click; nothing is bought or updated from here.
        /// </summary>
        private void PanelUpdateLicense_MouseClick(object sender, MouseEventArgs e)
        {
            panelUpdateLicense.Visible = false;
        }

        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            panelUpdateLicense.Visible = false;
        }
        #endregion
    }
}
