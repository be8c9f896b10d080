/*
 * Loads a report into a Stimulsoft WPF designer control from one of three sources: a file picked
 * in an open dialog, a given file path, or a load result that carries the report content. Each
 * public OpenReport overload follows the same steps. It clears undo history, lets the global
 * loading event cancel the load, and hands the work to an OpenReportInternal overload. A finally
 * block then reconnects the dictionary and rebuilds the designer view, and the loaded event is
 * raised only on success. The internal overloads ask for a password when the input looks
 * encrypted, load into a fresh StiReport, reject reports that contain dashboards, and install the
 * new report with its first page selected.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Forms;

#endregion

namespace ObtaFen
{
    internal static class StiCloudReportOpenDialog
    {
        /// <summary>
        /// Dialog-driven overload; the dialog is reached only when TestReportSave returns false,
        /// otherwise the method just rebuilds the view and returns false.
        /// </summary>
        public static bool OpenReport(StiDesignerControl designer)
        {
            if (designer == null) return false;

            var success = false;

            try
            {
                if (!designer.TestReportSave())
                {
                    if (designer.UndoRedo != null)
                        designer.UndoRedo.Clear();

                    // A true result from the loading event skips the load, so success stays false
                    // and the loaded event is not raised.
                    if (!StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer))
                    {
                        using (var dialog = new OpenFileDialog())
                        {
                            StiSettings.Load();
                            // The designer option wins over the saved setting, and either is used
                            // as the starting folder only if that folder exists.
                            var path = StiOptions.Designer.ReportSaveLoadPath;
                            if (string.IsNullOrEmpty(path))
                                path = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);

                            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                                dialog.InitialDirectory = path;

                            dialog.Filter = Stimulsoft.Report.SaveLoad.StiSLService.GetReportFilters(Stimulsoft.Report.SaveLoad.StiSLActions.Load);
                            dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen"));
                            // RestoreDirectory makes the dialog put the process current directory
                            // back after it closes.
                            dialog.RestoreDirectory = true;

                            if (dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                            {
                                success = OpenReportInternal(designer, dialog.FileName);
                                // The recent-file entry and file refresh happen whenever a file
                                // was chosen, even if OpenReportInternal returned false because
                                // the password prompt was cancelled.
                                designer.NativeRibbonMenu.RecentFiles.Add(dialog.FileName, null);
                                designer.RefreshReportFile();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are shown to the user and not rethrown, so the caller only sees a
                // false result.
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(e, null, false);
            }
            finally
            {
                // Runs after success, cancellation or an exception, rebuilding whatever report the
                // designer currently holds.
                if (designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.Builder.InvalidateRulers();
                }
            }

            if (success)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return success;
        }

        /// <summary>
        /// Path overload: no TestReportSave check and no dialog; for example "C:\r\Sales.mrt" gives
        /// the window title "Sales - " followed by the localized designer title.
        /// </summary>
        public static bool OpenReport(StiDesignerControl designer, string path)
        {
            if (designer == null) return false;

            var success = false;

            try
            {
                if (designer.UndoRedo != null)
                    designer.UndoRedo.Clear();

                if (!StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer))
                {
                    success = OpenReportInternal(designer, path);
                    // Recorded in the shared recent list even when loading returned false.
                    Stimulsoft.Base.RecentFiles.StiRecent.Current.AddLocalFile(path, false, true);
                    designer.WindowTitle = Path.GetFileNameWithoutExtension(path) + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "title");
                }
            }
            catch (Exception e)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(e, null, false);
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

            if (success)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return success;
        }

        /// <summary>
        /// Content overload: the title comes from loadResult.Name and no recent-file entry is
        /// added.
        /// </summary>
        public static bool OpenReport(StiDesignerControl designer, StiLoadResult loadResult)
        {
            if (designer == null) return false;

            var success = false;

            try
            {
                if (designer.UndoRedo != null)
                    designer.UndoRedo.Clear();

                if (!StiOptions.Engine.GlobalEvents.InvokeLoadingReportInDesigner(designer))
                {
                    success = OpenReportInternal(designer, loadResult);
                    designer.WindowTitle = loadResult.Name + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "title");
                }
            }
            catch (Exception e)
            {
                Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(e, null, false);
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

            if (success)
                StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(designer);

            return success;
        }

        /// <summary>
        /// The ".mrx" test is case-sensitive on the last four characters, so "A.MRX" loads as a
        /// plain report, and a name shorter than four characters makes Substring throw.
        /// </summary>
        public static bool OpenReportInternal(StiDesignerControl designer, string fileName)
        {
            string password = string.Empty;
            if (fileName.Substring(fileName.Length - 4, 4) == ".mrx")
            {
                var passwordWindow = new Password.StiCloudLoadPasswordWindow(designer, fileName)
                {
                    Owner = designer.Parameters.GetRootWindow()
                };
                // Cancelling the password prompt returns false before the designer or settings are
                // touched.
                if (passwordWindow.ShowDialog() == true)
                    password = passwordWindow.Password;
                else
                    return false;
            }

            // The chosen file's folder is saved only when no designer-level path is configured, so
            // the next dialog can start there.
            var path = StiOptions.Designer.ReportSaveLoadPath;
            if (string.IsNullOrEmpty(path))
            {
                StiSettings.Load();
                StiSettings.Set("StiDesigner", "ReportSaveLoadPath", Path.GetDirectoryName(fileName));
                StiSettings.Save();
            }

            var report = new StiReport();

            // Gives the designer a report object when it has none, so the Tag copy and the
            // CurrentPage reset below have a target.
            if (designer != null && designer.Report == null)
                designer.SetReport(report);

            if (designer.Report != null)
                designer.Report.CurrentPage = 0;

            try
            {
                if (fileName.Substring(fileName.Length - 4, 4) == ".mrx")
                {
                    report.LoadEncryptedReport(fileName, password);
                }
                else
                {
                    report.Load(fileName);
                }

                // The new report inherits the Tag of the report it replaces.
                if (designer.Report != null)
                    report.Tag = designer.Report.Tag;

                if (report.ContainsDashboard)
                {
                    throw new Stimulsoft.Base.Serializing.StiDashboardNotSupportedException();
                }

                // Clearing first makes the next assignment a change from null, even when SetReport
                // above already installed this same object.
                designer.Report = null;
                designer.Report = report;
            }
            catch (Stimulsoft.Base.Serializing.StiDashboardNotSupportedException)
            {
                // Only the dashboard exception is handled here; load failures such as a wrong
                // password propagate to the calling OpenReport, which shows them.
                Stimulsoft.Report.Wpf.StiDashboardNotSupportedWindow.Run(designer);

                return false;
            }

            designer.Report.CurrentPage = 0;
            // Pages are sorted and styles applied before the undo history is cleared, so these
            // steps cannot be undone.
            report.Pages.SortByPriority();
            report.ApplyStyles();

            if (designer.UndoRedo != null)
                designer.UndoRedo.Clear();

            report.ResetSelection();
            // Assumes the loaded report has at least one page.
            report.Pages[0].Select();            
            // When the designer may not take over the file name, the report is flagged as modified
            // instead.
            if (StiOptions.Designer.CanDesignerChangeReportFileName)
                designer.ReportFileName = fileName;
            else
                report.IsModified = true;

            designer.ReportNeverSaved = false;
            // Assigned again after the file name and flags are set.
            designer.Report = report;

            return true;
        }

        /// <summary>
        /// Content-based twin of the file overload; encryption is detected from the data, not from
        /// a name.
        /// </summary>
        public static bool OpenReportInternal(StiDesignerControl designer, StiLoadResult loadResult)
        {
            string password = string.Empty;
            bool isEncrypted = false;

            var content = loadResult.Content;
            // Content longer than three characters that starts with "mrx" is treated as encrypted
            // and triggers the password prompt; any other content goes to plain Load.
            if (content.Length > 3 && content[0] == 'm' && content[1] == 'r' && content[2] == 'x')
            {
                isEncrypted = true;

                var passwordWindow = new Password.StiCloudLoadPasswordWindow(designer, loadResult.Name)
                {
                    Owner = designer.Parameters.GetRootWindow()
                };
                if (passwordWindow.ShowDialog() == true)
                    password = passwordWindow.Password;
                else
                    return false;
            }

            var report = new StiReport();

            if (designer != null && designer.Report == null)
                designer.SetReport(report);

            if (designer.Report != null)
                designer.Report.CurrentPage = 0;

            try
            {
                if (isEncrypted)
                {
                    // Decrypts and loads directly from the in-memory content with the entered
                    // password.
                    report.LoadEncryptedReport(content, password);
                }
                else
                {
                    report.Load(content);
                }

                if (designer.Report != null)
                    report.Tag = designer.Report.Tag;

                if (report.ContainsDashboard)
                {
                    throw new Stimulsoft.Base.Serializing.StiDashboardNotSupportedException();
                }

                designer.Report = null;
                designer.Report = report;
            }
            catch (Stimulsoft.Base.Serializing.StiDashboardNotSupportedException)
            {
                // Shows the dashboard notice and returns false; the designer keeps whichever
                // report it held before this assignment.
                Stimulsoft.Report.Wpf.StiDashboardNotSupportedWindow.Run(designer);

                return false;
            }

            designer.Report.CurrentPage = 0;
            report.Pages.SortByPriority();
            report.ApplyStyles();

            if (designer.UndoRedo != null)
                designer.UndoRedo.Clear();

            report.ResetSelection();
            report.Pages[0].Select();
            // The load result's name stands in for a file name here.
            if (StiOptions.Designer.CanDesignerChangeReportFileName)
                designer.ReportFileName = loadResult.Name;
            else
                report.IsModified = true;

            designer.ReportNeverSaved = false;
            designer.Report = report;

            return true;
        }
    }
}
