/*
 * A plain WPF button reports its own control ID and loads its theme when constructed.
 */
#pragma warning disable CS1591
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class SmallColorButtonEx : System.Windows.Controls.Button, IStiWpfV2Control
	{
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.SmallColorButtonEx;
        }
        #endregion

        public SmallColorButtonEx()
        {
            // In design mode the constructor returns before theme loading, so the button keeps
            // default styling in the designer.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
    }
}
#pragma warning restore CS1591
