/*
 * Loads a report into a designer from a cloud document dialog, first offering to save the current
 * report if it has unsaved changes. The designer is held in a static field because the message box
 * and dialog event handlers receive no designer argument. Choosing No opens the dialog at once,
 * Yes runs Save As first, and Cancel stops the flow. The field is cleared when the dialog closes,
 * so a second call made before that replaces the stored designer.
 */
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Cloud.GoogleDocs;

namespace Stimulsoft.Report.SLDesign
{
    public static class StiReportOpenGoogleDocsDialog
    {
        #region Fields
        /// <summary>
        /// Set by the public OpenReport and read by every handler below; it stays null outside an
        /// open flow, except after Cancel, which has no handler to clear it.
        /// </summary>
        static StiSLDesignerControl designerControl;
        #endregion

        #region Methods
        public static void OpenReport(StiSLDesignerControl designer)
        {
            if (designer != null)
            {
                designerControl = designer;

                // An unmodified report skips the prompt and goes straight to the dialog.
                if (designer.Report.IsModified)
                {
                    var messageBox = StiMessageBoxHelper.GetMessageBox();
                    messageBox.ButtonYesClick += new RoutedEventHandler(messageBox_ButtonYesClick);
                    messageBox.ButtonNoClick += new RoutedEventHandler(messageBox_ButtonNoClick);
                    messageBox.Show(string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), designer.ReportFileName), StiOptions.Designer.GetDesignerTitle(), StiMessageBoxButton.YesNoCancel, designer);
                }
                else
                {
                    OpenReport();
                }
            }
        }


        #endregion

        #region Support Methods
        static void OpenReport()
        {
            StiCloudDialogWindow dialog = new StiCloudDialogWindow(StiCloudDialogMode.Open, designerControl.WebUri);
            dialog.Closed += new System.EventHandler(DialogClosed);
            dialog.Show();
        }
        #endregion

        #region Events
        static void messageBox_ButtonNoClick(object sender, RoutedEventArgs e)
        {
            OpenReport();
        }

        static void messageBox_ButtonYesClick(object sender, RoutedEventArgs e)
        {
            // When Save As returns false, the open dialog is not shown and the unsaved report
            // stays loaded.
            if (StiActions.MainMenu.InvokeReportSaveAs(designerControl))
                OpenReport();
        }

        static void DialogClosed(object sender, System.EventArgs e)
        {
            StiCloudDialogWindow dialog = sender as StiCloudDialogWindow;
            // On a cancelled dialog the designer keeps its report, but the field below is still
            // cleared.
            if (dialog.DialogResult)
            {
                // Undo history is cleared so earlier steps are not replayed against the newly
                // loaded report.
                if (designerControl.UndoRedo != null) designerControl.UndoRedo.Clear();
                designerControl.Report = dialog.Report;
                StiDocumentEntry entry = dialog.Document;
                if (entry != null)
                {
                    // A returned document entry marks the report as having a stored source and is
                    // kept on the designer for later use.
                    designerControl.ReportNeverSaved = false;
                    designerControl.GoogleDocsEntry = entry;
                }
            }
            designerControl = null;
        }
        #endregion
    }
}
