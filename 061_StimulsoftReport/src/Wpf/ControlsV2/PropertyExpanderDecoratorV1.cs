/*
 * A decorator that sets its own Visibility from IsExpanded, without any animation.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class PropertyExpanderDecoratorV1 : Decorator
    {
        /// <summary>
        /// Defaults to true. Because the callback runs only on a change, the initial Visible state
        /// comes from Visibility's own default.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded",
            typeof(bool),
            typeof(PropertyExpanderDecoratorV1),
            new FrameworkPropertyMetadata(true, OnIsExpandedChanged));

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        private static void OnIsExpandedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var decorator = sender as PropertyExpanderDecoratorV1;
            // For example, IsExpanded false gives Collapsed, which removes the decorator and its
            // child from layout.
            decorator.Visibility = decorator.IsExpanded ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
