#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries a value to and from the handlers of an event.
    /// </summary>
    public class StiValueEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }
        #endregion

        #region this
        public StiValueEventArgs()
        {
        }

        public StiValueEventArgs(object value)
        {
            this.Value = value;
        }
        #endregion
    }
}
