/*
 * Sealed window button on StiRibbonWindowButtonBaseV2 that returns its V2 control ID and themes
 * itself from its own ThemeMode instead of the default mode.
 */
using System.ComponentModel;
using System.Windows;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMinimizeToWindowV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiRibbonWindowButtonMinimizeToWindowV2;
        #endregion

        public StiRibbonWindowButtonMinimizeToWindowV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // ThemeMode is already Win11 here because its initializer runs first, and it has no
            // setter, so the Win11 theme is always loaded.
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
