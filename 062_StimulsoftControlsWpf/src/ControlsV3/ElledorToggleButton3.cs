#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiToggleButton3 : StiToggleButton
    {
        #region Methods.override
        /// <summary>
        /// Returns its own fixed identifier; copying a sibling's value would make the factory style
        /// this button like that sibling.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiToggleButton3;
        }
        #endregion Methods.override
    }
}
