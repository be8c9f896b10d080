#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class ElledorToggleButton2 : ElledorToggleButton
    {
        #region Methods.override
        /// <summary>
        /// Reports a fixed identifier so the factory can tell this variant apart from other toggle
        /// buttons and give it its own look.
        /// </summary>
        public override ElledorWpfV3ControlID GetV3ID()
        {
            return ElledorWpfV3ControlID.ElledorToggleButton2;
        }
        #endregion Methods.override
    }
}
