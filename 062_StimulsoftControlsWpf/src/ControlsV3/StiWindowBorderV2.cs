/*
 * A themed ContentControl for a window frame, with a CornerRadius dependency property and a close
 * button wired from its template. When the template contains a Button named PART_ButtonClose,
 * clicking it marks the event handled and closes OwnerWindow. Nothing is closed while OwnerWindow
 * is null. The constructor sets CornerRadius to 9 as a local value, which replaces the registered
 * default of 0.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiWindowBorderV2 : ContentControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiWindowBorderV2;
        }

        #endregion IStiWpfV3Control

        #region DependencyProperty
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",
            typeof(CornerRadius), typeof(StiWindowBorderV2), new PropertyMetadata(new CornerRadius(0.0)));
        #endregion DependencyProperty

        /// <summary>
        /// The window that the close button closes. Code in this assembly must assign it for the
        /// button to have any effect.
        /// </summary>
        internal StiWindowV2 OwnerWindow { get; set; }

        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)this.GetValue(CornerRadiusProperty);
            }
            set
            {
                this.SetValue(CornerRadiusProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            #region button close
            // A template without a Button named PART_ButtonClose leaves the control without a
            // working close button.
            if (GetTemplateChild("PART_ButtonClose") is Button buttonClose)
            {
                buttonClose.Click += ButtonClose_Click;
            }
            #endregion button close
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // The click is marked handled before closing, so it does not continue routing to
            // ancestors.
            e.Handled = true;
            OwnerWindow?.Close();
        }

        public StiWindowBorderV2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            // A local value ranks above style setters in WPF, so a theme style cannot override
            // this radius of 9.
            SetValue(CornerRadiusProperty, new CornerRadius(9));
        }
    }
}
