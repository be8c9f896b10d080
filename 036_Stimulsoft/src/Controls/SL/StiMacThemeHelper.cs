using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The brushes of the Mac look, from the loaded theme (null where no theme holds them).</summary>
    public static class StiMacThemeHelper
    {
        public static Brush RibbonMacMainTabHeaderBackground => StiThemesHelper.GetBrush("RibbonMacMainTabHeaderBackground");

        public static Brush RibbonMacMainTabHeaderBorderBrush => StiThemesHelper.GetBrush("RibbonMacMainTabHeaderBorderBrush");
    }
}
