/*
 * Tab control whose theme is loaded in Win11 mode, while the other controls here load Default. In
 * the designer no theme is loaded.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDesignerEmptyTabControlV2 : TabControl, IStiWpfV2Control
    {
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDesignerEmptyTabControlV2;
        }

        /// <summary>
        /// Fixed at Win11 and read by the constructor when loading the theme.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode
        {
            get
            {
                return StiWpfV2ThemeMode.Win11;
            }
        }

        public StiDesignerEmptyTabControlV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
    }
}
