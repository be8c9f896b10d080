using System.Windows;
using System.Windows.Interop;

using Stimulsoft.Report;

namespace ObtaFen
{
    /// <summary>
    /// Contains the parameters of the report designer.
    /// </summary>
    public sealed class StiDesignerParameters
    {
        #region Properties
        /// <summary>
        /// Unset by default, so the root window and its handle stay null or zero until the designer
        /// assigns an owner.
        /// </summary>
        internal Window OwnerWindow { get; set; } = null;

        internal StiReport Report { get; set; } = null;

        internal bool StartScreen { get; set; } = false;

        /// <summary>
        /// The window that hosts the designer, which owns its question boxes (the owner window here: no cloud navigator
        /// hosts it).
        /// </summary>
        internal Window Navigator => this.OwnerWindow;
        #endregion

        /// <summary>
        /// Gets the main window of the WPF client application.
        /// </summary>
        public Window GetRootWindow()
        {
            return this.OwnerWindow;
        }

        /// <summary>
        /// Gets the hWnd handle value of the main window of the WPF client application.
        /// </summary>
        public nint GetRootWindowHandle()
        {
            // The handle is zero while the window has no native window yet.
            var root = this.GetRootWindow();
            if (root == null) return 0;
            var windowHelper = new WindowInteropHelper(root);

            return windowHelper.Handle;
        }
    }
}
