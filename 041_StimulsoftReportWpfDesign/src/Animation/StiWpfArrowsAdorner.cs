using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Animation
{
    /// <summary>
    /// Drop marker over a report tree item while a component is dragged in the tree: sliding green arrows over a container
    /// (the component goes into it), move marks over a component (it goes beside it), pulsing red crosses where the drop is
    /// refused (the item lies in the dragged component itself).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfArrowsAdorner : Adorner
    {
        #region Fields
        private readonly Grid grid;
        private readonly Image leftImage;
        private readonly Image rightImage;
        private readonly double topOffset;
        private readonly double leftOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;
        #endregion

        #region Methods.override
        protected override Size MeasureOverride(Size constraint)
        {
            this.grid.Measure(constraint);
            return this.grid.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.grid.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return this.grid;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));
            return group;
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            var left = new ThicknessAnimation(leftImage.Margin, new Thickness(10, 0, 0, 0), TimeSpan.FromSeconds(0.7))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            var right = new ThicknessAnimation(rightImage.Margin, new Thickness(0, 0, 10, 0), TimeSpan.FromSeconds(0.7))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            leftImage.BeginAnimation(FrameworkElement.MarginProperty, left);
            rightImage.BeginAnimation(FrameworkElement.MarginProperty, right);
        }
        #endregion

        public StiWpfArrowsAdorner(StiTreeViewItem adornedElement, bool isMirrow)
            : base(adornedElement)
        {
            this.IsHitTestVisible = false;

            bool isCross = isMirrow || !(adornedElement.Tag is StiComponent);
            bool isContainer = adornedElement.Tag is StiContainer;

            double widthOffset = adornedElement.Items.Count > 0 ? 62 : 44;
            double offset = adornedElement.Items.Count > 0 ? -18 : 0;
            if (!isCross)
            {
                widthOffset += 20;
                offset -= 10;
            }
            this.leftOffset = offset;

            var panel = adornedElement.Header as StackPanel;
            this.grid = new Grid
            {
                Height = 18,
                Width = panel != null ? panel.DesiredSize.Width + widthOffset : adornedElement.DesiredSize.Width,
                Background = Brushes.Transparent
            };

            this.leftImage = new Image { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center, Stretch = Stretch.None };
            this.rightImage = new Image { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center, Stretch = Stretch.None };
            this.grid.Children.Add(this.leftImage);
            this.grid.Children.Add(this.rightImage);

            if (isCross)
            {
                this.leftImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.RedCross());
                this.rightImage.Source = this.leftImage.Source;
                this.topOffset = 3;
                this.BeginAnimation(OpacityProperty, new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.5))
                {
                    AutoReverse = true,
                    RepeatBehavior = RepeatBehavior.Forever
                });
                return;
            }

            if (isContainer)
            {
                this.leftImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.GreenLeftArrow());
                this.rightImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.GreenRightArrow());
                this.topOffset = 3;
            }
            else
            {
                this.leftImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.MoveLeft());
                this.rightImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.MoveRight());
                this.topOffset = -7;
            }

            this.BeginAnimation(OpacityProperty, new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.7))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            });
            this.Loaded += This_Loaded;
        }
    }
}
