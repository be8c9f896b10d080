/*
 * Shows a pulsing copy of a tree item's header. The constructor takes the item's Header, which
 * must be a StackPanel, and sizes a child rectangle to the panel's desired size. It fills that
 * rectangle with a VisualBrush of the panel whose opacity cycles between 0.3 and 1.0. OnRender
 * draws a translucent light gray rounded frame slightly larger than the child, and layout takes
 * the child's size. GetDesiredTransform moves the adorner by the stored offsets, and changing them
 * asks the owning AdornerLayer to place it again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.Wpf.ControlsV3;

#region Usings

#endregion

namespace Stimulsoft.Report.WpfDesign.Animation
{
    [DesignTimeVisible(false)]
    public class StiWpfSimpleAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Sized to the header panel and painted with its animated copy. The adorner's measured
        /// size comes from it.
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
        /// Setting either offset places the adorner again at once; SetOffsets changes both with one
        /// update.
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
        /// The frame reaches 5 units past the child sideways and 3 units vertically. An 80 by 18
        /// header gives the rect (-5, -3, 90, 24), drawn in light gray at half opacity with a thin
        /// gray border.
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
        /// The adorner asks for the header panel's desired size, as captured in the child, unless
        /// the constraint is smaller.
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
        /// The offsets are added after the base transform, so they shift the adorner from where the
        /// adorner layer would put it over the tree item.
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
        /// Refreshes placement only once the adorner sits in an AdornerLayer. Earlier offsets take
        /// effect when the layer next asks for the transform.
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
        /// The header must be a StackPanel. For any other header the cast gives null, and reading
        /// DesiredSize then throws NullReferenceException. The panel should already be measured;
        /// otherwise the child is zero-sized.
        /// </summary>
        public StiWpfSimpleAdorner(StiTreeViewItem adornedElement)
            : base(adornedElement)
        {
            StackPanel panel = adornedElement.Header as StackPanel;

            VisualBrush vBrush = new VisualBrush(panel);
            this.child = new Rectangle
            {
                Width = panel.DesiredSize.Width,
                Height = panel.DesiredSize.Height
            };

            // The brush's opacity goes from 0.3 to 1.0 in one second and back, without end. The
            // gray frame drawn in OnRender is not animated.
            DoubleAnimation da = new DoubleAnimation(0.3, 1.0, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            vBrush.BeginAnimation(Brush.OpacityProperty, da);
            this.child.Fill = vBrush;
        }
    }
}
