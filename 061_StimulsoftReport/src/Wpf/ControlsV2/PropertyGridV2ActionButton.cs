/*
 * A Button variant used for property grid actions. It reports its own control identifier and loads
 * the default theme outside design mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ActionButton : Button, IStiWpfV2Control
    {
        #region Constructor
        public PropertyGridV2ActionButton()
        {
            // The theme load is skipped in design mode, so the designer renders the stock Button
            // style.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2ActionButton;
        }
        #endregion
    }
}
