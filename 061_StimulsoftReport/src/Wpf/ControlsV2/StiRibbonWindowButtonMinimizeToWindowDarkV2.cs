/*
 * Sealed window button built on StiRibbonWindowButtonBaseV2 that reports its V2 control ID. It
 * loads its theme from its own ThemeMode property rather than the default mode.
 */
using System.ComponentModel;
using System.Windows;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMinimizeToWindowDarkV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiRibbonWindowButtonMinimizeToWindowDarkV2;
        #endregion

        public StiRibbonWindowButtonMinimizeToWindowDarkV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Property initializers run before the constructor body, and ThemeMode is get-only, so
            // this always loads the Win11 theme.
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
