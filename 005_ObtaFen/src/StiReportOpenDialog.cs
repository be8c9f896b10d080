/*
 * Loads a report into the designer, either from a file path or from bytes already held in a load
 * result. Each public OpenReport clears undo history and raises a loading event that can cancel
 * the load. It then calls the matching OpenReportInternal, sets the window title and shows any
 * exception. A finally block reconnects and rebuilds whatever report the designer holds, and the
 * loaded event fires only on success. OpenReportInternal asks for a password when the content is
 * encrypted, loads into a new report and rejects dashboards or a disallowed compilation mode. It
 * then installs the report, sorts its pages, applies styles, selects the first page and records
 * the file name.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Server;
using ObtaFen;
using ObtaFen.Password;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using System;
using System.IO;
using System.Windows;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiLoadPasswordWindow = ObtaFen.Password.StiCloudLoadPasswordWindow;

namespace ObtaFen
{
    internal static class StiReportOpenDialog
    {
        #region Methods
        /// <summary>
        /// Opens a report from a file.
        /// </summary>
        public static bool OpenReport(StiDesignerControl designer, string path)
        {
            // Without a designer nothing can be loaded or rebuilt, so the call reports failure at
            // once.
            if (designer == null) return false;

            bool result = false;
            try
            {
                //Reset Undo history
                if (designer.UndoRedo != null)
                {
                    // Undo entries belong to the report about to be replaced. OpenReportInternal
                    // clears them again once the new report is installed.
                    designer.UndoRedo.Clear();
                }

                //Callback event
                bool cancel = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                // A true result from the loading event cancels the open. The result then stays
                // false and the title is left alone, but the finally block still reconnects and
                // rebuilds.
                if (!cancel)
                {
                    // Open report file
                    result = OpenReportInternal(designer, path);
                    // The title set next uses the file name without its extension, so "Sales.mrt"
                    // gives "Sales - " followed by the localized designer title.
                    StiRecent.Current.AddLocalFile(path);

                    // Set WindowTitle
                    designer.WindowTitle = Path.GetFileNameWithoutExtension(path) + " - " + StiLocalization.Get("FormDesigner", "title");
                }
            }
            catch (Exception e)
            {
                // Any exception from the load, apart from the dashboard case handled inside
                // OpenReportInternal, is shown here, and the method returns false.
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                // Runs on every path, including cancel and failure, so the designer's current
                // report, new or previous, is reconnected to its data and redrawn.
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
            }

            if (result)
            {
                //Callback event
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);
            }

            return result;
        }

        /// <summary>
        /// Same flow as the path overload, for content already in memory. It does not touch the
        /// recent-files list and puts loadResult.Name into the title unchanged.
        /// </summary>
        public static bool OpenReport(StiDesignerControl designer, StiLoadResult loadResult)
        {
            if (designer == null) return false;

            bool result = false;
            try
            {
                //Reset Undo history
                if (designer.UndoRedo != null)
                {
                    designer.UndoRedo.Clear();
                }

                var cancel = StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer);
                if (!cancel)
                {
                    // Open report file
                    result = OpenReportInternal(designer, loadResult);

                    // Set WindowTitle
                    designer.WindowTitle = loadResult.Name + " - " + StiLocalization.Get("FormDesigner", "title");
                }
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
            }

            if (result)
            {
                //Callback event
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);
            }

            return result;
        }

        public static bool OpenReportInternal(StiDesignerControl designer, string fileName)
        {
            var password = string.Empty;

            // The last four characters decide the format. Only an exact, case-sensitive ".mrx"
            // counts as encrypted and asks for a password.
            var extension = fileName.Substring(fileName.Length - 4, 4);
            if (extension == ".mrx")
            {
                var m_Window = new StiLoadPasswordWindow(designer, fileName) { Owner = designer.Parameters.GetRootWindow() };
                // Dismissing the password window ends the open with false before a new report is
                // created.
                if (m_Window.ShowDialog() == true)
                    password = m_Window.Password;
                else
                    return false;
            }

            var pathDir = StiOptions.Designer.ReportSaveLoadPath;
            // The file's directory is stored only when no save/load path is configured. Loading
            // the settings first keeps the other stored values when they are saved again.
            if (string.IsNullOrEmpty(pathDir))
            {
                StiSettings.Load();
                StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(fileName));
                StiSettings.Save();
            }

            var report = StiReport.CreateNewReport();

            // A designer with no report receives the new, still empty report at once, so the later
            // steps always find one.
            if (designer != null && designer.Report == null)
            {
                designer.SetReport(report);
            }

            if (designer.Report != null)
            {
                designer.Report.CurrentPage = 0;
            }

            try
            {
                bool encrypted = extension == ".mrx";
                if (encrypted)
                    report.LoadEncryptedReport(fileName, password);
                else
                    report.Load(fileName);

                report.SaveFormat = StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, encrypted);

                // The previous report's Tag is carried over. When the designer started empty, this
                // copies the new report's own Tag onto itself.
                if (designer.Report != null)
                {
                    report.Tag = designer.Report.Tag;
                }

                // A dashboard is turned into an exception so that the catch below shows its
                // dedicated window and returns false.
                if (report.ContainsDashboard)
                {
                    throw new StiDashboardNotSupportedException();
                }

                // A refusal returns false before the designer's report is replaced by the loaded
                // one.
                if (!StiCompilationModeHelper.IsAllowToOpen(designer.Parameters.GetRootWindow(), report))
                {
                    return false;
                }

                // Clearing first means the new report is assigned over an empty slot, even when it
                // is the very instance the designer already holds, as happens when the designer
                // started without a report.
                designer.Report = null;
                designer.Report = report;
                designer.Report.CurrentPage = 0;
                StiRecent.Current.AddLocalFile(fileName);
            }
            catch (StiDashboardNotSupportedException)
            {
                StiDashboardNotSupportedWindow.Run(designer);

                return false;
            }

            report.Pages.SortByPriority();
            report.ApplyStyles();

            //Redo/Undo
            if (designer.UndoRedo != null)
            {
                designer.UndoRedo.Clear();
            }

            report.ResetSelection();
            // Selection is reset and then set to the first page, which requires the loaded report
            // to have at least one page.
            report.Pages[0].Select();

            // When the designer may change file names, the given name becomes ReportFileName.
            // Otherwise the name stays as it was and the report is marked modified instead.
            if (StiOptions.Designer.CanDesignerChangeReportFileName)
            {
                //Set report filename
                designer.ReportFileName = fileName;
            }
            else
            {
                report.IsModified = true;
            }
            // The report came from storage, so it is no longer treated as never saved.
            designer.ReportNeverSaved = false;

            designer.Report = report;

            return true;
        }

        /// <summary>
        /// Mirrors the path overload, but passes loadResult.Name to the password window and uses it
        /// as the file name. Unlike that overload, it does not store a save/load directory.
        /// </summary>
        public static bool OpenReportInternal(StiDesignerControl designer, StiLoadResult loadResult)
        {
            var password = string.Empty;

            var loadedBytes = loadResult.Content;
            // Encryption is detected from the content itself, so the name's extension plays no
            // part here.
            var isEncrypted = StiReport.IsEncryptedFile(loadedBytes);
          
            if (isEncrypted == true)
            {
                var m_Window = new StiLoadPasswordWindow(designer, loadResult.Name) { Owner = designer.Parameters.GetRootWindow() };
                if (m_Window.ShowDialog() == true)
                    password = m_Window.Password;
                else
                    return false;
            }

            var report = StiReport.CreateNewReport();

            if (designer != null && designer.Report == null)
            {
                designer.SetReport(report);
            }

            if (designer.Report != null)
            {
                designer.Report.CurrentPage = 0;
            }

            try
            {
                if (isEncrypted == true)
                    report.LoadEncryptedReport(loadedBytes, password);
                else
                    report.Load(loadedBytes);

                // The save format is derived from the loaded report and whether its bytes were
                // encrypted.
                report.SaveFormat = StiReportSaveFormatHelper.GetSaveFormatOfFreshlyLoadedReport(report, isEncrypted);

                if (designer.Report != null)
                {
                    report.Tag = designer.Report.Tag;
                }

                if (report.ContainsDashboard)
                {
                    throw new StiDashboardNotSupportedException();
                }

                if (!StiCompilationModeHelper.IsAllowToOpen(designer.Parameters.GetRootWindow(), report))
                {
                    return false;
                }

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

            //Redo/Undo
            if (designer.UndoRedo != null)
            {
                designer.UndoRedo.Clear();
            }

            report.ResetSelection();
            report.Pages[0].Select();

            if (StiOptions.Designer.CanDesignerChangeReportFileName)
            {
                //Set report filename
                designer.ReportFileName = loadResult.Name;
            }
            else
            {
                report.IsModified = true;
            }
            designer.ReportNeverSaved = false;

            designer.Report = report;

            return true;
        }
        #endregion
    }
}
