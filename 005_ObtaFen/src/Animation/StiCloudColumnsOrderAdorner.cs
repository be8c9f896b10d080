/*
 * Draws a pulsing horizontal marker line with three small chevrons at each end along the top or
 * bottom edge of a rectangle placed over a tree view. The rectangle has no fill, so it only sets
 * the adorner's size through measure and arrange, and ChildWidth resizes it. PositionUp picks the
 * edge OnRender draws on. SetOffsets stores a translation and asks the adorner layer to update,
 * which re-runs GetDesiredTransform. Until SetOffsets is called, both offsets are 0 and the marker
 * sits at the tree view's origin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Shapes;
using System.Windows.Media.Effects;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
	internal sealed class StiCloudColumnsOrderAdorner : Adorner
	{
		private Rectangle child = null;
		private double leftOffset = 0.0;
		private double topOffset = 0.0;

		#region Properties

        /// <summary>
        /// True draws the marker at y = 0. False draws it at the child's height plus 2.
        /// </summary>
        internal bool PositionUp = true;

		protected override int VisualChildrenCount
		{
			get
			{
				return 1;
			}
		}

		internal double ChildWidth
		{
			get
			{
				return this.child.Width;
			}
			set
			{
				this.child.Width = value;
			}
		}
		#endregion

		#region Methods.Override
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Only a 1-pixel outline is drawn: DrawGeometry gets no fill brush, so the figure is
            // never filled.
            Pen pen = new Pen(StiDesignerControl.GlobalStokeBrush, 1);

            // The drawing area is the child's desired size enlarged by 2 in height and 15 in
            // width. For a 100×18 child this gives 115×20.
            Size sizeAdorner = this.child.DesiredSize;
            sizeAdorner.Height += 2;
            sizeAdorner.Width += 15;

            PathGeometry pathGeometry = new PathGeometry();
            PathFigure pt = new PathFigure();
            // Both branches trace the same figure at different heights. Segments created with
            // isStroked false only move the pen, so one PathFigure can hold several separate
            // strokes.
            if (!PositionUp)
            {
                #region Bottom
                // At the left end there are three right-pointing chevrons, each 8 pixels tall,
                // with tips at x = 3, 6 and 9. The main line then runs from x = 9 to width - 12.
                // For a width of 115 that is 9 to 103.
                pt.StartPoint = new Point(-1, sizeAdorner.Height - 4);
                pt.Segments.Add(new LineSegment(new Point(3, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(-1, sizeAdorner.Height + 4), true));
                pt.Segments.Add(new LineSegment(new Point(2, sizeAdorner.Height - 4), false));
                pt.Segments.Add(new LineSegment(new Point(6, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(2, sizeAdorner.Height + 4), true));
                pt.Segments.Add(new LineSegment(new Point(5, sizeAdorner.Height - 4), false));
                pt.Segments.Add(new LineSegment(new Point(9, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(5, sizeAdorner.Height + 4), true));
                pt.Segments.Add(new LineSegment(new Point(9, sizeAdorner.Height), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 12, sizeAdorner.Height), true));
                // At the right end there are three left-pointing chevrons with tips at width - 6,
                // width - 9 and width - 12. For a width of 115 these are 109, 106 and 103.
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 2, sizeAdorner.Height - 4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 6, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 2, sizeAdorner.Height + 4), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 5, sizeAdorner.Height - 4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 9, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 5, sizeAdorner.Height + 4), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 8, sizeAdorner.Height - 4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 12, sizeAdorner.Height), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 8, sizeAdorner.Height + 4), true));
                #endregion
            }
            else
            {
                #region Top
                // The same shapes as the bottom branch, centred on y = 0, so the chevrons reach 4
                // pixels above the adorned element's top edge.
                pt.StartPoint = new Point(-1, -4);
                pt.Segments.Add(new LineSegment(new Point(3, 0), true));
                pt.Segments.Add(new LineSegment(new Point(-1, +4), true));
                pt.Segments.Add(new LineSegment(new Point(2, -4), false));
                pt.Segments.Add(new LineSegment(new Point(6, 0), true));
                pt.Segments.Add(new LineSegment(new Point(2, +4), true));
                pt.Segments.Add(new LineSegment(new Point(5, -4), false));
                pt.Segments.Add(new LineSegment(new Point(9, 0), true));
                pt.Segments.Add(new LineSegment(new Point(5, +4), true));
                pt.Segments.Add(new LineSegment(new Point(9, 0), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 12, 0), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 2, -4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 6, 0), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 2, +4), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 5, -4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 9, 0), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 5, +4), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 8, -4), false));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 12, 0), true));
                pt.Segments.Add(new LineSegment(new Point(sizeAdorner.Width - 8, +4), true));
                #endregion
            }

            pathGeometry.Figures.Add(pt);
            drawingContext.DrawGeometry(null, pen, pathGeometry);
        }

        /// <summary>
        /// The layout size comes only from the rectangle. The extra 15 and 2 used in OnRender are
        /// not part of the measured size.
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

		/// <summary>
		/// There is one visual child, so the rectangle is returned for any index.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			return this.child;
		}

		/// <summary>
		/// The stored offsets are added after the base transform. A change only takes effect once
		/// UpdatePosition asks the layer to update.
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
		/// Before the adorner is added to an adorner layer, Parent is not an AdornerLayer. In that
		/// case the offsets are stored and used on the first layout.
		/// </summary>
		private void UpdatePosition()
		{
			AdornerLayer adornerLayer = this.Parent as AdornerLayer;
			if (adornerLayer != null)
			{
				adornerLayer.Update(base.AdornedElement);
			}
		}

		public void SetOffsets(double leftOffset, double topOffset)
		{
			this.leftOffset = leftOffset;
			this.topOffset = topOffset;
			this.UpdatePosition();
		}

		#endregion

		#region Constructor
		/// <summary>
		/// The rectangle is 18 pixels tall and as wide as requested. AllowDrop lets the adorner
		/// receive drop events.
		/// </summary>
		public StiCloudColumnsOrderAdorner(TreeView element, double width) : base(element)
		{
		    this.child = new Rectangle{Width = width, Height = 18};
            this.AllowDrop = true;
            // Opacity pulses between 0.5 and 1 over one second, reverses, and repeats forever.
            DoubleAnimation opacityAnimation = new DoubleAnimation( 0.5, 1, new Duration(TimeSpan.FromSeconds(1)));
            opacityAnimation.AutoReverse = true;
            opacityAnimation.RepeatBehavior = RepeatBehavior.Forever;
            BeginAnimation(OpacityProperty, opacityAnimation);
		}
		#endregion
	}
}
