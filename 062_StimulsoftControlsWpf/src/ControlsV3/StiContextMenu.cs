/*
 * A ContextMenu base class that passes itself to the theme helper on construction and exposes a
 * virtual V3 ID, which OfficeContextMenu overrides.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiContextMenu : ContextMenu, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiContextMenu;
        }

        #endregion

        #region Constructor

        public StiContextMenu()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
