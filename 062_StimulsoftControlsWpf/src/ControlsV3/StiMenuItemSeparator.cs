/*
 * A Separator that reports its own V3 control ID and passes itself to the theme helper when
 * constructed.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiMenuItemSeparator : Separator, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiMenuItemSeparator;
        }

        #endregion

        #region Constructor

        public StiMenuItemSeparator()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
