/*
 * Decorates a StiTreeViewItem with a marker whose form depends on one of four move states chosen
 * in the constructor from the item's Tag and the isVariable flag. In the None state it draws a
 * gray line with inward chevrons below an 18-high grid. For Add it puts green arrows at both ends
 * of the grid that slide back and forth, and for Move and MoveCategory it shows red crosses; every
 * state except Add pulses in opacity. The grid is sized from the item's header, and a horizontal
 * offset kept in a dependency property moves the whole adorner through GetDesiredTransform.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public class StiWpfMoveVariablesAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Only visual child: its width covers the header plus room for the end marks, and its
        /// height is fixed at 18.
        /// </summary>
        private readonly Grid grid;
        private Image leftImage;
        private Image rightImage;
        /// <summary>
        /// Set once in the constructor, which builds the grid, images and animations for that
        /// state. OnRender reads it again, so a later change only decides whether the line is
        /// drawn.
        /// </summary>
        internal StiWpfMoveState moveState = StiWpfMoveState.None;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Setting through this property also re-places the adorner; setting LeftOffsetProperty
        /// directly only invalidates measure through AffectsMeasure.
        /// </summary>
        public double LeftOffsetImage
        {
            get
            {
                return (double)this.GetValue(LeftOffsetProperty);
            }
            set
            {
                this.SetValue(LeftOffsetProperty, value);
                this.UpdatePosition();
            }
        }
        #endregion

        #region override
        /// <summary>
        /// Only the None state draws the line; in every other state the images in the grid make up
        /// the whole marker. The width is the grid's own, with nothing added: for a 182-wide grid
        /// the line runs from 9 to 170 and the right chevron tips sit at 170, 173 and 176.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (moveState == StiWpfMoveState.None)
            {
                var pen = new Pen(Brushes.Gray, 1);
                var theElementSize = grid.DesiredSize;
                // An 18-high grid gives y = 20, so the line sits 2 units below the grid.
                theElementSize.Height += 2;

                var desiredHeihgt = theElementSize.Height;

                var path = new PathGeometry();
                var figure = new PathFigure
                {
                    StartPoint = new Point(-1, desiredHeihgt - 4)
                };

                figure.Segments.Add(new LineSegment(new Point(3, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(-1, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(2, desiredHeihgt - 4), false));

                figure.Segments.Add(new LineSegment(new Point(6, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(2, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(5, desiredHeihgt - 4), false));

                figure.Segments.Add(new LineSegment(new Point(9, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(5, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(9, desiredHeihgt), false));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 12, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 2, desiredHeihgt - 4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 6, desiredHeihgt), true));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 2, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 5, desiredHeihgt - 4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 9, desiredHeihgt), true));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 5, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 8, desiredHeihgt - 4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 12, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 8, desiredHeihgt + 4), true));
                path.Figures.Add(figure);

                drawingContext.DrawGeometry(null, pen, path);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.grid.Measure(constraint);
            return grid.DesiredSize;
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
        /// Horizontal shift only; the vertical position follows the adorned item.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(this.LeftOffsetImage, 0));
            return group;
        }

        #endregion

        #region methods
        private void UpdatePosition()
        {
            if (Parent is AdornerLayer adornerLayer)
            {
                adornerLayer.Update(AdornedElement);
            }
        }

        /// <summary>
        /// Registered under the CLR property's name. The default, double.Epsilon, is the smallest
        /// positive double, so an adorner whose offset is never set is shifted by a negligible
        /// amount. AffectsMeasure invalidates measure on every change.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register("LeftOffsetImage", typeof(double), typeof(StiWpfMoveVariablesAdorner),
           new FrameworkPropertyMetadata(double.Epsilon, FrameworkPropertyMetadataOptions.AffectsMeasure), IsOffsetValid);

        /// <summary>
        /// Returns false only for NaN, because every other double, infinities included, passes one
        /// of the two comparisons; a failed validation makes SetValue throw.
        /// </summary>
        private static bool IsOffsetValid(object value)
        {
            double dvalue = (double)value;
            return dvalue >= 0 || dvalue <= 0;
        }
        #endregion

        public StiWpfMoveVariablesAdorner(StiTreeViewItem adornedElement,
            bool isVariable)
            : base(adornedElement)
        {
            // Tag null gives MoveCategory when isVariable is true, else Add. Otherwise a
            // StiVariable with an empty name gives Add, a named one gives Move, and any other Tag
            // gives None.
            if (adornedElement.Tag == null)
            {
                moveState = isVariable ? StiWpfMoveState.MoveCategory : StiWpfMoveState.Add;
            }
            else
            {
                var item = adornedElement.Tag as StiVariable;
                if (item == null)
                    moveState = StiWpfMoveState.None;
                else if (item.Name == string.Empty)
                    moveState = StiWpfMoveState.Add;
                else
                    moveState = StiWpfMoveState.Move;
            }

            // Extra width beyond the header: 44, or 62 when the item has child items, plus 20 for
            // Add. Example: a 100-wide header with children in the Add state gives 100 + 62 + 20 =
            // 182.
            double gridWidth = adornedElement.Items.Count > 0 ? 62 : 44;
            gridWidth += moveState == StiWpfMoveState.Add ? 20 : 0;

            // The matching shift to the left: -18 with children and a further -10 for Add, so the
            // example above gives -28.
            double leftOffset = adornedElement.Items.Count > 0 ? -18 : 0;
            leftOffset += moveState == StiWpfMoveState.Add ? -10 : 0;

            // Without a StackPanel header the grid takes the whole item's desired width, and
            // gridWidth is not used.
            var panel = adornedElement.Header as StackPanel;
            grid = new Grid
            {
                Height = 18,
                Width = panel != null ? panel.DesiredSize.Width + gridWidth : adornedElement.DesiredSize.Width,
                Background = Brushes.Transparent
            };

            // Both images share the grid's single cell, one aligned left and one right, with
            // Stretch.None so they keep their own size.
            if (moveState != StiWpfMoveState.None)
            {
                leftImage = new Image
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    Stretch = Stretch.None,
                };
                rightImage = new Image
                {
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Stretch = Stretch.None,
                };

                grid.Children.Add(leftImage);
                grid.Children.Add(rightImage);

                if (moveState == StiWpfMoveState.Add)
                {
                    // Starting margin of the slide: right 10 moves to left 10 in 0.7 s and back,
                    // so the images shift 10 units right and back forever.
                    this.Margin = new Thickness(0, 0, 10, 0);
                    this.leftImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.GreenLeftArrow());
                    this.rightImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.GreenRightArrow());

                    // Parent is still null here, so only the stored value changes;
                    // GetDesiredTransform applies it once the adorner is in a layer.
                    this.LeftOffsetImage = leftOffset;
                    ThicknessAnimation thicknessAnimation = new ThicknessAnimation(this.Margin, new Thickness(10, 0, 0, 0), System.TimeSpan.FromSeconds(0.7))
                        {
                            AutoReverse = true,
                            RepeatBehavior = RepeatBehavior.Forever
                        };
                    this.BeginAnimation(FrameworkElement.MarginProperty, thicknessAnimation);
                }
                else
                {
                    // One bitmap is built and shared by both images.
                    leftImage.Source = StiControlsWpfImages.ToBitmapImage(StiControlsWpfImages.Animation.RedCross());
                    this.rightImage.Source = this.leftImage.Source;

                    this.LeftOffsetImage = leftOffset;
                    DoubleAnimation doubleAnimation = new DoubleAnimation(0.3, 1, System.TimeSpan.FromSeconds(0.7))
                        {
                            AutoReverse = true,
                            RepeatBehavior = RepeatBehavior.Forever
                        };
                    this.BeginAnimation(OpacityProperty, doubleAnimation);
                }
            }
            else
            {
                // None state: no offset is set, so the default double.Epsilon applies, and only
                // the opacity pulse animates the drawn line.
                DoubleAnimation doubleAnimation = new DoubleAnimation(0.3, 1, System.TimeSpan.FromSeconds(0.7))
                    {
                        AutoReverse = true,
                        RepeatBehavior = RepeatBehavior.Forever
                    };
                this.BeginAnimation(OpacityProperty, doubleAnimation);
            }
        }
    }
}
