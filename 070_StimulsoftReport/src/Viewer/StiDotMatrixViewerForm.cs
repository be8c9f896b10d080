using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The dot-matrix viewer window: report.ShowDotMatrix() finds it by the name of its type.
    /// </summary>
    public class StiDotMatrixViewerForm : Form, IStiViewerForm
    {
        #region Properties
        [Browsable(false)]
        public StiRibbonDotMatrixViewerControl ViewerControl { get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiReport Report
        {
            get
            {
                return ViewerControl.Report;
            }
            set
            {
                ViewerControl.Report = value;
                Text = StiOptions.Viewer.GetViewerTitleWithMask(value?.ReportAlias);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ViewerOwner
        {
            get { return MdiParent; }
            set { MdiParent = value as Form; }
        }
        #endregion

        #region IStiViewerForm
        public object GetOwner(object form)
        {
            return (form as Form)?.MdiParent;
        }

        public void ShowViewer()
        {
            Show();
        }

        public void ShowDialogViewer()
        {
            ShowDialog();
        }

        public void ShowViewer(object win32Window)
        {
            Show(win32Window as IWin32Window);
        }

        public void ShowDialogViewer(object win32Window)
        {
            ShowDialog(win32Window as IWin32Window);
        }

        bool IStiViewerForm.ShowInTaskbar
        {
            get { return ShowInTaskbar; }
            set { ShowInTaskbar = value; }
        }

        bool IStiViewerForm.TopLevel
        {
            get { return TopLevel; }
            set { TopLevel = value; }
        }
        #endregion

        public StiDotMatrixViewerForm()
            : this(null)
        {
        }

        public StiDotMatrixViewerForm(StiReport report)
        {
            ViewerControl = new StiRibbonDotMatrixViewerControl { Dock = DockStyle.Fill, ShowCloseButton = true };
            ViewerControl.Close += (sender, e) => Close();
            Controls.Add(ViewerControl);
            ClientSize = new Size(938, 641);
            StartPosition = FormStartPosition.CenterScreen;
            Report = report;
        }
    }
}
