/*
 * Shows a pulsing insertion marker over a StiTreeView: a gray horizontal line with three
 * right-pointing chevrons at its left end and three left-pointing chevrons at its right end. A
 * Rectangle child supplies the marker's size through measure and arrange, and OnRender takes the
 * line's length and vertical position from that rectangle's desired size. GetDesiredTransform
 * reads the stored offsets, and every offset change asks the owning AdornerLayer to re-place the
 * adorner. The constructor starts an endless opacity pulse.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public class StiWpfColumnsOrderAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Sizing element: its desired size, not the adorned tree view's, sets how long the drawn
        /// line is. Its height is fixed at 18 in the constructor; its width comes from the
        /// constructor or from ChildWidth.
        /// </summary>
        private readonly Rectangle child;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        /// <summary>
        /// True draws the line at y = 0, the top of the adorner; false draws it at the rectangle's
        /// desired height plus 2. Changing it does not invalidate rendering by itself, so the new
        /// value shows at the next render.
        /// </summary>
        internal bool PositionUp { get; set; } = true;

        /// <summary>
        /// One visual child, the rectangle, matching GetVisualChild.
        /// </summary>
        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Horizontal shift applied after the base adorner transform. Each set re-places the
        /// adorner at once, so setting this and then TopOffset gives two updates where SetOffsets
        /// gives one.
        /// </summary>
        public double LeftOffset
        {
            get
            {
                return this.leftOffset;
            }
            set
            {
                this.leftOffset = value;
                this.UpdatePosition();
            }
        }

        public double TopOffset
        {
            get
            {
                return this.topOffset;
            }
            set
            {
                this.topOffset = value;
                this.UpdatePosition();
            }
        }

        /// <summary>
        /// Write-only. The new width is what MeasureOverride reports as this adorner's size and
        /// what OnRender uses for the line length.
        /// </summary>
        internal double ChildWidth
        {
            set => this.child.Width = value;
        }
        #endregion

        #region override
        /// <summary>
        /// Builds one PathFigure in which stroked segments draw the marks and unstroked segments
        /// (isStroked false) only move the pen between them. Example with a 100-wide rectangle: the
        /// width becomes 115, the left chevron tips are at x 3, 6 and 9, the line runs from 9 to
        /// 103, and the right chevron tips are at 103, 106 and 109.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen(Brushes.Gray, 1);
            var theElementSize = child.DesiredSize;
            // Height + 2 puts the lower line just below the rectangle (20 for an 18-high one);
            // Width + 15 lets the marks reach past the rectangle's right edge.
            theElementSize.Height += 2;
            theElementSize.Width += 15;

            var desiredHeihgt = theElementSize.Height;

            var path = new PathGeometry();
            var figure = new PathFigure();

            // Bottom placement: the same shapes as the else branch, shifted down by desiredHeihgt.
            if (this.PositionUp == false)
            {
                figure.StartPoint = new Point(-1, desiredHeihgt - 4);
                figure.Segments.Add(new LineSegment(new Point(3, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(-1, desiredHeihgt + 4), true));
                // Unstroked move to the start of the next chevron, 3 units further right.
                figure.Segments.Add(new LineSegment(new Point(2, desiredHeihgt - 4), false));

                figure.Segments.Add(new LineSegment(new Point(6, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(2, desiredHeihgt + 4), true));
                figure.Segments.Add(new LineSegment(new Point(5, desiredHeihgt - 4), false));

                figure.Segments.Add(new LineSegment(new Point(9, desiredHeihgt), true));
                figure.Segments.Add(new LineSegment(new Point(5, desiredHeihgt + 4), true));
                // Unstroked segment back to the third chevron's tip, so the connecting line starts
                // there.
                figure.Segments.Add(new LineSegment(new Point(9, desiredHeihgt), false));

                // The connecting line ends at the innermost right chevron's tip, width - 12.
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
            }
            else
            {
                figure.StartPoint = new Point(-1, -4);
                figure.Segments.Add(new LineSegment(new Point(3, 0), true));
                figure.Segments.Add(new LineSegment(new Point(-1, 4), true));
                figure.Segments.Add(new LineSegment(new Point(2, -4), false));

                figure.Segments.Add(new LineSegment(new Point(6, 0), true));
                figure.Segments.Add(new LineSegment(new Point(2, 4), true));
                figure.Segments.Add(new LineSegment(new Point(5, -4), false));

                figure.Segments.Add(new LineSegment(new Point(9, 0), true));
                figure.Segments.Add(new LineSegment(new Point(5, 4), true));
                figure.Segments.Add(new LineSegment(new Point(9, 0), false));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 12, 0), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 2, -4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 6, 0), true));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 2, 4), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 5, -4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 9, 0), true));

                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 5, 4), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 8, -4), false));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 12, 0), true));
                figure.Segments.Add(new LineSegment(new Point(theElementSize.Width - 8, 4), true));
            }

            path.Figures.Add(figure);

            // Null fill brush, so only the 1-unit gray strokes are drawn.
            drawingContext.DrawGeometry(null, pen, path);
        }

        /// <summary>
        /// The adorner's size is whatever the rectangle asks for; the adorned tree view's size
        /// plays no part.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            this.child.Measure(constraint);
            return this.child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// The index is ignored, which holds because VisualChildrenCount is 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return this.child;
        }

        /// <summary>
        /// Base transform first, then a translation by the stored offsets, so the offsets are
        /// relative to the adorned element's position in the layer.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(leftOffset, topOffset));
            return group;
        }
        #endregion

        /// <summary>
        /// Does nothing until the adorner is in an AdornerLayer. Offsets stored before then are
        /// still used by the first GetDesiredTransform.
        /// </summary>
        private void UpdatePosition()
        {
            if (Parent is AdornerLayer adornerLayer)
            {
                adornerLayer.Update(AdornedElement);
            }
        }

        /// <summary>
        /// Stores both offsets before a single layer update, so there is no in-between position as
        /// there is when LeftOffset and TopOffset are set one after the other.
        /// </summary>
        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;
            this.UpdatePosition();
        }

        public StiWpfColumnsOrderAdorner(StiTreeView element, double width) : base(element)
        {
            this.child = new Rectangle
            {
                Width = width,
                Height = 18,
            };

            AllowDrop = true;

            // Opacity goes from 0.5 to 1 in one second and back, repeated forever: a two-second
            // pulse for the adorner's whole lifetime.
            var doubleAnimation = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            this.BeginAnimation(OpacityProperty, doubleAnimation);
        }
    }
}
