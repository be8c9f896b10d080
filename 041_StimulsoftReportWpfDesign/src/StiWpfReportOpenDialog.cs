/*
 * Loads a report into the WPF designer from a file picked in a dialog, from a given path or from a
 * cloud load result. Each public OpenReport overload clears undo history, then lets the global
 * LoadingReportInDesigner event claim the load, and otherwise calls OpenReportInternal. Exceptions
 * are shown instead of thrown. A finally block reconnects and rebuilds whatever report the
 * designer then holds, and LoadedReportInDesigner is raised only on success. The internal
 * overloads may ask for a password for .mrx/encrypted content, load into a fresh StiReport, and
 * reject reports with dashboards. Then they sort pages, apply styles, select the first page and
 * set the file name or the modified flag.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.WpfDesign.Designer;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiLoadPasswordWindow = ObtaFen.Password.StiCloudLoadPasswordWindow;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Static class for opening of report in the Stimulsoft WPF designer.
    /// </summary>
    public static class StiWpfReportOpenDialog
    {
        #region Methods.Open
        /// <summary>
        /// Opens the report in the Stimulsoft WPF designer through standard dialog.
        /// </summary>
        public static bool OpenReport(StiWpfDesignerControl designer)
        {
            if (designer == null) return false;
            bool reportLoaded = false;

            try
            {
                // Opening goes ahead only when TestReportSave returns false. If it returns true,
                // nothing is loaded and false is returned, though the finally block still rebuilds
                // the current report.
                bool saved = designer.TestReportSave();
                if (saved == false)
                {
                    if (designer.UndoRedo != null) designer.UndoRedo.Clear();

                    // A true result means a global handler has taken over the load. The dialog is
                    // skipped, reportLoaded stays false, and so the loaded event is not raised.
                    bool ret = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                    if (ret == false)
                    {
                        using (var openFileDialog = new OpenFileDialog())
                        {
                            // The initial folder comes first from
                            // StiOptions.Designer.ReportSaveLoadPath, then from the
                            // StiDesigner/ReportSaveLoadPath settings value. It is applied only if
                            // it names an existing directory.
                            StiSettings.Load();
                            string reportSaveLoadPath = StiOptions.Designer.ReportSaveLoadPath;

                            if (string.IsNullOrEmpty(reportSaveLoadPath))
                                reportSaveLoadPath = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);

                            if (!string.IsNullOrEmpty(reportSaveLoadPath) && Directory.Exists(reportSaveLoadPath))
                                openFileDialog.InitialDirectory = reportSaveLoadPath;

                            openFileDialog.Filter = StiSLService.GetReportFilters(StiSLActions.Open);
                            openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
                            openFileDialog.RestoreDirectory = true;

                            // An OK result with an empty file name is treated like a cancel.
                            if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                                reportLoaded = OpenReportInternal(designer, openFileDialog.FileName);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                StiWpfExceptionProvider.Show(e1);
            }
            finally
            {
                #region Build Report At Last
                // This runs after success, cancel or exception alike, so an unchanged existing
                // report is also reconnected to its dictionary, rebuilt and has its rulers
                // redrawn.
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
                #endregion
            }

            if (reportLoaded) StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return reportLoaded;
        }

        /// <summary>
        /// Opens the report in the Stimulsoft WPF designer with a specified path.
        /// </summary>
        /// <param name="designer">Designer.</param>
        /// <param name="path">Path to report file.</param>
        public static bool OpenReport(StiWpfDesignerControl designer, string path)
        {
            if (designer == null) return false;
            bool reportLoaded = false;

            try
            {
                if (designer.UndoRedo != null) designer.UndoRedo.Clear();

                var ret = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                if (ret == false)
                {
                    reportLoaded = OpenReportInternal(designer, path);

                    #region StiRecent.AddLocalFile
                    // The path is added to recent files whenever OpenReportInternal returns
                    // without throwing, including when it returns false.
                    StiRecent.Current.AddLocalFile(path, false, true, true);
                    #endregion
                }
            }
            catch (Exception e1)
            {
                StiWpfExceptionProvider.Show(e1);
            }
            finally
            {
                #region Build Report At Last
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
                #endregion
            }

            if (reportLoaded) StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return reportLoaded;
        }

        /// <summary>
        /// Opens the report in the Stimulsoft WPF designer with a specified loadResult.
        /// </summary>
        /// <param name="designer">Designer.</param>
        /// <param name="loadResult">The loadResult from the cloud server.</param>
        public static bool OpenReport(StiWpfDesignerControl designer, StiLoadResult loadResult)
        {
            if (designer == null) return false;
            bool reportLoaded = false;

            try
            {
                if (designer.UndoRedo != null) designer.UndoRedo.Clear();

                var ret = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                if (ret == false)
                {
                    reportLoaded = OpenReportInternal(designer, loadResult);
                }
            }
            catch (Exception e1)
            {
                StiWpfExceptionProvider.Show(e1);
            }
            finally
            {
                #region Build Report At Last
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
                #endregion
            }

            if (reportLoaded) StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return reportLoaded;
        }
        #endregion

        #region Methods.Internal
        /// <summary>
        /// The extension test compares the last four characters exactly with ".mrx". For example,
        /// "a.mrx" asks for a password but "a.MRX" does not.
        /// </summary>
        public static bool OpenReportInternal(StiWpfDesignerControl designer, string fileName)
        {
            var password = string.Empty;

            if (fileName.Substring(fileName.Length - 4, 4) == ".mrx")
            {
                // Cancelling the password window returns false before any settings or designer
                // state change.
                var form = new StiLoadPasswordWindow {FileName = fileName, Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer)};
                if (form.ShowDialog() == true)
                    password = form.Password;

                else return false;
            }

            // When no folder is configured in options, the opened file's directory is saved to
            // settings. The dialog overload reads it back as its initial directory next time.
            string reportSaveLoadPath = StiOptions.Designer.ReportSaveLoadPath;
            if (string.IsNullOrEmpty(reportSaveLoadPath))
            {
                StiSettings.Load();
                StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(fileName));
                StiSettings.Save();
            }

            // If the designer has no report yet, the fresh, still-empty report is assigned at
            // once, so designer.Report is non-null while loading.
            var report = new StiReport();
            if (designer != null && designer.Report == null)
                designer.Report = report;

            if (designer.Report != null)
                designer.Report.CurrentPage = 0;

            try
            {
                bool isMrxFile = fileName.Substring(fileName.Length - 4, 4) == ".mrx";
                if (isMrxFile)
                    report.LoadEncryptedReport(fileName, password);

                else
                    report.Load(fileName);

                // The save format is derived from the loaded report and from whether it was read
                // as encrypted. The previous report's Tag is copied so it survives the swap.
                report.SaveFormat = Report.SaveLoad.StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, isMrxFile);
                if (designer.Report != null) report.Tag = designer.Report.Tag;

                // The dashboard check comes after loading. The catch below shows the not-supported
                // window and returns false. The designer keeps its previous report, or keeps the
                // fresh report assigned above if it had none.
                if (report.ContainsDashboard)
                    throw new StiDashboardNotSupportedException();

                // Assigning null first makes the next assignment a real change even when this same
                // report object was already assigned above.
                designer.Report = null;
                designer.Report = report;
                designer.Report.CurrentPage = 0;
            }
            catch(StiDashboardNotSupportedException)
            {
                StiDashboardNotSupportedWindow.Run(designer);
                return false;
            }

            // It sorts pages by priority, applies styles and clears undo again, then selects
            // Pages[0] so the designer starts on the first page.
            report.Pages.SortByPriority();
            report.ApplyStyles();
            if (designer.UndoRedo != null) designer.UndoRedo.Clear();
            report.ResetSelection();
            report.Pages[0].Select();

            // If the designer may change the file name, it takes the opened path. Otherwise the
            // report is marked modified instead.
            if (StiOptions.Designer.CanDesignerChangeReportFileName)
                designer.ReportFileName = fileName;
            else
                report.IsModified = true;

            designer.ReportNeverSaved = false;
            designer.Report = report;

            return true;
        }

        /// <summary>
        /// In this variant, content is treated as encrypted when it is longer than 3 bytes and
        /// starts with the bytes 'm','r','x'. The password prompt and the file name use
        /// loadResult.Name. Unlike the file overload, it does not update the saved folder setting.
        /// The remaining steps match the file overload.
        /// </summary>
        public static bool OpenReportInternal(StiWpfDesignerControl designer, StiLoadResult loadResult)
        {
            var password = string.Empty;
            var isMrxFile = false;

            var content = loadResult.Content;
            if (content.Length > 3 && content[0] == (byte)'m' && content[1] == (byte)'r' && content[2] == (byte)'x')
            {
                isMrxFile = true;
                var form = new StiLoadPasswordWindow {FileName = loadResult.Name, Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer)};
                if (form.ShowDialog() == true)
                    password = form.Password;

                else return false;
            }

            var report = new StiReport();
            if (designer != null && designer.Report == null)
                designer.Report = report;

            if (designer.Report != null)
                designer.Report.CurrentPage = 0;

            try
            {
                if (isMrxFile)
                    report.LoadEncryptedReport(content, password);

                else
                    report.Load(content);

                report.SaveFormat = Report.SaveLoad.StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, isMrxFile);
                if (designer.Report != null) report.Tag = designer.Report.Tag;

                if (report.ContainsDashboard)
                    throw new StiDashboardNotSupportedException();

                designer.Report = null;
                designer.Report = report;
                designer.Report.CurrentPage = 0;
            }
            catch (StiDashboardNotSupportedException)
            {
                StiDashboardNotSupportedWindow.Run(designer);
                return false;
            }

            report.Pages.SortByPriority();
            report.ApplyStyles();
            if (designer.UndoRedo != null) designer.UndoRedo.Clear();
            report.ResetSelection();
            report.Pages[0].Select();

            if (StiOptions.Designer.CanDesignerChangeReportFileName)
                designer.ReportFileName = loadResult.Name;
            else
                report.IsModified = true;

            designer.ReportNeverSaved = false;
            designer.Report = report;

            return true;
        }
        #endregion
    }
}
