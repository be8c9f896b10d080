#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiToggleButton2 : StiToggleButton
    {
        #region Methods.override
        /// <summary>
        /// Reports a fixed identifier so the factory can tell this variant apart from other toggle
        /// buttons and give it its own look.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiToggleButton2;
        }
        #endregion Methods.override
    }
}
