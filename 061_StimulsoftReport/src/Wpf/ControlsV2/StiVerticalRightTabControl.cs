/*
 * Tab control that loads the default theme outside the designer and reports its identifier through
 * IStiWpfV2Control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiVerticalRightTabControl : TabControl, IStiWpfV2Control
    {
        /// <summary>
        /// Not virtual, unlike StiTabControl, so subclasses cannot change the identifier.
        /// </summary>
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiVerticalRightTabControl;
        }

        public StiVerticalRightTabControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
