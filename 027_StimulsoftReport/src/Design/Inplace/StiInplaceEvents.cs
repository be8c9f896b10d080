using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Inplace
{
    /// <summary>
    /// The class uses to catch inplace designers component wrapper changes and make some actions
    /// </summary>
    public static class StiInplaceEvents
    {
        #region Events
        /// <summary>
        /// Raised with the changed component as the sender. Editor forms subscribe while they are
        /// loaded.
        /// </summary>
        public static event EventHandler Changed;
        #endregion

        #region Methods
        public static void InvokeChanged(StiComponent component)
        {
            Changed?.Invoke(component, EventArgs.Empty);
        }
        #endregion
    }
}
