/*
 * Marks a tree node while variables are being moved. The constructor derives a StiCloudMoveState
 * from the node's Tag and the isVariable flag, then builds a transparent 18-pixel grid sized from
 * the header. It fills that grid by state: sliding green arrows for Add, red crosses for Rename
 * and Move, and no images for None. In the None state, OnRender draws a line with chevrons under
 * the grid instead. Every state runs an endless animation, and GetDesiredTransform shifts the
 * adorner sideways by LeftOffsetImage.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObtaFen.Animation
{
    [DesignTimeVisible(false)]
    internal sealed class StiMoveVariablesAdorner : Adorner
	{
		#region Fields
		private Grid grid;
        /// <summary>
        /// Set once in the constructor. OnRender reads it to decide whether to draw the line.
        /// </summary>
        internal StiCloudMoveState moveState = StiCloudMoveState.None;
        #endregion

        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// Registered with AffectsMeasure and a validator that rejects NaN. The default
        /// double.Epsilon is what the None state keeps, since it never sets the offset.
        /// </summary>
        public static readonly DependencyProperty LeftOffsetProperty = DependencyProperty.Register(
    "LeftOffsetImage", typeof(double), typeof(StiMoveVariablesAdorner),
    new FrameworkPropertyMetadata(
        double.Epsilon,
        FrameworkPropertyMetadataOptions.AffectsMeasure),
    IsOffsetValid);
        public double LeftOffsetImage
        {
            get => (double)(GetValue(LeftOffsetProperty) as object);
            set
            {
                SetValue(LeftOffsetProperty, value);
                AdornerLayer parent = base.Parent as AdornerLayer;
                if (parent != null)
                {
                    parent.Update(base.AdornedElement);
                }
            }
        }
        private static bool IsOffsetValid(object value)
        {
            double offset = (double)value;
            return double.IsNaN(offset) == false;
        }

        /// <summary>
        /// Draws only in the None state, with a one-pixel pen. A horizontal line runs at the grid's
        /// height plus 2, with three chevrons at each end pointing inward. Example: a 100 by 18
        /// grid gives y = 20 and a line from x 9 to x 88.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);
			if (this.moveState == StiCloudMoveState.None)
			{
				Pen stokeBrush = new Pen(StiDesignerControl.GlobalStokeBrush, 1.0);
				Size desiredSize = this.grid.DesiredSize;
				desiredSize.Height += 2.0;
				PathGeometry geometry = new PathGeometry();
				PathFigure pathFigure = new PathFigure
				{
					StartPoint = new Point(-1.0, desiredSize.Height - 4.0)
				};
				pathFigure.Segments.Add(new LineSegment(new Point(3.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(-1.0, desiredSize.Height + 4.0), true));
				// Segments passed false are not stroked, so they only move the pen to the start of
				// the next chevron. The left tips fall at x 3, 6 and 9.
				pathFigure.Segments.Add(new LineSegment(new Point(2.0, desiredSize.Height - 4.0), false));
				pathFigure.Segments.Add(new LineSegment(new Point(6.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(2.0, desiredSize.Height + 4.0), true));
				pathFigure.Segments.Add(new LineSegment(new Point(5.0, desiredSize.Height - 4.0), false));
				pathFigure.Segments.Add(new LineSegment(new Point(9.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(5.0, desiredSize.Height + 4.0), true));
				// This unstroked move returns to the innermost left tip, then the straight line
				// runs to the innermost right tip at Width - 12.
				pathFigure.Segments.Add(new LineSegment(new Point(9.0, desiredSize.Height), false));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 12.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 2.0, desiredSize.Height - 4.0), false));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 6.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 2.0, desiredSize.Height + 4.0), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 5.0, desiredSize.Height - 4.0), false));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 9.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 5.0, desiredSize.Height + 4.0), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 8.0, desiredSize.Height - 4.0), false));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 12.0, desiredSize.Height), true));
				pathFigure.Segments.Add(new LineSegment(new Point(desiredSize.Width - 8.0, desiredSize.Height + 4.0), true));
				geometry.Figures.Add(pathFigure);
				drawingContext.DrawGeometry(null, stokeBrush, geometry);
			}
		}

		protected override Size MeasureOverride(Size constraint)
		{
			this.grid.Measure(constraint);
			return this.grid.DesiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			this.grid.Arrange(new Rect(finalSize));
			return finalSize;
		}

		protected override Visual GetVisualChild(int index)
		{
			return this.grid;
		}

		public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
		{
			GeneralTransformGroup result = new GeneralTransformGroup();
			result.Children.Add(base.GetDesiredTransform(transform));
			result.Children.Add(new TranslateTransform(this.LeftOffsetImage, 0.0));
			return result;
		}

		#region Constructor
		/// <summary>
		/// Создает экземпляр текущего класса
		/// </summary>
		/// <param name="adornedElement">Элемент Control, добавляемый к интерфейсу декоратора.</param>
		public StiMoveVariablesAdorner(StiTreeViewItem adornedElement, bool isVariable) : base(adornedElement)
		{
			// A node without a Tag counts as a new entry: Add for a variable, Rename otherwise. A
			// Tag that is a variable with an empty Name is also Add, any other variable is Move,
			// and a Tag of any other type is None.
			if (adornedElement.Tag == null)
			{
				this.moveState = isVariable ? StiCloudMoveState.Add : StiCloudMoveState.Rename;
			}
			else
			{
				var var = adornedElement.Tag as StiVariable;
				if (var == null)
				{
					this.moveState = StiCloudMoveState.None;
				}
				else if (var.Name == string.Empty)
				{
					this.moveState = StiCloudMoveState.Add;
				}
				else
				{
					this.moveState = StiCloudMoveState.Move;
				}
			}

			double number;
			double number2;
			// Width padding and left shift: 44 and 0 for a leaf, 62 and -18 with children, plus 20
			// and -10 in the Add state only. Example: a leaf in Add gets width header + 64 and
			// shift -10. The node's own Offset is not added here.
			if (adornedElement.Items.Count > 0)
			{
				number = 62;
				number2 = -18;
			}
			else
			{
				number = 44;
				number2 = 0;
			}

			if (this.moveState == StiCloudMoveState.Add)
			{
				number += 20;
				number2 -= 10;
			}

            var stp = adornedElement.Header as StackPanel;
            this.grid = new Grid()
			{
				Height = 18,
                Width = stp != null ? (stp.DesiredSize.Width + number) : adornedElement.DesiredSize.Width,
                Background = Brushes.Transparent,
			};

			// The None state gets no images; its look comes from OnRender and the opacity pulse
			// below.
			if (this.moveState != StiCloudMoveState.None)
			{
				Image left = new Image
				{
					HorizontalAlignment = HorizontalAlignment.Left,
					VerticalAlignment = VerticalAlignment.Center,
				};
				Image right = new Image
				{
					HorizontalAlignment = HorizontalAlignment.Right,
					VerticalAlignment = VerticalAlignment.Center,
				};
                this.grid.Children.Add(left);
				this.grid.Children.Add(right);
				if (this.moveState == StiCloudMoveState.Add)
				{
					StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.GreenLeftArrow(), left);
					StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.GreenRightArrow(), right);
					// The Add marker animates its own Margin from 10 on the right to 10 on the
					// left and back every 0.7 seconds. This slides the whole adorner rather than
					// the single images.
					this.Margin = new Thickness(0.0, 0.0, 10.0, 0.0);
					this.LeftOffsetImage = number2;
					ThicknessAnimation ta = new ThicknessAnimation(this.Margin, new Thickness(10.0, 0.0, 0.0, 0.0), TimeSpan.FromSeconds(0.7))
					{
						AutoReverse = true,
						RepeatBehavior = RepeatBehavior.Forever
					};
					this.BeginAnimation(FrameworkElement.MarginProperty, ta);
				}
				else
				{
					StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.RedCross(), left);
					StiControlsWpfImages.InitImage(StiControlsWpfImages.Animation.RedCross(), right);
					// Rename and Move both show red crosses pulsing from 0.3 to 1 every 0.7
					// seconds.
					this.LeftOffsetImage = number2;
					DoubleAnimation da = new DoubleAnimation(0.3, 1.0, new Duration(TimeSpan.FromSeconds(0.7)))
					{
						AutoReverse = true,
						RepeatBehavior = RepeatBehavior.Forever
					};
					this.BeginAnimation(Control.OpacityProperty, da);
				}
			}
			else
			{
				// LeftOffsetImage is not set here, so the None state keeps the property's default.
				DoubleAnimation da2 = new DoubleAnimation(0.3, 1.0, new Duration(TimeSpan.FromSeconds(0.7)))
				{
					AutoReverse = true,
					RepeatBehavior = RepeatBehavior.Forever
				};
				this.BeginAnimation(Control.OpacityProperty, da2);
			}
		}
		#endregion
	}
}
