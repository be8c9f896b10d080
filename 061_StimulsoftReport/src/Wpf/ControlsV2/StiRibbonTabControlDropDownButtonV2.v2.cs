/*
 * A drop-down button for the ribbon tab control. It reports its own control ID, always uses the
 * Win11 theme mode, and adds a ShowDropDownArrow visibility property.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiRibbonTabControlDropDownButtonV2 : DropDownButton
    {
        #region Properties
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonTabControlDropDownButtonV2;
        }
        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;

        /// <summary>
        /// Dependency property backing ShowDropDownArrow, with Visible as the default, so styles
        /// and bindings can set it like any other property.
        /// </summary>
        public static readonly DependencyProperty ShowDropDownArrowProperty = DependencyProperty.Register("ShowDropDownArrow", typeof(Visibility), typeof(StiRibbonTabControlDropDownButtonV2), new FrameworkPropertyMetadata(Visibility.Visible));
        public Visibility ShowDropDownArrow
        {
            get
            {
                return (Visibility)GetValue(ShowDropDownArrowProperty);
            }
            set
            {
                SetValue(ShowDropDownArrowProperty, value);
            }
        }
        #endregion
    }
}
