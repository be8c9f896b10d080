/*
 * Saves a report through the cloud document dialog, optionally updating a designer. The designer
 * is refreshed, taskbar progress is shown, and StiCloudDialog.SaveReport is called. A non-null
 * entry marks the report as saved and may rename the designer's file to the document title. Any
 * exception clears the entry, so the method returns false, and a designer with a report is rebuilt
 * in every case.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Cloud.GoogleDocs;
using Stimulsoft.Controls.DesktopIntegration;
using Stimulsoft.Report;
using System;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Design
{
	public sealed class StiReportSaveGoogleDocsDialog
	{
        public static bool SaveReport(StiReport report)
        {
            return SaveReport(null, report);
        }

        public static bool SaveReport(StiDesignerControl designer)
        {
            // The designer must not be null, because its Report is read before the call.
            return SaveReport(designer, designer.Report);
        }

        private static bool SaveReport(StiDesignerControl designer, StiReport report)
        {
            StiDocumentEntry docEntry = null;

            try
            {
                if (designer != null)
                {
                    designer.Refresh();
                }

                //Show Window 7 progress
                Windows7Taskbar.ShowTaskbarProgress(report.Designer, Windows7Taskbar.ThumbnailProgressState.Indeterminate);

                docEntry = StiCloudDialog.SaveReport(report);
                if (docEntry != null)
                {
                    if (designer != null)
                    {
                        designer.ReportNeverSaved = false;

                        if (StiDesigner.CanDesignerChangeReportFileName)
                            designer.ReportFileName = docEntry.Title;

                        designer.Refresh();
                    }
                }
            }
            catch (Exception e)
            {
                // Clearing the entry makes a failure after a successful dialog still return false
                // and leave GoogleDocsEntry untouched.
                docEntry = null;

                StiLogService.Write(typeof(StiReportSaveDialog), "Saving report...ERROR");
                StiLogService.Write(typeof(StiReportSaveDialog), e);
                StiExceptionProvider.Show(e, false);
            }
            finally
            {
                if ((designer != null) && (designer.Report != null)) designer.Builder.BuildReport();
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

        /// <summary>
        /// The private constructor leaves the static methods as the only way to use the class.
        /// </summary>
        private StiReportSaveGoogleDocsDialog()
        {
        }
    }
}
