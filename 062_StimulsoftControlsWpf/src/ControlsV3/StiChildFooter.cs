/*
 * A ContentControl that reports its own V3 control ID and passes itself to the theme helper when
 * constructed.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChildFooter : ContentControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiChildFooter;
        }

        #endregion

        #region Constructor

        public StiChildFooter()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
