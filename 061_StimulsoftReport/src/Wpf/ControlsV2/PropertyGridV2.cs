/*
 * An internal ContentControl that hosts property grid content. It reports its own control
 * identifier and loads the default theme outside design mode.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class PropertyGridV2 : System.Windows.Controls.ContentControl, IStiWpfV2Control
    {
        #region Constructor
        public PropertyGridV2()
        {
            // The theme load is skipped in design mode, so the designer shows the plain
            // ContentControl.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2;
        }
        #endregion
    }
}
