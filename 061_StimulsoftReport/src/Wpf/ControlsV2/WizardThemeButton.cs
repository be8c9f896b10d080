/*
 * A radio button reports its own control ID and loads its theme when constructed.
 */
#pragma warning disable CS1591
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class WizardThemeButton : System.Windows.Controls.RadioButton, IStiWpfV2Control
	{
		#region IStiV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.WizardThemeButton;
        }
		#endregion

        public WizardThemeButton()
        {
            // In design mode the constructor returns before theme loading, so the designer shows
            // default radio button styling.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
		}
    }
}
#pragma warning restore CS1591
