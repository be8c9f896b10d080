/*
 * Opens and saves reports through a Google Docs cloud dialog, either for a bare report or for a
 * designer control's report. Each public overload forwards to a private worker, passing a null
 * designer when only a report is given, so every designer-specific step checks for null. Both
 * workers call StiCloudDialog and treat a non-null document entry as success. Any exception is
 * logged and shown, and the designer view is rebuilt in a finally block. On success the entry is
 * stored on the designer as GoogleDocsEntry, and the method returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Cloud.GoogleDocs;
using StiLogService = Stimulsoft.Base.StiLogService;

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiReportOpenGoogleDocsDialog
    {
        public static bool OpenReport(StiWpfDesignerControl designer)
        {
            return OpenReport(designer, designer.Report);
        }

        public static bool OpenReport(StiReport report)
        {
            return OpenReport(null, report);
        }

        /// <summary>
        /// Returns true only when the dialog yields an entry; exceptions are caught, so a failed
        /// load returns false after being shown.
        /// </summary>
        private static bool OpenReport(StiWpfDesignerControl designer, StiReport report)
        {
            StiDocumentEntry result = null;

            try
            {
                // With no designer the dialog always opens; with a designer it opens only when
                // TestReportSave returns false.
                if ((designer == null) || !designer.TestReportSave())
                {
                    if (designer != null && designer.Report == null)
                    {
                        // A designer without a report gets a new one, and the local variable is
                        // rebound so the dialog loads into the report the designer displays.
                        designer.Report = new StiReport();
                        report = designer.Report;
                    }

                    result = StiCloudDialog.OpenReport(report);

                    if (result != null)
                    {
                        if (designer != null)
                            designer.Report.CurrentPage = 0;

                        report.Pages.SortByPriority();
                        report.ApplyStyles();

                        if (designer != null)
                        {
                            if (designer.UndoRedo != null) designer.UndoRedo.Clear();

                            report.ResetSelection();
                            // The first page is selected after sorting, so this step needs the
                            // loaded report to have at least one page.
                            report.Pages[0].Select();

                            designer.ReportNeverSaved = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                StiLogService.Write(typeof(StiWpfReportOpenDialog), "Loading report...ERROR");
                StiLogService.Write(typeof(StiWpfReportOpenDialog), e);
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                // Runs even after an exception, so the designer reconnects the dictionary and
                // rebuilds its view whether or not loading succeeded.
                if (designer != null && designer.Report != null)
                {
                    designer.Report.Dictionary.Connect(false, null, true);
                    designer.Builder.BuildReport();
                    designer.InvokeBuidingToolbox();
                    designer.Builder.InvalidateRulers();
                }
            }

            if (result != null && designer != null)
                designer.GoogleDocsEntry = result;

            return result != null;
        }
    }


    public sealed class StiReportSaveGoogleDocsDialog
    {
        public static bool SaveReport(StiReport report)
        {
            return SaveReport(null, report);
        }

        public static bool SaveReport(StiWpfDesignerControl designer)
        {
            return SaveReport(designer, designer.Report);
        }

        private static bool SaveReport(StiWpfDesignerControl designer, StiReport report)
        {
            StiDocumentEntry result = null;
            try
            {
                if (designer != null) designer.Refresh();
                result = StiCloudDialog.SaveReport(report);

                if (result != null && designer != null)
                {
                    designer.ReportNeverSaved = false;
                    if (StiWpfDesigner.CanDesignerChangeReportFileName)
                    {
                        // The designer's file name is taken from the saved entry's Title, but only
                        // when the designer allows the file name to change.
                        designer.ReportFileName = result.Title;
                    }
                    designer.Refresh();
                }
            }
            catch (Exception e)
            {
                // Clears an entry that may already have been returned, so an exception after the
                // dialog reports failure and leaves GoogleDocsEntry unchanged.
                result = null;
                StiLogService.Write(typeof(StiWpfReportSaveDialog), "Saving report...ERROR");
                StiLogService.Write(typeof(StiWpfReportSaveDialog), e);
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                if ((designer != null) && (designer.Report != null))
                {
                    designer.Builder.BuildReport();
                }
            }

            if (result != null && designer != null)
                designer.GoogleDocsEntry = result;

            return result != null;
        }


        /// <summary>
        /// The private constructor blocks instances; the class has only static members.
        /// </summary>
        private StiReportSaveGoogleDocsDialog()
        {
        }
    }


}
