/*
 * A Button with a CornerRadius dependency property for templates to bind to. On Windows 11 the
 * constructor sets the border thickness to 1 divided by StiScale.Factor and the radius to
 * StiWpfHelper.Radius; elsewhere both keep their defaults.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.App.Setup.Controls
{
    public class StiButton : Button
    {
        #region Fields

        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(StiButton), new FrameworkPropertyMetadata());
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

        public StiButton()
        {
            if (StiOSVersion.IsWindows11())
            {
                // For example, a StiScale.Factor of 1.5 gives a thickness of about 0.67 on every
                // side.
                BorderThickness = new Thickness(1 / StiScale.Factor);
                CornerRadius = new CornerRadius(StiWpfHelper.Radius);
            }
        }
    }
}
