#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Names the component that a viewer goes to.
    /// </summary>
    public class StiGotoCompEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the component to go to.
        /// </summary>
        public StiComponent Component { get; }
        #endregion

        #region this
        public StiGotoCompEventArgs(StiComponent component)
        {
            this.Component = component;
        }
        #endregion
    }
}
