using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    /// <summary>
    /// The Windows 7 taskbar APIs give us the handle of a taskbar/thumbnail representative proxy window to drive interaction with (in contrast to WPF, where we must create the window ourselves to use with these APIs). We need to attach our own WndProc to this handle to receive the interaction messages from the taskbar.
    /// </summary>
    internal sealed class ProxyWindow : Form
    {
        #region Private Members
        /// <summary>
        /// Handle of the window this proxy stands in for. It is fixed at construction.
        /// </summary>
        private readonly IntPtr _proxyingFor;
        CustomWindowsManager windowsManager;
        #endregion Private Members
        #region Public Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CustomWindowsManager WindowsManager
        {
            // The getter is private, so code outside only assigns the manager.
            private get { return windowsManager; }
            set { windowsManager = value; }
        }
        public IntPtr RealWindow
        {
            get { return _proxyingFor; }
        }
        #endregion Public Properties
        #region Overrides
        /// <summary>
        /// The manager sees every message first when one is set. Base processing then always runs,
        /// whether or not a manager is present.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (WindowsManager != null)
            {
                WindowsManager.DispatchMessage(ref m);
            }
            base.WndProc(ref m);
        }
        #endregion Overrides
        #region Construction
        public ProxyWindow(IntPtr proxyingFor)

        {
            _proxyingFor = proxyingFor;
            // make this window super-tiny so that it can't be seen or clicked on
            Size = new System.Drawing.Size(1, 1);
            // set title of window to be same as window it's proxying
            StringBuilder textStr = new StringBuilder(256);
            // Window titles longer than the buffer's 256-character capacity are cut short.
            UnsafeNativeMethods.GetWindowText(_proxyingFor, textStr, textStr.Capacity);
            Text = textStr.ToString();
        }
        #endregion Construction
    }
}
