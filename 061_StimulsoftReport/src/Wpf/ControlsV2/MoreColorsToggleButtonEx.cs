/*
 * A WPF toggle button reports its own control ID and loads its theme when constructed.
 */
#pragma warning disable CS1591
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class MoreColorsToggleButtonEx : System.Windows.Controls.Primitives.ToggleButton, IStiWpfV2Control
	{
		#region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.MoreColorsToggleButtonEx;
        }
		#endregion

        public MoreColorsToggleButtonEx()
        {
            // In design mode the constructor returns before the theme is loaded, leaving default
            // toggle button styling.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
    }
}
#pragma warning restore CS1591
