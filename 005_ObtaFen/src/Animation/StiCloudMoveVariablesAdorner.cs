/*
 * Builds an overlay for a tree node whose look depends on a move state derived from the node's Tag
 * and the isVariable flag. Add shows two images that slide by animating the adorner's own Margin.
 * Move shows two RedCross images with a looping opacity pulse. None shows no images but draws a
 * cut-line marker under the grid in OnRender, while still pulsing. The grid's size comes from the
 * node header plus extra width, and GetDesiredTransform shifts the whole adorner horizontally by
 * LeftOffsetImage, whose setter asks the adorner layer to query that transform again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;

namespace ObtaFen.Animation
{
    [DesignTimeVisibleAttribute(false)]
    internal sealed class StiCloudMoveVariablesAdorner : Adorner
    {
        #region Fields
        private Grid grid;

        #endregion

        /// <summary>
        /// Set once in the constructor; OnRender reads it to decide whether to draw the marker.
        /// </summary>
        internal StiCloudMoveState moveState = StiCloudMoveState.None;

        /// <summary>
        /// Horizontal shift used by GetDesiredTransform. NaN is rejected, the default is
        /// double.Epsilon, and a change triggers a new measure pass.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register("LeftOffsetImage",
            typeof(double),
            typeof(StiCloudMoveVariablesAdorner),
            new FrameworkPropertyMetadata(double.Epsilon, FrameworkPropertyMetadataOptions.AffectsMeasure),
                new ValidateValueCallback(IsOffsetValid));

        protected override int VisualChildrenCount => 1;

        private static bool IsOffsetValid(object value)
        {
            double num = (double)value;
            return !double.IsNaN(num);
        }

        public double LeftOffsetImage
        {
            get
            {
                return (double)this.GetValue(LeftOffsetProperty);
            }
            set
            {
                // Only this setter refreshes the layer; SetValue or an animation on the property
                // does not.
                this.SetValue(LeftOffsetProperty, value);
                AdornerLayer layer = this.Parent as AdornerLayer;
                if (layer != null)
                {
                    layer.Update(this.AdornedElement);
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Only the None state draws here, since Add and Move show their images instead.
            if (moveState == StiCloudMoveState.None)
            {
                Pen stringCutPen = new Pen(StiDesignerControl.GlobalStokeBrush, 1d);
                // The marker runs 2 units below the grid's measured height. With the 18-high grid
                // the baseline is y = 20 and each chevron spans y 16 to 24.
                Size tabSize = this.grid.DesiredSize;
                tabSize.Height += 2;
                PathGeometry stringCutGeometry = new PathGeometry();
                PathFigure figure = new PathFigure();
                // Three chevrons pointing inward sit at the left end, between x -1 and 9. Segments
                // added with isStroked false only move the pen without drawing.
                figure.StartPoint = new Point(-1, tabSize.Height - 4);
                figure.Segments.Add(new LineSegment(new Point(3, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(-1, tabSize.Height + 4), true));
                figure.Segments.Add(new LineSegment(new Point(2, tabSize.Height - 4), false));

                figure.Segments.Add(new LineSegment(new Point(6, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(2, tabSize.Height + 4), true));
                figure.Segments.Add(new LineSegment(new Point(5, tabSize.Height - 4), false));

                figure.Segments.Add(new LineSegment(new Point(9, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(5, tabSize.Height + 4), true));
                figure.Segments.Add(new LineSegment(new Point(9, tabSize.Height), false));

                // Draws the baseline from x = 9 to width - 12, then three inward-pointing chevrons
                // between width - 12 and width - 2. For example, a grid 100 wide gets a line from
                // 9 to 88.
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 12, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 2, tabSize.Height - 4), false));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 6, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 2, tabSize.Height + 4), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 5, tabSize.Height - 4), false));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 9, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 5, tabSize.Height + 4), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 8, tabSize.Height - 4), false));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 12, tabSize.Height), true));
                figure.Segments.Add(new LineSegment(new Point(tabSize.Width - 8, tabSize.Height + 4), true));

                stringCutGeometry.Figures.Add(figure);
                // A null brush leaves the open figure unfilled, so only its strokes appear.
                drawingContext.DrawGeometry((Brush)null, stringCutPen, stringCutGeometry);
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
        {
            return this.grid;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var generalTransform = new GeneralTransformGroup();
            generalTransform.Children.Add(base.GetDesiredTransform(transform));
            // No vertical shift is added, so the adorner stays level with the node's row.
            generalTransform.Children.Add(new TranslateTransform(this.LeftOffsetImage, 0));
            return generalTransform;
        }

        public StiCloudMoveVariablesAdorner(StiTreeViewItem adornedElement, bool isVariable)
            : base(adornedElement)
        {
            // No Tag gives Add for a variable and Move otherwise. A Tag that is not a StiVariable
            // gives None. A StiVariable with an empty Name gives Add, and any other Name,
            // including null, gives Move.
            if (adornedElement.Tag == null) moveState = isVariable ? StiCloudMoveState.Add : StiCloudMoveState.Move;
            else
            {
                var variable = adornedElement.Tag as StiVariable;
                if (variable == null)
                    moveState = StiCloudMoveState.None;
                else if (variable.Name == string.Empty)
                    moveState = StiCloudMoveState.Add;
                else
                    moveState = StiCloudMoveState.Move;
            }

            double addwidth;
            double leftOffset;

            // Parent rows get 62 extra width and offset -18, and leaves get 44 and 0. Add then
            // adds 20 of width and 10 more to the left, so a leaf in Add gets 64 and -10.
            if (adornedElement.Items.Count > 0)
            {
                addwidth = 62;
                leftOffset = -18;
            }
            else
            {
                addwidth = 44;
                leftOffset = 0;
            }

            if (this.moveState == StiCloudMoveState.Add)
            {
                addwidth += 20;
                leftOffset -= 10;
            }

            // The header's DesiredSize is read once, so the header must already be measured. A
            // non-StackPanel header falls back to the node's own desired width.
            var header = adornedElement.Header as StackPanel;

            // A Transparent background, unlike no background, makes the whole grid area
            // hit-testable.
            this.grid = new Grid
            {
                Height = 18d,
                Width = header != null
                    ? header.DesiredSize.Width + addwidth
                    : adornedElement.DesiredSize.Width,
                Background = Brushes.Transparent
            };

            // Images are created only for Add and Move; in None the grid stays empty and only the
            // marker shows.
            if (this.moveState != StiCloudMoveState.None)
            {
                Image leftImage = new Image() { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
                Image rightImage = new Image() { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
                this.grid.Children.Add(leftImage);
                this.grid.Children.Add(rightImage);

                if (this.moveState == StiCloudMoveState.Add)
                {
                    StiDesignerWpfImages.InitImage(leftImage, StiDesignerWpfImages.Animation.GreenLeftArrow(), false);
                    StiDesignerWpfImages.InitImage(rightImage, StiDesignerWpfImages.Animation.GreenRightArrow(), false);
                    // The starting margin is set first, so the animation runs from 10 on the right
                    // to 10 on the left and back, 0.7 seconds each way, forever. Both images move
                    // with the adorner.
                    this.Margin = new Thickness(0, 0, 10, 0);

                    this.LeftOffsetImage = leftOffset;

                    var marginBeginAnimation = new ThicknessAnimation(this.Margin, new Thickness(10, 0, 0, 0), TimeSpan.FromSeconds(0.7))
                    {
                        AutoReverse = true,
                        RepeatBehavior = RepeatBehavior.Forever
                    };

                    BeginAnimation(MarginProperty, marginBeginAnimation);
                }
                else
                {
                    // Move uses the RedCross images with an opacity pulse from 0.3 to 1, taking
                    // 0.7 seconds each way.
                    StiDesignerWpfImages.InitImage(leftImage, StiDesignerWpfImages.Animation.RedCross(), false);
                    StiDesignerWpfImages.InitImage(rightImage, StiDesignerWpfImages.Animation.RedCross(), false);
                    this.LeftOffsetImage = leftOffset;

                    var opacityBeginAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.7))
                    {
                        AutoReverse = true,
                        RepeatBehavior = RepeatBehavior.Forever
                    };

                    BeginAnimation(OpacityProperty, opacityBeginAnimation);
                }
            }
            else
            {
                // None pulses too, so the drawn marker fades in and out with the adorner.
                var opacityBeginAnimation = new DoubleAnimation(0.3, 1, TimeSpan.FromSeconds(0.7))
                {
                    AutoReverse = true,
                    RepeatBehavior = RepeatBehavior.Forever
                };

                BeginAnimation(OpacityProperty, opacityBeginAnimation);
            }
        }
    }
}
