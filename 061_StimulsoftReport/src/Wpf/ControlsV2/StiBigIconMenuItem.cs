using Stimulsoft.Report.Wpf.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [ContentProperty("Header")]
    [DefaultProperty("Header")]
    [DesignTimeVisible(false)]
    public sealed class StiBigIconMenuItem : StiMenuItem
    {
        #region Constructors/Destructors
        public StiBigIconMenuItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region IStiWpfV2Control
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiBigIconMenuItem;
        }
        #endregion
    }
}
