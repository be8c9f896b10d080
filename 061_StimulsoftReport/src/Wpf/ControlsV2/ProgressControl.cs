using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The busy mark that the designer's windows show while they load pages or data: a ring that is shown only while
    /// IsActive is set.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ProgressControl : Control
    {
        #region Properties
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(ProgressControl), new PropertyMetadata(false, OnIsActiveChanged));

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProgressControl)d).UpdateMark();
        }
        #endregion

        private void UpdateMark()
        {
            if (this.Template?.FindName("PART_Mark", this) is UIElement mark)
                mark.Visibility = this.IsActive ? Visibility.Visible : Visibility.Hidden;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateMark();
        }

        public ProgressControl()
        {
            var ring = new FrameworkElementFactory(typeof(Ellipse), "PART_Mark");
            ring.SetValue(Shape.StrokeProperty, Brushes.SteelBlue);
            ring.SetValue(Shape.StrokeThicknessProperty, 3.0);
            ring.SetValue(Shape.StrokeDashArrayProperty, new DoubleCollection { 4, 2 });
            ring.SetValue(FrameworkElement.MinWidthProperty, 16.0);
            ring.SetValue(FrameworkElement.MinHeightProperty, 16.0);
            ring.SetValue(UIElement.VisibilityProperty, Visibility.Hidden);

            this.Template = new ControlTemplate(typeof(ProgressControl)) { VisualTree = ring };
        }
    }
}
