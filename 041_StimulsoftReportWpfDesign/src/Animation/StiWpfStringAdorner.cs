/*
 * Marks a spot on an element with a thin pulsing vertical bar. A child rectangle 2 units wide and
 * of the given height, with no fill, sets the adorner's size. OnRender draws a black 0.5-unit
 * outline with slightly rounded corners over that area. The whole adorner's opacity cycles between
 * 0.6 and 1.0. GetDesiredTransform shifts the adorner by the stored offsets, which LeftOffset,
 * TopOffset or SetOffsets change before asking the owning AdornerLayer to place it again.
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
    public class StiWpfStringAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Only sets the bar's size: 2 wide and the height given to the constructor.
        /// </summary>
        private Rectangle child;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Setting an offset moves the bar at once through UpdatePosition.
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
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Only an outline is drawn, with no fill, at the child's desired size from the origin.
            // A height of 20 gives a 2 by 20 frame with corner radius 1.
            Rect rect = new Rect(this.child.DesiredSize);
            SolidColorBrush penBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
            Pen pen = new Pen(penBrush , 0.5); 
            drawingContext.DrawRoundedRectangle(null, pen, rect, 1, 1);
        }

        /// <summary>
        /// The adorner asks for the 2-by-height size of the child, unless the constraint is
        /// smaller.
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
        /// The offsets are applied after the base transform. They are what places the bar along the
        /// element, since the bar itself is drawn at the origin.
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
        /// Does nothing until the adorner is in an AdornerLayer; stored offsets apply when the
        /// layer next asks for the transform.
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
        /// The element is only used as the adorned element; the bar's position on it comes from the
        /// offsets alone.
        /// </summary>
        public StiWpfStringAdorner(UIElement element, double height)
            : base(element)
        {
            this.child = new Rectangle
            {
                Width = 2,
                Height = height
            };

            // Makes the adorner a drop target, so drag-and-drop events are raised on it while the
            // pointer is over the bar.
            this.AllowDrop = true;

            // The whole adorner goes from 0.6 to 1.0 opacity in one second and back, without end.
            DoubleAnimation da = new DoubleAnimation(0.6, 1.0, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            this.BeginAnimation(Adorner.OpacityProperty, da);
        }
    }
}
