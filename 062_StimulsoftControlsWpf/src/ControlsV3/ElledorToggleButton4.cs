#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class ElledorToggleButton4 : ElledorToggleButton
    {
        #region Methods.override
        /// <summary>
        /// Each toggle variant must return a distinct identifier, because the identifier alone is
        /// what selects the look applied.
        /// </summary>
        public override ElledorWpfV3ControlID GetV3ID()
        {
            return ElledorWpfV3ControlID.ElledorToggleButton4;
        }
        #endregion Methods.override
    }
}
