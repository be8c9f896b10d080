using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Viewer;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The viewer window: hosts one viewer control with the report. report.Show() finds it by the
    /// name of its type and opens it through IStiViewerForm.
    /// </summary>
    public class StiViewerForm : Form, IStiViewerForm
    {
        #region Fields
        private Container components;
        private StiReport report;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the viewer control of the window.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiViewerControl ViewerControl { get; private set; }

        /// <summary>
        /// Gets or sets the report the window shows; the title takes its alias.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
                ViewerControl.Report = value;
                if (value == null) return;

                var text = StiOptions.Viewer.GetViewerTitleWithMask(value.ReportAlias.Length == 0 ? null : value.ReportAlias);

                // No valid key: the window says the viewer runs as the trial.
                var flag = !StiLicenseKeyValidator.IsValid(StiProductIdent.Net, StiLicenseKeyValidator.GetLicenseKey());
                if (flag)
                    text += ", Trial Version";

                Text = text;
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

        #region IStiViewerForm.Methods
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

        #region Handlers
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            var accessor = (IStiViewerAccessor)ViewerControl;
            if (accessor != null && accessor.BlockFormClose)
            {
                accessor.BlockFormClose = false;
                e.Cancel = true;
            }
        }

        private void ViewerControl_Close(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ViewerControl = new StiViewerControl();
            SuspendLayout();

            ViewerControl.Dock = DockStyle.Fill;
            ViewerControl.Name = "ViewerControl";
            ViewerControl.ShowCloseButton = true;
            ViewerControl.Close += ViewerControl_Close;

            ClientSize = new Size(938, 641);
            Controls.Add(ViewerControl);
            KeyPreview = true;
            Name = nameof(StiViewerForm);
            StartPosition = FormStartPosition.CenterScreen;
            FormClosing += This_FormClosing;
            ResumeLayout(false);
        }
        #endregion

        public StiViewerForm()
            : this(null)
        {
        }

        public StiViewerForm(StiReport report)
        {
            InitializeComponent();
            ShowInTaskbar = StiOptions.Viewer.Windows.ShowInTaskbar;
            Report = report;
        }
    }
}
