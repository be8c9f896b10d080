using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiContextMenu : ContextMenu, IStiWpfV2Control
    {
        #region Methods
        public StiContextMenu()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiContextMenu;
        }
        #endregion
        #endregion
    }
}
