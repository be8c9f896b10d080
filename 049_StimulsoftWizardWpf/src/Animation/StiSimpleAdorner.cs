/*
 * Draws an animated highlight over a tree view item. The constructor paints the item's header into
 * a rectangle with a VisualBrush whose opacity pulses, and OnRender draws a theme selection brush
 * behind that rectangle with some padding. SetOffsets stores a shift, asks the parent AdornerLayer
 * to refresh, and GetDesiredTransform then adds the shift after the layer's own transform. The
 * adorner is not hit-testable, so mouse input passes through it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Wizard.Wpf.Animation
{
    [DesignTimeVisible(false)]
    internal sealed class StiSimpleAdorner : Adorner
    {
        #region Fields
        /// <summary>
        /// The only visual child, with its size fixed from the header's DesiredSize at
        /// construction.
        /// </summary>
        private readonly Rectangle child;
        private readonly Brush renderBrush;
        /// <summary>
        /// Setting these fields directly does not refresh the layer; SetOffsets stores them and
        /// also refreshes it.
        /// </summary>
        public double leftOffset;
        public double topOffset;
        #endregion

        #region Properties
        protected override int VisualChildrenCount => 1;

        public double LeftOffset => this.leftOffset;

        public double TopOffset => this.topOffset;
        #endregion

        #region Methods.override
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Pads the background 5 on the left and right and 3 on the top and bottom; a 100x20
            // header gives the rect (-5,-3,110,26).
            Rect rect = new Rect(this.child.DesiredSize);
            rect.Height += 6;
            rect.Width += 10;
            rect.X -= 5;
            rect.Y -= 3;
            drawingContext.DrawRectangle(this.renderBrush, null, rect);
        }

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
        /// Ignores the index because VisualChildrenCount is 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return this.child;
        }

        /// <summary>
        /// The translation comes after the base transform in the group, so the offsets shift the
        /// adorner in the layer's coordinates.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            return new GeneralTransformGroup
            {
                Children =
                {
                    base.GetDesiredTransform(transform),
                    new TranslateTransform(this.leftOffset, this.topOffset)
                }
            };
        }
        #endregion

        #region Methods
        private void UpdatePosition()
        {
            // The refresh happens only when an AdornerLayer is the parent; otherwise the offsets
            // are just stored.
            if (this.Parent is AdornerLayer adorner)
                adorner.Update(AdornedElement);
        }
        #endregion

        #region Methods.public
        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;
            this.UpdatePosition();
        }
        #endregion

        #region Constructors
        public StiSimpleAdorner(StiTreeViewItem adornedElement)
            : base(adornedElement)
        {
            this.IsHitTestVisible = false;
            this.UseLayoutRounding = true;

            // Expects the header to be an already measured StackPanel, because its DesiredSize
            // sizes the rectangle.
            StackPanel adornerD = adornedElement.Header as StackPanel;
            VisualBrush visualBrush = new VisualBrush(adornerD);

            this.renderBrush = StiWpfV3ThemeHelper.Resources.GetListBoxItemSelected();

            this.child = new Rectangle
            {
                Width = adornerD.DesiredSize.Width,
                Height = adornerD.DesiredSize.Height
            };

            // Opacity rises from 0.5 to 1 in one second and AutoReverse brings it back, so each
            // pulse lasts two seconds.
            DoubleAnimation da = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(1)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };

            // Only the header image fades; the renderBrush background drawn in OnRender stays
            // solid.
            visualBrush.BeginAnimation(Brush.OpacityProperty, da);
            this.child.Fill = visualBrush;
        }
        #endregion
    }
}
