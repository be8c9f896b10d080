/*
 * Tab item that loads the default theme outside the designer and reports its identifier through
 * IStiWpfV2Control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
	public class StiTabItem : TabItem, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        /// <summary>
        /// Virtual so derived tab items can report their own identifier.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTabItem;
        }
        #endregion

        public StiTabItem()
		{
			if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
	}
}
