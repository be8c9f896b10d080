/*
 * Derives a ToggleButton that always loads the Win11 theme outside the designer. GetV2ID returns
 * its control ID.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonApplicationButtonV2 : ToggleButton, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// This is a fixed value rather than a setting. The constructor passes it to the theme
        /// loader, so this button never uses the Default theme.
        /// </summary>
        public StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;
        #endregion

        #region Methods
        public StiRibbonApplicationButtonV2()
        {
            // Inside the designer, construction ends before any theme is applied.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonApplicationButtonV2;
        }
        #endregion
    }
}
