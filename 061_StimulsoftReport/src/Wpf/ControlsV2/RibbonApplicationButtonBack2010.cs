/*
 * Toggle button that reports its V2 control ID and loads its theme from its own ThemeMode
 * property, which is fixed to Win11.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonApplicationButtonBack2010 : ToggleButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonApplicationButtonBack2010;
        #endregion

        public RibbonApplicationButtonBack2010()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // The ThemeMode initializer runs before this constructor body, and the property is
            // get-only. The theme is therefore always loaded in Win11 mode, not Default.
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }

        #region Properties.ThemeMode
        /// <summary>
        /// Returns the theme mode of this control.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode { get; } = StiWpfV2ThemeMode.Win11;
        #endregion
    }
}
