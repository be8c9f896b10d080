/*
 * A ToggleButton with a CornerRadius dependency property for templates to bind to. On Windows 11
 * the constructor sets the border thickness to 1 divided by StiScale.Factor and the radius to
 * StiWpfHelper.Radius; otherwise both stay at their defaults.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.App.Setup.Controls
{
    public class StiRadioButton : ToggleButton
    {
        #region Fields

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(StiRadioButton), new FrameworkPropertyMetadata());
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

        public StiRadioButton()
        {
            if (StiOSVersion.IsWindows11())
            {
                BorderThickness = new Thickness(1 / StiScale.Factor);
                CornerRadius = new CornerRadius(StiWpfHelper.Radius);
            }
        }
    }
}
