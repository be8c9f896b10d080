/*
 * A UserControl that identifies itself as DockingPanel and carries a CornerRadius dependency
 * property. Its constructor loads the theme in default mode and, on Windows 11, sets a scaled
 * border thickness.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class DockingPanel : UserControl, IStiWpfV2Control
    {
        #region DependencyProperty
        /// <summary>
        /// Registered without metadata, so the value starts as an all-zero CornerRadius; nothing in
        /// this class changes it.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(DockingPanel));

        #endregion

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.DockingPanel;
        }
        #endregion

        #region Properties
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }
        #endregion

        public DockingPanel()
        {
            // In the designer the constructor stops here, so no theme is loaded and the border
            // keeps its default.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // Only on Windows 11 is the border set, with the same scaled thickness on all four
            // sides.
            if (StiOSVersion.IsWindows11())
                this.BorderThickness = new Thickness(StiScale.ScaleThickness);
        }
    }
}
