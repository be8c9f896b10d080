/*
 * A ContentControl that loads its V3 theme in the constructor and identifies itself through a
 * fixed V3 control ID.
 */
using System.ComponentModel;
using System.Windows.Controls;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonWindowContentSimple : ContentControl, IStiWpfV3Control
    {
        public RibbonWindowContentSimple()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV3Control
        /// <summary>
        /// Always returns the same constant ID, independent of content or state.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonWindowContentSimple;
        }
        #endregion IStiWpfV3Control
    }
}
