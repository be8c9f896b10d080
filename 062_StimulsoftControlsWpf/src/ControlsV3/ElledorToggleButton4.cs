#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiToggleButton4 : StiToggleButton
    {
        #region Methods.override
        /// <summary>
        /// Each toggle variant must return a distinct identifier, because the identifier alone is
        /// what selects the look applied.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiToggleButton4;
        }
        #endregion Methods.override
    }
}
