/*
 * Public pass-throughs to StiWpfV3ThemeHelper.Resources for styles held in the V3 theme
 * dictionaries. Each call loads the owning ID's dictionary on first use and returns null if the
 * key holds no Style.
 */
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public static class StiWpfV3ResourceHelper
    {
        public static Style GetScrollViewerStyle()
        {
            return StiWpfV3ThemeHelper.Resources.GetScrollViewerStyle();
        }

        public static Style GetPasswordBoxStyle()
        {
            return StiWpfV3ThemeHelper.Resources.GetPasswordBoxStyle();
        }

        public static Style GetLoginPasswordBoxStyle()
        {
            return StiWpfV3ThemeHelper.Resources.GetLoginPasswordBoxStyle();
        }
    
        public static Style DataGridV2CheckBoxCellStyle()
        {
            return StiWpfV3ThemeHelper.Resources.DataGridV2CheckBoxCellStyle();
        }
    }
}
