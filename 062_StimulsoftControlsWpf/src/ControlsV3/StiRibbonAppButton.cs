/*
 * A plain Button whose only additions are loading its V3 control theme in the constructor and
 * reporting its own identifier through GetV3ID.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppButton : Button, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppButton;
        }
        #endregion

        #region Constructors
        public StiRibbonAppButton() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
