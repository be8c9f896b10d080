#region Using directives

using System.ComponentModel;

#endregion Using directives

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// This class supports ElledorWpfControlsFactory and should not be used in applications!
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class ElledorColorButton2 : ElledorColorButtonBase
    {
        #region Methods.override
        /// <summary>
        /// Differs from the other colour button only in the identifier returned, so the two can
        /// carry different looks.
        /// </summary>
        public override ElledorWpfV3ControlID GetV3ID()
        {
            return ElledorWpfV3ControlID.ElledorColorButton2;
        }
        #endregion Methods.override
    }
}
