/*
 * Draws an 18-pixel-high strip over a tree view item with one image at each end and makes it
 * pulse. The constructor picks the images, the strip's width and its offsets, then starts an
 * endless opacity animation. GetDesiredTransform moves the whole adorner by LeftOffsetImage and
 * TopOffsetImage. For arrow images only, a Loaded handler also slides both images 10 pixels inward
 * and back forever. Red crosses pulse but never slide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
using Stimulsoft.Report.Components;
using ObtaFen.Images;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    internal sealed class StiCloudArrowsAdorner : Adorner
    {
        private Grid grid;
        private Image leftImage;
        private Image rightImage;
        /// <summary>
        /// Vertical shift applied in GetDesiredTransform: 3 for green arrows and crosses, -7 for
        /// move images.
        /// </summary>
        private int TopOffsetImage;
        /// <summary>
        /// Chosen once in the constructor. If Tag holds neither type and isEnabled is false, the
        /// field keeps its default, Cross, because that is the enum's first member.
        /// </summary>
        internal TypeArrow arrow;

        #region Properties

        /// <summary>
        /// Registered with AffectsMeasure, so a new value remeasures the adorner. The default of
        /// double.Epsilon gives an effectively zero shift until the constructor sets a value.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register("LeftOffsetImage", typeof(double),
            typeof(StiCloudArrowsAdorner),
            new FrameworkPropertyMetadata(double.Epsilon,
                FrameworkPropertyMetadataOptions.AffectsMeasure),
            IsOffsetValid);

        /// <summary>
        /// Validation callback: a NaN offset is refused by SetValue instead of being stored and
        /// reaching the TranslateTransform.
        /// </summary>
        private static bool IsOffsetValid(object value)
        {
            double offset = (double)value;
            return !double.IsNaN(offset);
        }

        public double LeftOffsetImage
        {
            get
            {
                return (double)GetValue(LeftOffsetProperty);
            }

            set
            {
              
                    SetValue(LeftOffsetProperty, value);
              
                // The transform is only re-read when the adorner layer updates. While the
                // constructor runs, Parent is still null, so this step is skipped and the first
                // layout picks up the value.
                var adornerLayer = Parent as AdornerLayer;
                if (adornerLayer != null)
                {
                    adornerLayer.Update(AdornedElement);
                }
            }
        }

        /// <summary>
        /// The grid is the only visual child, so GetVisualChild returns it for any index.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }
        #endregion

        #region MethodsOverride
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
        /// The base transform comes first and the translation second, so the offsets are applied in
        /// the adorned element's own coordinates.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.LeftOffsetImage, this.TopOffsetImage));
            return result;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Starts when the adorner is loaded. Each image's margin animates from its current value
        /// toward 10 on its outer side, pushing the left image right and the right image left. Each
        /// animation takes 0.7 s, reverses, and repeats forever.
        /// </summary>
        void This_Loaded(object sender, RoutedEventArgs e)
        {
            ThicknessAnimation leftImageMarginAnimation = new ThicknessAnimation(leftImage.Margin, new Thickness(10, 0, 0, 0), TimeSpan.FromSeconds(0.7));
            leftImageMarginAnimation.AutoReverse = true;
            leftImageMarginAnimation.RepeatBehavior = RepeatBehavior.Forever;
            ThicknessAnimation rightImageMarginAnimation = new ThicknessAnimation(rightImage.Margin, new Thickness(0, 0, 10, 0), TimeSpan.FromSeconds(0.7));
            rightImageMarginAnimation.AutoReverse = true;
            rightImageMarginAnimation.RepeatBehavior = RepeatBehavior.Forever;
            Storyboard.SetTarget(leftImageMarginAnimation, leftImage);
            Storyboard.SetTargetProperty(leftImageMarginAnimation, new PropertyPath(Image.MarginProperty));
            Storyboard.SetTarget(rightImageMarginAnimation, rightImage);
            Storyboard.SetTargetProperty(rightImageMarginAnimation, new PropertyPath(Image.MarginProperty));

            Storyboard storyboard = new Storyboard
            {
                Children = { leftImageMarginAnimation, rightImageMarginAnimation }
            };
            storyboard.Begin();
        }
        #endregion

        #region Constructor
        public StiCloudArrowsAdorner(StiTreeViewItem adornedElement, bool isEnabled)
            : base(adornedElement)
        {
            // Hit testing is off, so the overlay never takes mouse input from the item below it.
            this.IsHitTestVisible = false;
            if ((adornedElement.Tag as StiContainer) != null)
            {
                arrow = TypeArrow.Arrow;
            }
            else if ((adornedElement.Tag as StiComponent) != null)
            {
                arrow = TypeArrow.Move;
            }
            // isEnabled overrides the Tag-based choice, so even a container or component gets the
            // cross.
            if (isEnabled) arrow = TypeArrow.Cross;
            double widthOffset = 0.0d;
            double leftOffset;
            // Items with children get a wider strip and start 18 pixels further left.
            if (adornedElement.Items.Count > 0)
            {
                widthOffset = 62;
                leftOffset = -18;
            }
            else
            {
                widthOffset = 44;
                leftOffset = 0;
            }
            // Arrow and move images need 20 more pixels of width and shift 10 pixels left. For
            // example, an item with children and a container Tag gets width header + 82 and left
            // offset -28 plus the item's Offset.
            if (arrow != TypeArrow.Cross)
            {
                widthOffset += 20;
                leftOffset -= 10;
            }
            leftOffset += adornedElement.Offset;
            StackPanel st = (adornedElement.Header as StackPanel);

            // If the header is not a StackPanel, the item's own desired width is used and the
            // computed widthOffset is ignored.
            grid = new Grid
            {
                Height = 18,
                Width = (st == null) ? (adornedElement.DesiredSize.Width) : (st.DesiredSize.Width + widthOffset)
            };
            // The adorner copies the grid's size so that measure and arrange work with the same
            // fixed dimensions.
            Width = grid.Width;
            Height = grid.Height;
            grid.Background = Brushes.Transparent;
            leftImage = new Image { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
            rightImage = new Image { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
            grid.Children.Add(leftImage);
            grid.Children.Add(rightImage);
            if (arrow != TypeArrow.Cross)
            {
                if (arrow == TypeArrow.Arrow)
                {
                    StiDesignerWpfImages.InitImage(leftImage, StiDesignerWpfImages.Animation.GreenLeftArrow());
                    StiDesignerWpfImages.InitImage(rightImage, StiDesignerWpfImages.Animation.GreenRightArrow());
                    this.TopOffsetImage = 3;
                }
                else
                {
                    StiDesignerWpfImages.InitImage(leftImage, StiDesignerWpfImages.Animation.MoveLeft());
                    StiDesignerWpfImages.InitImage(rightImage, StiDesignerWpfImages.Animation.MoveRight());
                    this.TopOffsetImage = -7;
                }
                this.LeftOffsetImage = leftOffset;

                DoubleAnimation opacityAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.7));
                opacityAnimation.AutoReverse = true;
                opacityAnimation.RepeatBehavior = RepeatBehavior.Forever;
                // Opacity runs from 0.3 to 1 over 0.7 s, reverses, and repeats forever. The margin
                // slide is also hooked up here, so only arrow images move.
                BeginAnimation(OpacityProperty, opacityAnimation);
                Loaded += new RoutedEventHandler(this.This_Loaded);
            }
            else
            {
                StiDesignerWpfImages.InitImage(leftImage, StiDesignerWpfImages.Animation.RedCross());
                StiDesignerWpfImages.InitImage(rightImage, StiDesignerWpfImages.Animation.RedCross());
                this.TopOffsetImage = 3;
                this.LeftOffsetImage = leftOffset;

                // Crosses pulse faster, over 0.5 s instead of 0.7 s, and have no Loaded handler,
                // so they stay in place.
                DoubleAnimation opacityAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.5));
                opacityAnimation.AutoReverse = true;
                opacityAnimation.RepeatBehavior = RepeatBehavior.Forever;
                BeginAnimation(OpacityProperty, opacityAnimation);
            }
        }
        #endregion

        #region enum
        public enum TypeArrow
        {
            Cross,
            Arrow,
            Move
        }
        #endregion
    }
}
