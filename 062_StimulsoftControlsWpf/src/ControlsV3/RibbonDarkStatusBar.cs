using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Tool bar used as the designer's status bar; its corners follow the window (rounded at the bottom
    /// unless the window is maximized), its look comes from the theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonDarkStatusBar : ToolBar, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonDarkStatusBar;
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(RibbonDarkStatusBar), new PropertyMetadata(new CornerRadius()));

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        #endregion

        #region Constructors
        public RibbonDarkStatusBar()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
