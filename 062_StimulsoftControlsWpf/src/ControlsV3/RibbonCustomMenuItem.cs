/*
 * A MenuItem that derives directly from MenuItem rather than StiMenuItem, reports its own V3
 * control ID and passes itself to the theme helper on construction.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class RibbonCustomMenuItem : MenuItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonCustomMenuItem;
        }

        #endregion

        #region Constructor

        public RibbonCustomMenuItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #endregion
    }
}
