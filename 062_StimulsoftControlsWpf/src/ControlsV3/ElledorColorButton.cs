#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorButton : StiColorButtonBase
    {
        #region Methods.override
        /// <summary>
        /// Sealed variant with a fixed identifier; the base colour button supplies the behaviour
        /// and this value picks the look.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiColorButton;
        }
        #endregion Methods.override
    }
}
