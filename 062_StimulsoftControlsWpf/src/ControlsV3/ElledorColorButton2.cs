#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorButton2 : StiColorButtonBase
    {
        #region Methods.override
        /// <summary>
        /// Differs from the other colour button only in the identifier returned, so the two can
        /// carry different looks.
        /// </summary>
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiColorButton2;
        }
        #endregion Methods.override
    }
}
