/*
 * Opens a report through the cloud document dialog, either into a designer or into a bare report.
 * When there is no designer, or when designer.TestReportSave() returns false, it shows taskbar
 * progress and runs StiCloudDialog.OpenReport. On success it resets pages, styles, undo history
 * and selection. Whatever the outcome, a designer that has a report is reconnected and rebuilt in
 * the finally block. It returns true, and stores the returned entry on the designer, only when the
 * dialog yields a document entry.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Cloud.GoogleDocs;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Design
{
    public static class StiReportOpenGoogleDocsDialog
    {
        public static bool OpenReport(StiDesignerControl designer)
        {
            // The designer must not be null here, because its Report is read before the call.
            return OpenReport(designer, designer.Report);
        }

        public static bool OpenReport(StiReport report)
        {
            return OpenReport(null, report);
        }

        private static bool OpenReport(StiDesignerControl designer, StiReport report)
        {
            StiDocumentEntry docEntry = null;

            try
            {
                // A designer with no report gets a fresh StiReport, and the local report variable
                // is repointed to it so the dialog loads into the designer's report.
                if ((designer == null) || !designer.TestReportSave())
                {
                    if ((designer != null) && (designer.Report == null))
                    {
                        designer.Report = new StiReport();
                        report = designer.Report;
                    }

                    //Show Window 7 progress
                    Windows7Taskbar.ShowTaskbarProgress(report, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

                    docEntry = StiCloudDialog.OpenReport(report);
                    if (docEntry != null)
                    {
                        if (designer != null)
                        {
                            // The designer is reset to the first page and tab before the loaded
                            // report is post-processed.
                            designer.Report.CurrentPage = 0;
                            designer.TabControl.SelectedTabIndex = 0;
                        }
                        report.Pages.SortByPriority();
                        report.ApplyStyles();

                        if (designer != null)
                        {
                            if (designer.UndoRedo != null)
                                designer.UndoRedo.Clear();

                            report.ResetSelection();
                            // Selecting Pages[0] assumes the loaded report has at least one page.
                            report.Pages[0].Select();
                            designer.ReportNeverSaved = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                StiLogService.Write(typeof(StiReportOpenDialog), "Loading report...ERROR");
                StiLogService.Write(typeof(StiReportOpenDialog), e);
                StiExceptionProvider.Show(e, false);
            }
            finally
            {
                // This runs even after a failed or cancelled open, so the designer is always
                // rebuilt against whatever report it now holds.
                if ((designer != null) && (designer.Report != null))
                {
                    designer.Report.Dictionary.Connect(false);
                    designer.Builder.BuildReport();
                    designer.ToolboxType = StiToolboxType.None;
                    designer.InvokeBuidingToolbox();
                    designer.Builder.InvalidateRulers();
                }
            }

            Windows7Taskbar.HideTaskbarProgress();

            if (docEntry != null)
            {
                if (designer != null)
                    designer.GoogleDocsEntry = docEntry;
                return true;
            }

            return false;
        }
    }
}
