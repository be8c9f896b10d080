#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class ElledorColorButton : ElledorColorButtonBase
    {
        #region Methods.override
        /// <summary>
        /// Sealed variant with a fixed identifier; the base colour button supplies the behaviour
        /// and this value picks the look.
        /// </summary>
        public override ElledorWpfV3ControlID GetV3ID()
        {
            return ElledorWpfV3ControlID.ElledorColorButton;
        }
        #endregion Methods.override
    }
}
