/*
 * A Button for the property grid that adds a bindable CornerRadius for its template. It reports
 * its own control identifier and loads the default theme outside design mode.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2Button : Button, IStiWpfV2Control
    {
        /// <summary>
        /// Defaults to zero on all corners, so the button has square corners unless the property is
        /// set.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius),
            typeof(CornerRadius),
            typeof(PropertyGridV2Button),
            new PropertyMetadata(new CornerRadius(0)));

        public PropertyGridV2Button()
        {
            // The theme load is skipped in design mode; the CornerRadius property is still
            // registered and settable there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridV2Button;
        }

        /// <summary>
        /// Gets or sets corner radius
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
