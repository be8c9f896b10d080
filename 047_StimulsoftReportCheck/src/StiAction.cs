#region Using
using System;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Base for the actions that a check offers to mend the problem it found.
    /// </summary>
    public abstract class StiAction
    {
        #region Properties
        public abstract string Name
        {
            get;
        }

        public abstract string Description
        {
            get;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies the action to the element of the check; elementName is the name the check shows for it.
        /// </summary>
        public virtual void Invoke(StiReport report, object element, string elementName)
        {
        }
        #endregion
    }
}
