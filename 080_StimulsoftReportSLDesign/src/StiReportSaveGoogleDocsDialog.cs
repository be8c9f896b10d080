/*
 * Saves the designer's current report through a cloud dialog in save mode, proposing a file name
 * derived from the report. The designer is kept in a static field so the Closed handler can update
 * it, and the field is cleared afterwards whatever the result. The designer's state changes only
 * when the dialog is confirmed and returns a document entry.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Cloud.GoogleDocs;

namespace Stimulsoft.Report.SLDesign
{
    public static class StiReportSaveGoogleDocsDialog
    {
        #region Fields
        static StiSLDesignerControl designerControl;
        #endregion

        #region Methods
        public static void SaveReport(StiSLDesignerControl designer)
        {
            // Without a designer and a report no dialog is shown and the field is left unchanged.
            if (designer != null && designer.Report != null)
            {
                designerControl = designer;

                StiCloudDialogWindow dialog = new StiCloudDialogWindow(StiCloudDialogMode.Save, designer.WebUri);
                dialog.Closed += new System.EventHandler(dialog_Closed);
                dialog.Report = designer.Report;
                dialog.FileName = StiCloudDialog.GetFileName(dialog.Report, StiCloudDialogMode.Save);

                dialog.Show();
            }
        }
        #endregion

        #region Events
        static void dialog_Closed(object sender, System.EventArgs e)
        {
            StiCloudDialogWindow dialog = sender as StiCloudDialogWindow;
            if (dialog.DialogResult)
            {
                StiDocumentEntry entry = dialog.Document;
                if (entry != null)
                {
                    designerControl.ReportNeverSaved = false;
                    // The saved document's title becomes the designer's file name, which the open
                    // flow shows in its save-changes prompt.
                    designerControl.ReportFileName = entry.Title;
                }
            }
            // Cleared on both confirm and cancel so no designer reference outlives the dialog.
            designerControl = null;
        }
        #endregion
    }
}
