/*
 * Abstract base for the ribbon caption buttons. Each subclass supplies only its GetV3ID value.
 * This class loads the V3 theme in its constructor and adds a CornerRadius dependency property,
 * defaulting to 0, so the template can round the button's corners.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public abstract class StiRibbonAppButtonBase : Button, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public abstract StiWpfV3ControlID GetV3ID();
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

        #region Constructors
        public StiRibbonAppButtonBase() : base()
        {
            // Runs before any subclass constructor body, so a CornerRadius a subclass sets there
            // is applied after the theme has loaded.
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Fields
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(StiRibbonAppButtonBase),
            new PropertyMetadata(new CornerRadius(0)));
        #endregion
    }
}
