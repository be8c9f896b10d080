/*
 * A TextBlock that takes its look from the shared V3 theme helper when it is constructed and
 * reports a fixed V3 control ID.
 */
using System.ComponentModel;
using System.Windows.Controls;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonWindowContentHeaderSimple : TextBlock, IStiWpfV3Control
    {
        public RibbonWindowContentHeaderSimple()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control
        /// <summary>
        /// Returns a constant, so every instance reports the same ID whatever its state.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonWindowContentHeaderSimple;
        }
        #endregion IStiWpfV3Control
    }
}
