/*
 * Gives report open dialogs shared steps for loading a report into the designer. These steps set
 * up a new report, refresh the designer view and keep track of the last folder used through
 * StiSettings. They also configure the open-file dialog, ask for a password and show taskbar
 * progress. Most helpers accept a null designer and skip the steps that need one.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Design
{
    public abstract class StiReportDialog
	{
        #region Methods
        /// <summary>
        /// A null designer (a report opened without one) skips the designer's steps.
        /// </summary>
        protected void ApplyNewReportLoading(StiDesignerControl designer, StiReport report, string name)
        {
            // Dictionary items are sorted, pages are ordered by priority and styles are applied
            // before the selection is reset. The inplace editor and the element action helper are
            // closed so none of them stays tied to the previous report.
            designer?.SortDictionaryItems();
            report.Pages.SortByPriority();            
            report.ApplyStyles();

            StiInplaceDesigner.Close(true);
            StiElementActionHelper.Hide();

            designer?.UndoRedo?.Clear();
            report.ResetSelection();
            // Selects the first page, so the report must have at least one page.
            report.Pages[0].Select();

            // When the designer may not change the report file name, the report is flagged as
            // modified instead.
            if (StiDesigner.CanDesignerChangeReportFileName)
            {
                if (designer != null) designer.ReportFileName = name;
            }
            else
            {
                report.IsModified = true;
            }

            if (designer != null) designer.ReportNeverSaved = false;
        }

        /// <summary>
        /// Rebuilds the report view, then the toolbox, then the rulers. The designer must not be
        /// null.
        /// </summary>
        protected void RefreshDesigner(StiDesignerControl designer)
        {
            designer.Builder.BuildReport(true);
            designer.InvokeBuidingToolbox();
            designer.Builder.InvalidateRulers();

        }

        protected void InitReportBefore(StiDesignerControl designer)
        {
            if (designer == null) return;

            // Ensures a report exists before it is reset to page 0 and the first tab and its cache
            // is cleaned.
            if (designer.Report == null) designer.Report = CreateNewReport();

            designer.Report.CurrentPage = 0;
            designer.TabControl.SelectedTabIndex = 0;
            StiCacheCleaner.Clean(designer.Report);
        }

        /// <summary>
        /// Reports that contain forms are handed to the separate form designer under the given
        /// name. A true result tells the caller not to load the report here.
        /// </summary>
        public static bool IsNeedToOpenFormDesigner(StiReport report, string name, IntPtr mainForm)
        {
            if (report.ContainsForm)
            {
                StiDesignerFormLauncher.RunDesigner(name, "", mainForm);
                return true;
            }
            return false;
        }

        protected void SaveReportSaveLoadPath(string fileName)
        {
            // A folder set in the designer options takes precedence, so the settings file is
            // updated only when that option is empty.
            if (string.IsNullOrEmpty(StiOptions.Designer.ReportSaveLoadPath))
            {
                StiSettings.Load();
                StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(fileName));
                StiSettings.Save();
            }
        }

        protected void InitOpenFileDialog(OpenFileDialog of)
        {
            InitReportSaveLoadPath(of);
            of.Filter = Stimulsoft.Report.SaveLoad.StiSLService.GetReportFilters(Stimulsoft.Report.SaveLoad.StiSLActions.Open);
            of.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
            of.RestoreDirectory = true;
        }

        /// <summary>
        /// Creates the report through the activator from the configured base type. The as cast
        /// yields null if that type is not a StiReport.
        /// </summary>
        protected StiReport CreateNewReport() => StiActivator.CreateObject(StiOptions.Engine.BaseReportType) as StiReport;

        protected void InitReportSaveLoadPath(OpenFileDialog of)
        {
            StiSettings.Load();
            var path = StiOptions.Designer.ReportSaveLoadPath;
            // The designer option is read first, and the saved setting is used only when the
            // option is empty.
            if (string.IsNullOrEmpty(path))
                path = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);

            // A stored folder that no longer exists is ignored, so the dialog opens in its default
            // location.
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                of.InitialDirectory = path;
            }
        }

        /// <summary>
        /// On OK, returns true and writes the entered password to key. On cancel, returns false and
        /// leaves key unchanged. With no designer the prompt has no owner window.
        /// </summary>
        protected bool CheckPassword(StiDesignerControl designer, string name, ref string key)
        {
            using (var loadForm = new StiLoadPasswordForm(name))
            {
                loadForm.StartPosition = FormStartPosition.CenterScreen;
                if (loadForm.ShowDialog(designer?.FindForm()) == DialogResult.OK)
                {
                    key = loadForm.Password;
                    return true;
                }
                else return false;
            }
        }

        protected void ShowTaskbarProgress(StiDesignerControl designer)
        {
            // The indeterminate state shows activity without a percentage. HideTaskbarProgress
            // removes it.
            Windows7Taskbar.ShowTaskbarProgress(designer?.FindForm(), Windows7Taskbar.ThumbnailProgressState.Indeterminate);
        }

        protected void HideTaskbarProgress()
        {
            Windows7Taskbar.HideTaskbarProgress();
        }        
        #endregion
    }
}
