/*
 * Ties the decorator's visibility to a boolean dependency property. When IsExpanded is true the
 * wrapped child shows; when it is false the child is collapsed and takes no layout space.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PropertyExpanderDecoratorV1 : System.Windows.Controls.Decorator
    {
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Defaults to true. The change callback runs only when the value actually changes, so a
        /// decorator that is never set keeps its starting Visibility.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PropertyExpanderDecoratorV1),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.None,
                    new PropertyChangedCallback(OnIsExpandedChanged), null));

        private static void OnIsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PropertyExpanderDecoratorV1 d = sender as PropertyExpanderDecoratorV1;
            d.Visibility = d.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
