using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The WPF viewer window: hosts one WPF viewer control with the report. report.ShowWithWpf()
    /// finds it by the name of its type and opens it through IStiViewerForm; the close button of the
    /// viewer closes the window.
    /// </summary>
    public class StiWpfViewerWindow : StiWindow, IStiViewerForm
    {
        #region Fields
        private StiReport report;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the viewer control of the window.
        /// </summary>
        public StiWpfViewerControl ViewerControl { get; }

        /// <summary>
        /// Gets or sets the report the window shows; the title takes its alias.
        /// </summary>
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

                var text = StiOptions.Viewer.GetViewerTitleWithMask(string.IsNullOrEmpty(value.ReportAlias) ? null : value.ReportAlias);

                // No valid key: the window says the viewer runs as the trial.
                if (!StiLicenseKeyValidator.IsValid(StiProductIdent.Net, StiLicenseKeyValidator.GetLicenseKey()))
                    text += ", Trial Version";

                Title = text;
            }
        }

        public object ViewerOwner
        {
            get { return Owner; }
            set { Owner = value as Window; }
        }

        /// <summary>
        /// A WPF window is always a top-level window.
        /// </summary>
        bool IStiViewerForm.TopLevel
        {
            get { return true; }
            set { }
        }
        #endregion

        #region IStiViewerForm.Methods
        public object GetOwner(object form)
        {
            return (form as Window)?.Owner;
        }

        public void ShowViewer()
        {
            Show();
        }

        public void ShowDialogViewer()
        {
            ShowDialog();
        }

        /// <summary>
        /// Shows the window over the owner: a WPF window, or the handle of a Win32 window.
        /// </summary>
        public void ShowViewer(object win32Window)
        {
            SetOwner(win32Window);
            Show();
        }

        public void ShowDialogViewer(object win32Window)
        {
            SetOwner(win32Window);
            ShowDialog();
        }

        private void SetOwner(object owner)
        {
            if (owner is Window window)
                Owner = window;
            else if (owner is System.Windows.Forms.IWin32Window win32)
                new WindowInteropHelper(this).Owner = win32.Handle;
            else if (owner is IntPtr handle)
                new WindowInteropHelper(this).Owner = handle;
        }
        #endregion

        #region Handlers
        private void This_Closing(object sender, CancelEventArgs e)
        {
            var accessor = ViewerControl as IStiWpfViewerAccessor;
            if (accessor != null && accessor.BlockFormClose)
            {
                accessor.BlockFormClose = false;
                e.Cancel = true;
            }
        }

        private void ViewerControl_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        public StiWpfViewerWindow()
            : this(null)
        {
        }

        public StiWpfViewerWindow(StiReport report)
        {
            ViewerControl = new StiWpfViewerControl
            {
                ShowClose = true
            };
            ViewerControl.Close += ViewerControl_Close;

            Content = ViewerControl;
            Width = 938;
            Height = 641;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Closing += This_Closing;

            Report = report;
        }
    }
}
