/*
 * Shows a one-pixel-wide, 26-pixel-tall line in the theme's stroke colour over a StackPanel, moved
 * sideways by LeftOffset. The line ignores hit testing, and setting the offset asks the adorner
 * layer to re-place it.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    internal sealed class StiMovePageAdorner : Adorner
	{
		private Rectangle rectangle;
		private double leftOffset;

		public double LeftOffset
		{
			get
			{
				return this.leftOffset;
			}
			set
			{
				// Before the adorner joins a layer, Parent is null, so the value is only stored
				// until the layer first places the adorner.
				this.leftOffset = value;
				AdornerLayer parent = base.Parent as AdornerLayer;
				if (parent != null)
				{
					parent.Update(base.AdornedElement);
				}
			}
		}

		protected override int VisualChildrenCount => 1;

		protected override Size MeasureOverride(Size constraint)
		{
			this.rectangle.Measure(constraint);
			return this.rectangle.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			this.rectangle.Arrange(new Rect(finalSize));
			return finalSize;
		}

		protected override Visual GetVisualChild(int index)
		{
			return this.rectangle;
		}

		public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
		{
			GeneralTransformGroup result = new GeneralTransformGroup();
			result.Children.Add(base.GetDesiredTransform(transform));
			// Only a horizontal shift is applied; the line keeps the element's vertical position.
			result.Children.Add(new TranslateTransform(this.leftOffset, 0.0));
			return result;
		}

		public StiMovePageAdorner(StackPanel adornedElement) : base(adornedElement)
		{
			// With hit testing off, the line does not intercept the mouse over the panel beneath
			// it.
			base.IsHitTestVisible = false;

            this.rectangle = new Rectangle
            {
                Width = 1,
                Height = 26,
                Fill = StiThemeSkinV3.Office23EditorStrokeFOC,
            };

            this.Width = 1;
			this.Height = 26;
		}
	}
}
