/*
 * Draws a pulsing copy of a Border above it. The constructor sizes a single child rectangle to the
 * border and fills it with a VisualBrush of the border whose opacity cycles between 0.3 and 1.0.
 * OnRender lays a translucent gray rounded frame behind that copy. Measure and arrange pass
 * straight through to the child, and GetDesiredTransform shifts the whole adorner by the stored
 * offsets. LeftOffset, TopOffset and SetOffsets store offsets and then ask the owning AdornerLayer
 * to place the adorner again.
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

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public class StiWpfPagesManagerAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// The only visual child. It carries the animated copy of the border, and its size is the
        /// adorner's size.
        /// </summary>
        private Rectangle child;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        /// <summary>
        /// Exactly one child is reported, and GetVisualChild returns that child for any index.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Setting either offset places the adorner again at once through UpdatePosition;
        /// SetOffsets changes both with a single update.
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
        #endregion

        #region Methods.override
        /// <summary>
        /// The frame reaches 5 units past the child on the left and right and 3 units above and
        /// below. A 100 by 20 child gives the rect (-5, -3, 110, 26). This is the adorner's own
        /// drawing, so the child's copy paints over it.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect rect = new Rect(this.child.DesiredSize);
            rect.Height = rect.Height + 6;
            rect.Width = rect.Width + 10;
            rect.X = rect.X - 5;
            rect.Y = rect.Y - 3;

            var opacity = 0.5;

            SolidColorBrush backBrush = new SolidColorBrush(System.Windows.Media.Colors.LightGray)
            {
                Opacity = opacity
            };

            SolidColorBrush penBrush = new SolidColorBrush(System.Windows.Media.Colors.Gray);
            Pen pen = new Pen(penBrush , 0.5);

            drawingContext.DrawRoundedRectangle(backBrush, pen, rect, 2, 2);
        }

        /// <summary>
        /// The adorner asks for exactly the child's desired size, which is the border's ActualWidth
        /// and ActualHeight, unless the constraint is smaller.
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

        protected override Visual GetVisualChild(int index)
        {
            return this.child;
        }

        /// <summary>
        /// The offset translation is added after the base transform. It moves the adorner relative
        /// to where the adorner layer would put it, rather than replacing that placement.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));
            return result;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parent is an AdornerLayer only once the adorner has been added to one. Before that
        /// nothing is refreshed, and the stored offsets take effect when the layer asks for the
        /// transform.
        /// </summary>
        private void UpdatePosition()
        {
            AdornerLayer aLayer = this.Parent as AdornerLayer;
            if (aLayer != null)
                aLayer.Update(this.AdornedElement);
        }

        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;
            this.UpdatePosition();
        }
        #endregion

        /// <summary>
        /// Sizes come from ActualWidth and ActualHeight, so the border should already be laid out.
        /// A border that is not yet arranged gives a zero-size child, and only the 10 by 6 gray
        /// frame is left.
        /// </summary>
        public StiWpfPagesManagerAdorner(Border border)
            : base(border)
        {
            VisualBrush vBrush = new VisualBrush(border);
            this.child = new Rectangle
            {
                Width = border.ActualWidth,
                Height = border.ActualHeight
            };

            // Opacity goes from 0.3 to 1.0 in one second and back, without end. The animation is
            // on the brush, so only the copy pulses; the gray frame keeps its own 0.5 opacity.
            DoubleAnimation da = new DoubleAnimation(0.3, 1.0, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            vBrush.BeginAnimation(Brush.OpacityProperty, da);
            this.child.Fill = vBrush;
            // Registering the rectangle as a visual child links it into the visual tree, so it
            // renders and lays out with the adorner.
            this.AddVisualChild(this.child);
        }
    }
}
