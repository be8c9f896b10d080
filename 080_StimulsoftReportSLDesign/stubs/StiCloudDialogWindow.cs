// Stand-in: the Silverlight designer's Google Docs window (it browsed the user's Google Docs through the host page);
// no cloud account is reached here, so the window answers "not signed in": shown, it closes at once with no
// document (DialogResult false).
using System;
using Stimulsoft.Report;

namespace Stimulsoft.Cloud.GoogleDocs
{
    public class StiCloudDialogWindow
    {
        #region Events
        public event EventHandler Closed;
        #endregion

        #region Properties
        public bool DialogResult { get; private set; }

        public StiReport Report { get; set; }

        public string FileName { get; set; }

        public StiDocumentEntry Document { get; private set; }

        public StiCloudDialogMode Mode { get; }
        #endregion

        #region Methods
        public void Show()
        {
            DialogResult = false;
            Document = null;
            Closed?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiCloudDialogWindow(StiCloudDialogMode mode, string webUri)
        {
            Mode = mode;
        }
    }
}
