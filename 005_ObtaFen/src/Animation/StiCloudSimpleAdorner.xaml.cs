/*
 * Shows a pulsing highlight over a tree view item's header. A live copy of the header, painted
 * through a VisualBrush with animated opacity, sits on a themed rectangle drawn slightly larger
 * than the header. Layout goes entirely to that one child, and OnRender paints the padded
 * background beneath it. SetOffsets stores a shift that GetDesiredTransform appends, then asks the
 * adorner layer to re-query it.
 */
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ObtaFen.Animation
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed class StiCloudSimpleAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// Sole visual child, sized to the header and filled with the header's VisualBrush.
        /// </summary>
        private Rectangle child;

        private Brush renderBrush;

        private Pen renderPen;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;

        public double LeftOffset { get; private set; }

        public double TopOffset { get; private set; }
        #endregion

        #region Override
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Pads 5 on each side and 3 above and below, so a 100 by 20 header gives a rectangle
            // at (-5, -3) sized 110 by 26.
            Rect rect = new Rect(child.DesiredSize);
            rect.Height = rect.Height + 6; // TOP + BOTTOM
            rect.Width = rect.Width + 10; // LEFT + RIGHT

            rect.X = rect.X - 5; // LEFT -5
            rect.Y = rect.Y - 3;

            drawingContext.DrawRectangle(renderBrush, renderPen, rect);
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

        /// <summary>
        /// The translation comes after the base transform, so offsets shift the adorner in
        /// adorner-layer space.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            group.Children.Add(new TranslateTransform(LeftOffset, TopOffset));
            return group;
        }
        #endregion

        #region Methods
        private void UpdatePosition()
        {
            (Parent as AdornerLayer)?.Update(AdornedElement);
        }

        /// <summary>
        /// Until the adorner is added to a layer, Parent is null and the offsets show only on the
        /// layer's next update.
        /// </summary>
        public void SetOffsets(double leftOffset, double topOffset)
        {
            LeftOffset = leftOffset;
            TopOffset = topOffset;
            UpdatePosition();
        }
        #endregion

        #region Constructor
        public StiCloudSimpleAdorner(StiTreeViewItem adornedElement)
            : base(adornedElement)
        {
            // Mouse input passes through to the item below.
            IsHitTestVisible = false;
            UseLayoutRounding = true;

            // If Header is not a StackPanel, reading its DesiredSize below throws; the size is
            // read once, so later header resizes are not followed.
            var header = adornedElement.Header as StackPanel;
            var vb = new VisualBrush(header);

            renderBrush = StiThemesHelper.GetBrush("office15ButtonMOBackground");
            renderPen = new Pen(StiThemesHelper.GetBrush("office15ButtonPRBackground"), 1);

            child = new Rectangle
            {
                Width = header.DesiredSize.Width,
                Height = header.DesiredSize.Height
            };
            // Opacity runs from 0.5 to 1 over one second and back, forever.
            var animation = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };
            vb.BeginAnimation(Brush.OpacityProperty, animation);
            child.Fill = vb;
        }
        #endregion
    }
}
