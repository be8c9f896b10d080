/*
 * A Window base class that carries corner and caption settings as dependency properties for its
 * template to bind to. On Windows 11 the constructor sets a corner radius of 9 and turns
 * IsWindows11Mode on. On other systems both stay at their defaults, a zero radius and false. The
 * caption text starts collapsed and the caption icon visible, unless a subclass, style or caller
 * changes them.
 */
using System.Windows;

namespace Stimulsoft.App.Setup.Controls
{
    public class StiWindow : Window
    {
        #region Fields
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(StiWindow), new FrameworkPropertyMetadata());

        /// <summary>
        /// No default value is given, so the flag starts false and becomes true only through the
        /// constructor's Windows 11 branch or an explicit set.
        /// </summary>
        public static readonly DependencyProperty IsWindows11ModeProperty = DependencyProperty.Register(nameof(IsWindows11Mode), typeof(bool), typeof(StiWindow), new PropertyMetadata());

        /// <summary>
        /// Typed as Visibility rather than bool, so a template can bind it straight to a Visibility
        /// property without a converter.
        /// </summary>
        public static readonly DependencyProperty ShowCaptionTextProperty = DependencyProperty.Register(nameof(ShowCaptionText), typeof(Visibility), typeof(StiWindow), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// With no default given, the margin starts as a zero Thickness on every side.
        /// </summary>
        public static readonly DependencyProperty CaptionMarginProperty = DependencyProperty.Register(nameof(CaptionMargin), typeof(Thickness), typeof(StiWindow), new PropertyMetadata());
        public static readonly DependencyProperty ShowCaptionIconProperty = DependencyProperty.Register(nameof(ShowCaptionIcon), typeof(Visibility), typeof(StiWindow), new PropertyMetadata(Visibility.Visible));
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
        public bool IsWindows11Mode
        {
            get
            {
                return (bool)GetValue(IsWindows11ModeProperty);
            }
            set
            {
                SetValue(IsWindows11ModeProperty, value);
            }
        }

        public Visibility ShowCaptionText
        {
            get
            {
                return (Visibility)GetValue(ShowCaptionTextProperty);
            }
            set
            {
                SetValue(ShowCaptionTextProperty, value);
            }
        }

        public Thickness CaptionMargin
        {
            get
            {
                return (Thickness)GetValue(CaptionMarginProperty);
            }
            set
            {
                SetValue(CaptionMarginProperty, value);
            }
        }
        public Visibility ShowCaptionIcon
        {
            get
            {
                return (Visibility)GetValue(ShowCaptionIconProperty);
            }
            set
            {
                SetValue(ShowCaptionIconProperty, value);
            }
        }
        #endregion

        public StiWindow()
        {
            if (StiOSVersion.IsWindows11())
            {
                // Windows use a fixed radius of 9, larger than the radius of 2 that
                // StiWpfHelper.Radius gives buttons on the same system.
                CornerRadius = new CornerRadius(9);
                IsWindows11Mode = true;
            }
        }
    }
}
