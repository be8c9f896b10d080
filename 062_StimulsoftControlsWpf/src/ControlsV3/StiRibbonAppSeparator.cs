/*
 * A separator that adds nothing to the base Separator except loading its V3 control theme in the
 * constructor and reporting its own identifier through GetV3ID.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppSeparator : Separator, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppSeparator;
        }
        #endregion

        #region Constructors        
        public StiRibbonAppSeparator() : base()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
