/*
 * Places an animated overlay over a tree node, with one image at each end of a 24-high grid sized
 * from the node's header. The constructor chooses the images by ArrowType, computes a horizontal
 * offset and, for Move, a vertical one, and starts a looping opacity pulse. GetDesiredTransform
 * adds those offsets after the layer's transform, and setting LeftOffsetImage asks the adorner
 * layer to query it again. For Arrow and Move, a margin animation started on Loaded slides the
 * images inward and back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Animation
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiCloudDictionaryAdorner : Adorner
    {
        private Grid grid;

        private Image leftImage;

        private Image rightImage;

        /// <summary>
        /// Vertical shift used by GetDesiredTransform. It is set only for Move, where it is -12
        /// with isMoveTop and 12 without, and it stays 0 for the other types.
        /// </summary>
        private int TopOffsetImage;

        internal StiTreeViewItem Node;

        internal ArrowType arrow;

        internal bool isMoveTop;

        /// <summary>
        /// Horizontal shift of the whole adorner. The default is double.Epsilon, not zero, and a
        /// change triggers a new measure pass.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register("LeftOffsetImage",
            typeof(double),
            typeof(StiCloudDictionaryAdorner),
            new FrameworkPropertyMetadata(double.Epsilon, FrameworkPropertyMetadataOptions.AffectsMeasure),
                new ValidateValueCallback(IsOffsetValid));

        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Rejects only NaN; infinities pass.
        /// </summary>
        private static bool IsOffsetValid(object value)
        {
            var num = (double)value;
            return !double.IsNaN(num);
        }

        public double LeftOffsetImage
        {
            get => (double)this.GetValue(LeftOffsetProperty);
            set
            {
                // Only this CLR setter requests a layer update; SetValue or an animation on
                // LeftOffsetProperty bypasses it.
                this.SetValue(LeftOffsetProperty, value);
                this.UpdatePosition();
            }
        }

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
            => this.grid;

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var generalTransform = new GeneralTransformGroup();
            generalTransform.Children.Add(base.GetDesiredTransform(transform));
            // The translation follows the layer's own transform, so LeftOffsetImage -28 with
            // TopOffsetImage -12 places the adorner 28 left of and 12 above its normal spot.
            generalTransform.Children.Add(new TranslateTransform(this.LeftOffsetImage, this.TopOffsetImage));
            return generalTransform;
        }

        private void UpdatePosition()
        {
            // Before the adorner is in a layer, as during construction, nothing is updated; the
            // offset still applies when the layer first asks for the transform.
            if (this.Parent is AdornerLayer adornerLayer)
                adornerLayer.Update(this.AdornedElement);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Each image moves 10 units toward the centre over 0.7 seconds and, with AutoReverse,
            // back again, repeating forever.
            var thickness1 = new Thickness(10, 0, 0, 0);
            var thickness2 = new Thickness(0, 0, 10, 0);
            var thickFromLeft = new ThicknessAnimation(this.leftImage.Margin, thickness1, TimeSpan.FromSeconds(0.7))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever,
            };
            var thicFromRight = new ThicknessAnimation(this.rightImage.Margin, thickness2, TimeSpan.FromSeconds(0.7))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever,
            };
            Storyboard.SetTarget(thickFromLeft, this.leftImage);
            Storyboard.SetTargetProperty(thickFromLeft, new PropertyPath(Image.MarginProperty));
            Storyboard.SetTarget(thicFromRight, this.rightImage);
            Storyboard.SetTargetProperty(thicFromRight, new PropertyPath(Image.MarginProperty));

            var sb = new Storyboard
            {
                Children = { thickFromLeft, thicFromRight },
            };

            sb.Begin();
        }

        public enum ArrowType
        {
            Error = 0,

            Arrow = 1,

            Move = 2,
        }

        public StiCloudDictionaryAdorner(StiTreeViewItem adornedElement, ArrowType arrowType, bool isMoveTop)
            : base(adornedElement)
        {
            this.Node = adornedElement;
            this.arrow = arrowType;
            this.isMoveTop = isMoveTop;

            // Example: a parent node with Arrow gets 62 + 20 = 82 extra width, and a leaf with
            // Error gets 44.
            double addwidth = adornedElement.Items.Count > 0 ? 62 : 44;
            addwidth += this.arrow != ArrowType.Error ? 20 : 0;

            // Example: a parent node of type Move with Offset 5 gives -18 - 10 + 5 = -23.
            double leftOffset = adornedElement.Items.Count > 0 ? -18 : 0;
            leftOffset += this.arrow != ArrowType.Error ? -10 : 0;
            leftOffset += adornedElement.Offset;
            var header = adornedElement.Header as StackPanel;

            // The header's DesiredSize is read once, so the header must already be measured. A
            // header that is not a StackPanel makes the grid as wide as the node, without
            // addwidth.
            this.grid = new Grid
            {
                Height = 24d,
                Width = header != null
                    ? header.DesiredSize.Width + addwidth
                    : adornedElement.DesiredSize.Width
            };

            this.Width = grid.Width;
            this.Height = grid.Height;
            this.grid.Background = Brushes.Transparent;
            this.leftImage = new Image() { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
            this.rightImage = new Image() { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
            this.grid.Children.Add(this.leftImage);
            this.grid.Children.Add(this.rightImage);

            if (this.arrow != ArrowType.Error)
            {
                if (arrow == ArrowType.Arrow)
                {
                    StiDesignerWpfImages.InitImage(this.leftImage, StiDesignerWpfImages.Animation.GreenLeftArrow(), false);
                    StiDesignerWpfImages.InitImage(this.rightImage, StiDesignerWpfImages.Animation.GreenRightArrow(), false);
                }
                else
                {
                    StiDesignerWpfImages.InitImage(this.leftImage, StiDesignerWpfImages.Animation.MoveLeft(), false);
                    StiDesignerWpfImages.InitImage(this.rightImage, StiDesignerWpfImages.Animation.MoveRight(), false);
                    // Move images sit 12 units higher with isMoveTop, or -12 + 24 = 12 units lower
                    // without it.
                    this.TopOffsetImage = -12;
                    if (!this.isMoveTop)
                    {
                        this.TopOffsetImage += 24;
                    }
                }

                this.LeftOffsetImage = leftOffset;
                // Opacity pulses between 0.3 and 1, taking 0.7 seconds each way. The Error branch
                // pulses the same range at 0.5 seconds.
                var createAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.7))
                {
                    AutoReverse = true,
                    RepeatBehavior = RepeatBehavior.Forever,
                };
                BeginAnimation(UIElement.OpacityProperty, createAnimation);

                // Only Arrow and Move subscribe, so Error images pulse but never slide.
                this.Loaded += new RoutedEventHandler(this.This_Loaded);
            }
            else
            {
                StiDesignerWpfImages.InitImage(this.leftImage, StiDesignerWpfImages.Animation.RedCross(), false);
                StiDesignerWpfImages.InitImage(this.rightImage, StiDesignerWpfImages.Animation.RedCross(), false);
                this.LeftOffsetImage = leftOffset;

                var createAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.5))
                {
                    AutoReverse = true,
                    RepeatBehavior = RepeatBehavior.Forever,
                };
                BeginAnimation(UIElement.OpacityProperty, createAnimation);
            }
        }
    }
}
