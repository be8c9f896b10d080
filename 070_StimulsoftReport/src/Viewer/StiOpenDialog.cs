using System;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Viewer;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Opens a rendered document (.mdc, .mdz, .mdx) in the viewer; an encrypted document asks its
    /// password with the password form.
    /// </summary>
    public class StiOpenDialog : IStiViewerOpenDialog
    {
        #region Fields
        private readonly StiViewerControl viewerControl;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the document: with openDialog the user picks the file, else fileName is opened.
        /// </summary>
        public void Run(bool openDialog = true, string fileName = null, bool clearAfter = true, dynamic owner = null)
        {
            try
            {
                if (openDialog)
                {
                    using (var dialog = new OpenFileDialog())
                    {
                        dialog.Filter = StiLocalization.Get("FormViewer", "DocumentFile") + " (*.mdc;*.mdz;*.mdx)|*.mdc;*.mdz;*.mdx";
                        if (dialog.ShowDialog(owner as IWin32Window) != DialogResult.OK || dialog.FileName.Length == 0) return;
                        fileName = dialog.FileName;
                    }
                }
                if (string.IsNullOrEmpty(fileName)) return;

                var report = new StiReport();
                switch (Path.GetExtension(fileName).ToLowerInvariant())
                {
                    case ".mdz":
                        report.LoadPackedDocument(fileName);
                        break;

                    case ".mdx":
                        var password = viewerControl.RequestPassword(fileName);
                        if (password == null) return;
                        report.LoadEncryptedDocument(fileName, password);
                        break;

                    default:
                        report.LoadDocument(fileName);
                        break;
                }

                viewerControl.Report = report;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }
        #endregion

        public StiOpenDialog(StiViewerControl viewerControl)
        {
            this.viewerControl = viewerControl;
        }
    }
}
