using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The "more colors" button at the foot of the ribbon's colour palette (StiRibbonColorsControl).
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class RibbonMoreColorsButton : Button, IStiWpfV2Control
    {
        public RibbonMoreColorsButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonMoreColorsButton;
        }
    }
}
