/*
 * Draws a pulsing insertion marker on one side of a Border: a vertical line with three short
 * slanted strokes at each end. The Left flag chooses which edge the marker is on. The constructor
 * builds a child rectangle 4 units wide and 16 units taller than the border, with no fill, which
 * only gives the adorner its size. It then places the adorner with SetOffsets and starts an
 * endless opacity pulse on the whole adorner. OnRender reads the child's desired size to lay out
 * the strokes, and GetDesiredTransform moves the adorner by the stored offsets.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

#region Usings

#endregion

namespace Stimulsoft.Report.WpfDesign.Animation {
    [DesignTimeVisible(false)]
    public class StiWpfPagesManagerMoveAdorner : Adorner {
        #region Fields
        /// <summary>
        /// Sized 4 wide and 16 taller than the border. It has no fill, so it sets only the measured
        /// size and the stroke lengths used in OnRender.
        /// </summary>
        private Rectangle child;
        /// <summary>
        /// Pen brush for the line and the slanted strokes, taken from the theme in the constructor.
        /// </summary>
        private Brush brush;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount {
            get {
                return 1;
            }
        }

        public double LeftOffset {
            get {
                return this.leftOffset;
            }
            set {
                this.leftOffset = value;
                this.UpdatePosition();
            }
        }

        public double TopOffset {
            get {
                return this.topOffset;
            }
            set {
                this.topOffset = value;
                this.UpdatePosition();
            }
        }

        /// <summary>
        /// True draws the left-edge marker and false the right-edge one. OnRender reads this flag
        /// each time it renders.
        /// </summary>
        public bool Left {
            get;
            set;
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// The line runs 4 units beyond each end of the child. With a child 116 tall, it goes from
        /// y -4 to y 120, at x 1 for the left marker and x 3 for the right.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            var size = this.child.DesiredSize;
            var pen = new Pen(this.brush, 1);
            if (this.Left) {
                drawingContext.DrawLine(pen, new Point(1, -4), new Point(1, size.Height + 4));

                #region Arrow
                // Stroked and unstroked segments alternate. Each stroked segment draws one slanted
                // stroke ending on the line, and each unstroked one jumps to where the next stroke
                // starts. At the top, strokes start at y -8, -5 and -2 and go down from x 5 to x
                // 1. At the bottom, strokes end at height+4, +1 and -2 and go up to the line. All
                // of them sit on the right of the line.
                var streamArrow = new PathGeometry();
                var figureArrow = new PathFigure { StartPoint = new Point(5, -8) };
                figureArrow.Segments.Add(new LineSegment(new Point(1, -4), true));
                figureArrow.Segments.Add(new LineSegment(new Point(5, -5), false));
                figureArrow.Segments.Add(new LineSegment(new Point(1, -1), true));
                figureArrow.Segments.Add(new LineSegment(new Point(5, -2), false));
                figureArrow.Segments.Add(new LineSegment(new Point(1, 2), true));
                figureArrow.Segments.Add(new LineSegment(new Point(5, size.Height + 8), false));
                figureArrow.Segments.Add(new LineSegment(new Point(1, size.Height + 4), true));
                figureArrow.Segments.Add(new LineSegment(new Point(5, size.Height + 5), false));
                figureArrow.Segments.Add(new LineSegment(new Point(1, size.Height + 1), true));
                figureArrow.Segments.Add(new LineSegment(new Point(5, size.Height + 2), false));
                figureArrow.Segments.Add(new LineSegment(new Point(1, size.Height - 2), true));
                
                streamArrow.Figures.Add(figureArrow);

                // The fill is null, so the open figure is only stroked with the pen.
                drawingContext.DrawGeometry(null, pen, streamArrow);
                #endregion
            }
            else {
                drawingContext.DrawLine(pen, new Point(3, -4), new Point(3, size.Height + 4));

                #region Arrow
                // This is the mirror of the left case. The strokes run from x -1 to the line at x
                // 3, so they sit on the left of the line.
                var streamArrow = new PathGeometry();
                var figureArrow = new PathFigure { StartPoint = new Point(-1, -8) };
                figureArrow.Segments.Add(new LineSegment(new Point(3, -4), true));
                figureArrow.Segments.Add(new LineSegment(new Point(-1, -5), false));
                figureArrow.Segments.Add(new LineSegment(new Point(3, -1), true));
                figureArrow.Segments.Add(new LineSegment(new Point(-1, -2), false));
                figureArrow.Segments.Add(new LineSegment(new Point(3, 2), true));
                figureArrow.Segments.Add(new LineSegment(new Point(-1, size.Height + 8), false));
                figureArrow.Segments.Add(new LineSegment(new Point(3, size.Height + 4), true));
                figureArrow.Segments.Add(new LineSegment(new Point(-1, size.Height + 5), false));
                figureArrow.Segments.Add(new LineSegment(new Point(3, size.Height + 1), true));
                figureArrow.Segments.Add(new LineSegment(new Point(-1, size.Height + 2), false));
                figureArrow.Segments.Add(new LineSegment(new Point(3, size.Height - 2), true));
                streamArrow.Figures.Add(figureArrow);

                drawingContext.DrawGeometry(null, pen, streamArrow);
                #endregion
            }
        }

        /// <summary>
        /// The adorner asks for exactly the child's size: 4 by the border's ActualHeight plus 16,
        /// unless the constraint is smaller.
        /// </summary>
        protected override Size MeasureOverride(Size constraint) {
            this.child.Measure(constraint);
            return this.child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize) {
            this.child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index) {
            return this.child;
        }

        /// <summary>
        /// The offset translation comes after the base transform, so the offsets set in the
        /// constructor push the marker out from the border's own placement.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));
            return result;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing until the adorner's Parent is an AdornerLayer. Offsets set earlier are
        /// picked up when the layer asks for the transform.
        /// </summary>
        private void UpdatePosition() {
            AdornerLayer aLayer = this.Parent as AdornerLayer;
            if (aLayer != null)
                aLayer.Update(this.AdornedElement);
        }

        public void SetOffsets(double leftOffset, double topOffset) {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;
            this.UpdatePosition();
        }
        #endregion

        /// <summary>
        /// The offsets are set before the adorner is in a layer, so UpdatePosition does nothing
        /// here. For the left edge, the marker starts 4 units left of the border; for the right
        /// edge, it starts at the border's desired width minus 8. A border 200 wide puts it at x
        /// 192, with the line at x 195.
        /// </summary>
        public StiWpfPagesManagerMoveAdorner(Border adornerElement, bool left, StiWpfDesignerControl designer)
            : base(adornerElement) {
            this.brush = Stimulsoft.Controls.Wpf.ControlsV3.StiThemeSkinV3.Office23EditorStrokeNO;
            this.Left = left;
            // With a border 100 tall, the child is 116 tall. Shifted up by 8, it reaches from 8
            // above the border's top to 8 below its bottom.
            this.child = new Rectangle {
                Width = 4, 
                Height = adornerElement.ActualHeight + 16
            };

            if (left) {
                this.SetOffsets(-4, -8);
            }
            else {
                this.SetOffsets(adornerElement.DesiredSize.Width - 8, -8);
            }

            // Makes the adorner a drop target, so drag-and-drop events are raised on it while the
            // pointer is over the marker.
            this.AllowDrop = true;

            // The whole adorner, line and strokes together, goes from 0.5 to 0.8 opacity over 1.5
            // seconds and back, without end.
            DoubleAnimation da = new DoubleAnimation(0.5, 0.8, new Duration(TimeSpan.FromSeconds(1.5))) {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            this.BeginAnimation(Adorner.OpacityProperty, da);
        }
    }
}
