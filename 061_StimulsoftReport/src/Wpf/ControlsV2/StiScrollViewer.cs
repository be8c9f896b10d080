/*
 * Scroll viewer that, outside the designer, loads the theme named by its virtual ThemeMode. The
 * default is Win11. On Windows 11 it also gets a uniform border of StiScale.ScaleThickness.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiScrollViewer : ScrollViewer, IStiWpfV2Control
    {
        public StiScrollViewer()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Because ThemeMode is virtual and read here, a subclass override picks the theme
            // while this constructor runs.
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);

            if (StiOSVersion.IsWindows11())
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiScrollViewer;
        }

        public virtual StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }
    }
}
