using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiListBoxItem : ListBoxItem, IStiWpfV2Control
	{
        #region Methods
        public StiListBoxItem()
		{
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        #region IStiWpfV2Control
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiListBoxItem;
        }
        #endregion
        #endregion
    }
}
