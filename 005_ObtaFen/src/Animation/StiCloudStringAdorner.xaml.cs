/*
 * Outlines a thin vertical bar of a given height over an element and makes the whole adorner pulse
 * between 60 and 100 percent opacity. The two-unit-wide child rectangle carries the size through
 * measure and arrange but has no fill. Only the half-unit black border drawn in OnRender is seen.
 * SetOffsets stores a shift that GetDesiredTransform applies after the layer's own transform, and
 * refreshes the layer when the adorner is in one.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ObtaFen.Animation
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class StiCloudStringAdorner : Adorner
    {
        #region Fields
        private Rectangle child;
        private double leftOffset;
        private double topOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;
        #endregion

        #region Override
        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect rect = new Rect(child.DesiredSize);

            Pen pen = new Pen(new SolidColorBrush(Colors.Black), 0.5);
            drawingContext.DrawRectangle(null, pen, rect);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            child.Measure(constraint);
            return child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return child;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(leftOffset, topOffset));
            return group;
        }
        #endregion

        #region Methods
        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;

            // Without a parent layer, the offsets take effect only when the layer next updates.
            if (Parent is AdornerLayer adornerLayer)
                adornerLayer.Update(AdornedElement);
        }
        #endregion

        #region Constructor
        public StiCloudStringAdorner(UIElement element, double height)
            : base(element)
        {
            // Width 2 and the given height set the bar's size, which OnRender reads back through
            // DesiredSize.
            child = new Rectangle()
            {
                Width = 2,
                Height = height
            };

            // Lets drag-and-drop events be raised on the adorner itself.
            AllowDrop = true;
            var animation = new DoubleAnimation(0.6, 1, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            // Animates the adorner's own opacity, so the drawn border fades with it.
            BeginAnimation(OpacityProperty, animation);
        }
        #endregion
    }
}
