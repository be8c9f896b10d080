/*
 * Marks a position with a two-pixel-wide bar of a given height, drawn in OnRender as a thin black
 * outline. The adorner's opacity pulses between 0.6 and 1 every second. SetOffsets shifts the bar
 * away from the adorned element and asks the adorner layer to re-place it.
 */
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
    internal sealed class StiStringAdorner : Adorner
	{
		private Rectangle child;

		private double leftOffset;

		private double topOffset;

		protected override int VisualChildrenCount => 1;

		protected override void OnRender(DrawingContext drawingContext)
		{
			// The outline covers the child's measured size, 2 by the given height, starting at the
			// adorner's origin.
			Rect rect = new Rect(this.child.DesiredSize);
			Pen pen = new Pen(new SolidColorBrush(Colors.Black), 0.5);
            drawingContext.DrawRectangle(null, pen, rect);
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
			result.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));
			return result;
		}

		public void SetOffsets(double leftOffset, double topOffset)
		{
			this.leftOffset = leftOffset;
			this.topOffset = topOffset;
			AdornerLayer parent = base.Parent as AdornerLayer;
			if (parent != null)
			{
				parent.Update(base.AdornedElement);
			}
		}

		/// <summary>
		/// The height argument sets the bar's length. The child rectangle gets only a size here;
		/// the visible mark comes from OnRender.
		/// </summary>
		public StiStringAdorner(UIElement element, double height) : base(element)
		{
			this.child = new Rectangle
			{
				Width = 2.0,
				Height = height
			};
			// AllowDrop lets drag-and-drop events target the adorner where it covers the element.
			base.AllowDrop = true;
			DoubleAnimation da = new DoubleAnimation(0.6, 1.0, new Duration(TimeSpan.FromSeconds(1)))
			{
				AutoReverse = true,
				RepeatBehavior = RepeatBehavior.Forever
			};
			this.BeginAnimation(Control.OpacityProperty, da);
		}
	}
}
