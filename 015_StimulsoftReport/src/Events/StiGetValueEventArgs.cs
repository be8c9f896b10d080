#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries the value that the handlers of a GetValue event give back.
    /// </summary>
    public class StiGetValueEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }
        #endregion
    }
}
