using System;
using Stimulsoft.Report.Components;
using System.Windows.Input;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Raised when the right mouse button is clicked over the viewer.
    /// </summary>
    public delegate void StiViewerRightMouseClickEventHandler(object sender, StiViewerRightMouseClickEventArgs e);

    #region StiRightMouseClickEventArgs
    /// <summary>
    /// Describes event of right mouse button click component in viewer
    /// </summary>
    public class StiViewerRightMouseClickEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets component for which right mouse button click raised. Can be null value.
        /// </summary>
        public readonly StiComponent Component;

        private MouseButtonEventArgs args;
        /// <summary>
        /// Gets MouseButtonEventArgs.
        /// </summary>
        public MouseButtonEventArgs Args
        {
            get
            {
                return this.args;
            }
        }
        #endregion

        #region Constructor
        public StiViewerRightMouseClickEventArgs(StiComponent comp, MouseButtonEventArgs args)
        {
            this.Component = comp;
            this.args = args;
        }
        #endregion
    }
    #endregion
}
