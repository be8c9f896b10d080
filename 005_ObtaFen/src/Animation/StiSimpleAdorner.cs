/*
 * Shows a pulsing copy of a tree node's header. A rectangle sized to the header is filled with a
 * VisualBrush of the header, whose opacity cycles between 0.5 and 1 over one second. The copy sits
 * on a highlight rectangle drawn in OnRender with a theme brush. SetOffsets moves the copy
 * relative to the node and asks the adorner layer to re-place it.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    internal sealed class StiSimpleAdorner : Adorner
	{
        #region Fields
        private Rectangle child;
		private Brush renderBrush;
		#endregion

		protected override int VisualChildrenCount => 1;

		public double LeftOffset { get; private set; }

		public double TopOffset { get; private set; }

		protected override void OnRender(DrawingContext drawingContext)
		{
			// The highlight grows by 5 pixels on each side horizontally and 3 vertically. An 80 by
			// 20 header gives a 90 by 26 rectangle at (-5, -3).
			Rect rect = new Rect(this.child.DesiredSize);
			rect.Height += 6.0;
			rect.Width += 10.0;
			rect.X -= 5.0;
			rect.Y -= 3.0;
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

		protected override Visual GetVisualChild(int index)
		{
			return this.child;
		}

		public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
		{
			GeneralTransformGroup result = new GeneralTransformGroup();
			result.Children.Add(base.GetDesiredTransform(transform));
			result.Children.Add(new TranslateTransform(this.LeftOffset, this.TopOffset));
			return result;
		}

        private void UpdatePosition()
        {
            var adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(this.AdornedElement);
            }
        }

        /// <summary>
        /// The offsets change only through this method, which stores both values before a single
        /// layer update.
        /// </summary>
        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.LeftOffset = leftOffset;
            this.TopOffset = topOffset;
            UpdatePosition();
        }

        public StiSimpleAdorner(StiTreeViewItem adornedElement) : base(adornedElement)
        {
            // With hit testing off, the copy does not block the mouse over the node beneath it.
            this.IsHitTestVisible = false;
            this.UseLayoutRounding = true;

            // The header must be a StackPanel that has already been measured. If it is not a
            // StackPanel, stp is null and reading its size below throws.
            var stp = adornedElement.Header as StackPanel;
            this.renderBrush = StiThemeSkinV3.Office23ListBoxItemFillSEL;

            this.child = new Rectangle
            {
                Width = stp.DesiredSize.Width,
                Height = stp.DesiredSize.Height,
            };

            DoubleAnimation a = new DoubleAnimation(0.5, 1, new Duration(TimeSpan.FromSeconds(1)));
            a.AutoReverse = true;
            a.RepeatBehavior = RepeatBehavior.Forever;
            // A VisualBrush paints the live header, so later changes to the header also show in
            // the copy.
            VisualBrush visualBrush = new VisualBrush(stp);
            visualBrush.BeginAnimation(VisualBrush.OpacityProperty, a);
            this.child.Fill = visualBrush;
        }
	}
}
