/*
 * Draws an animated marker beside a tree node: a transparent grid holding a left and a right
 * image, chosen by ArrowType, whose opacity pulses forever. The constructor sizes the grid from
 * the node's header, picks the images and offsets, and starts the animations. For Arrow and Move
 * markers, the images also slide inward once the adorner is loaded. GetDesiredTransform adds
 * LeftOffsetImage and TopOffsetImage to the layer's transform to place the marker, and setting
 * LeftOffsetImage asks the adorner layer to recompute that placement.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    public sealed class StiDictionaryAdorner : Adorner
	{
		#region Fields
        /// <summary>
        /// Sole visual child. Measure, arrange and GetVisualChild all pass straight through to it,
        /// so the adorner is exactly the grid's size.
        /// </summary>
        private Grid grid;
        private Image leftImage;
        private Image rightImage;
        /// <summary>
        /// Vertical shift in pixels. It stays 0 except for Move markers, where it is -12 above the
        /// node or +12 below it.
        /// </summary>
        private int TopOffsetImage;
        internal StiTreeViewItem Node;
        public enum ArrowType{Error, Arrow, Move}
        internal ArrowType arrow;
        /// <summary>
        /// True when a Move marker sits above the node. In the constructor it picks the sign of
        /// TopOffsetImage.
        /// </summary>
        internal bool isMoveTop;
        #endregion

        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Backs LeftOffsetImage. AffectsMeasure starts a new measure pass on change, and
        /// IsOffsetValid makes WPF reject NaN with an ArgumentException.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register(
    "LeftOffsetImage", typeof(double), typeof(StiDictionaryAdorner),
    new FrameworkPropertyMetadata(
        double.Epsilon,
        FrameworkPropertyMetadataOptions.AffectsMeasure),
    IsOffsetValid);
/// <summary>
/// Only this CLR setter calls UpdatePosition. A direct SetValue on LeftOffsetProperty stores the
/// value without asking the adorner layer to re-place the adorner.
/// </summary>
public double LeftOffsetImage
{
    get => (double)(GetValue(LeftOffsetProperty) as object);
    set
    {
        SetValue(LeftOffsetProperty, value);
        UpdatePosition();
    }
}
private static bool IsOffsetValid(object value)
{
    double offset = (double)value;
    return double.IsNaN(offset) == false;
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
		{
			return this.grid;
		}

		/// <summary>
		/// Appends a translation by the two offsets after the layer's own transform, so the marker
		/// is shifted relative to the adorned node.
		/// </summary>
		public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
		{
			GeneralTransformGroup result = new GeneralTransformGroup();
			result.Children.Add(base.GetDesiredTransform(transform));
			result.Children.Add(new TranslateTransform(this.LeftOffsetImage, this.TopOffsetImage));
			return result;
		}

        /// <summary>
        /// Parent is an AdornerLayer only after the adorner has been added to one. Before that, as
        /// in the constructor, nothing happens here, and the stored offset is used when the layer
        /// first places the adorner.
        /// </summary>
        private void UpdatePosition()
        {
            var adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(this.AdornedElement);
            }
        }

        /// <summary>
        /// Runs after loading, and only for Arrow and Move markers. Each image's Margin goes from
        /// its starting value of 0 to 10 pixels on its outer side and back every 0.7 seconds, so
        /// both images bob toward the centre.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            ThicknessAnimation leftImageThicknessAnimation = new ThicknessAnimation(this.leftImage.Margin, new Thickness(10, 0, 0, 0), TimeSpan.FromSeconds(0.7));
            leftImageThicknessAnimation.AutoReverse = true;
            leftImageThicknessAnimation.RepeatBehavior = RepeatBehavior.Forever;
            ThicknessAnimation rightImageThicknessAnimation = new ThicknessAnimation(this.rightImage.Margin, new Thickness(0, 0, 10, 0), TimeSpan.FromSeconds(0.7));
            rightImageThicknessAnimation.AutoReverse = true;
            rightImageThicknessAnimation.RepeatBehavior = RepeatBehavior.Forever;

            Storyboard.SetTarget(leftImageThicknessAnimation, this.leftImage);
            Storyboard.SetTargetProperty(leftImageThicknessAnimation, new PropertyPath(Control.MarginProperty));

            Storyboard.SetTarget(rightImageThicknessAnimation, this.rightImage);
            Storyboard.SetTargetProperty(rightImageThicknessAnimation, new PropertyPath(Control.MarginProperty));

            // The storyboard is begun without a containing element, so it depends on the targets
            // set directly on each animation above.
            Storyboard storyboard = new Storyboard();
            storyboard.Children = new TimelineCollection
            {
                leftImageThicknessAnimation,
                rightImageThicknessAnimation
            };
            storyboard.Begin();
        }

        #region Constructor
        /// <summary>
        /// Создает экземпляр текущего класса
        /// </summary>
        /// <param name="adornedElement">Элемент Control, добавляемый к интерфейсу декоратора.</param>
        /// <param name="arrowType">Тип отображаемого элемента animation</param>
        public StiDictionaryAdorner(StiTreeViewItem adornedElement, ArrowType arrowType, bool isMoveTop) :
            base(adornedElement)
        {
            this.Node = adornedElement;
            this.arrow = arrowType;
            this.isMoveTop = isMoveTop;

            // Width padding added to the header: 44 for a leaf, 62 when the node has children,
            // plus 20 for any non-error marker.
            int offset = (adornedElement.Items.Count > 0) ? 62 : 44;
            offset += (this.arrow != ArrowType.Error) ? 20 : 0;

            // Left shift: 0 for a leaf, -18 with children, another -10 for non-error markers, then
            // the node's own Offset. Example: a parent node with an Arrow marker gets width header
            // + 82 and shift Offset - 28.
            double offset1 = (adornedElement.Items.Count > 0) ? -18 : 0;
            offset1 += (this.arrow != ArrowType.Error) ? -10 : 0;

            offset1 += adornedElement.Offset;

            var stp = adornedElement.Header as StackPanel;
            // Uses the header's measured size, so the header should already have been laid out. If
            // the header is not a StackPanel, the node's whole desired width is used with no
            // padding.
            this.grid = new Grid()
            {
                Height = 24,
                Width = stp != null ? (stp.DesiredSize.Width + offset) : adornedElement.DesiredSize.Width,
            };

            this.Width = this.grid.Width;
            this.Height = this.grid.Height;
            // A Transparent rather than null background makes the whole grid area take part in hit
            // testing.
            this.grid.Background = Brushes.Transparent;

            this.leftImage = new Image()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };

            this.rightImage = new Image()
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
            };

            this.grid.Children.Add(this.leftImage);
            this.grid.Children.Add(this.rightImage);

            if (arrowType != ArrowType.Error)
            {
                if (arrowType == ArrowType.Arrow)
                {
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.GreenLeftArrow(), leftImage);
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.GreenRightArrow(), rightImage);
                }
                else
                {
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.MoveLeft(), leftImage);
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.MoveRight(), rightImage);
                    // Move markers shift up 12 pixels when isMoveTop is set, otherwise -12 + 24 =
                    // 12 pixels down.
                    this.TopOffsetImage = -12;
                    if (!isMoveTop) this.TopOffsetImage += 24;
                }

                this.LeftOffsetImage = offset1;
                DoubleAnimation da = new DoubleAnimation(0.3, 1, new Duration(TimeSpan.FromSeconds(0.7)));
                da.AutoReverse = true;
                da.RepeatBehavior = RepeatBehavior.Forever;
                // Opacity pulses from 0.3 to 1 and back every 0.7 seconds, forever. The margin
                // animations wait for Loaded.
                this.BeginAnimation(OpacityProperty, da);
                Loaded += This_Loaded;
            }
            else
            {
                // Error markers show a red cross on each side, do not slide, and pulse faster,
                // every 0.5 seconds.
                StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.RedCross(), leftImage);
                StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.RedCross(), rightImage);
                this.LeftOffsetImage = offset1;
                DoubleAnimation da = new DoubleAnimation(0.3, 1, new Duration(TimeSpan.FromSeconds(0.5)));
                da.AutoReverse = true;
                da.RepeatBehavior = RepeatBehavior.Forever;
                this.BeginAnimation(OpacityProperty, da);
            }
        }
        #endregion
    }
}
