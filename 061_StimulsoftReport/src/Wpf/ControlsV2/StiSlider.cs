/*
 * Slider that, outside the designer, loads its Default-mode V2 theme. On Windows 11 it also sets a
 * uniform border of StiScale.ScaleThickness.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiSlider : Slider, IStiWpfV2Control
    {
        public StiSlider()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            if (StiOSVersion.IsWindows11())
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiSlider;
        }
    }
}
