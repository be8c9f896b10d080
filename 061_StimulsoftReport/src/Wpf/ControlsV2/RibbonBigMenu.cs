/*
 * Derives a themed Menu, with the theme loaded at run time only. It identifies itself through
 * GetV2ID with a constant control ID.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonBigMenu : Menu, IStiWpfV2Control
    {
        #region Methods
        public RibbonBigMenu()
        {
            // The designer path skips theme loading, so no theme resources are needed at design
            // time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonBigMenu;
        }
        #endregion
    }
}
