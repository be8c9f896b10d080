/*
 * Extension methods that build WPF objects in one call: grid rows and columns, text runs,
 * transforms and path segments, plus converters for colors, brushes, pens, dash styles, rectangles
 * and bitmaps. The animated helpers share one pattern. They add a new transform or segment to the
 * caller's collection at its start value, then call BeginAnimation on that object so the change
 * plays as soon as it is rendered. The Storyboard.SetTarget calls only label those animations. Arc
 * animation depends on CheckIsLargeArc to switch IsLargeArc at the moment the swept angle passes
 * 180 degrees.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;

namespace Stimulsoft.Controls.Wpf
{
	/// <summary>
	/// Static so each method can be called as an extension on the WPF or System.Drawing type of its
	/// first parameter.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Appends one column sized in the given unit; for example (2, Star) gets twice the
		/// leftover width of a (1, Star) column.
		/// </summary>
		public static void AddColumn(this ColumnDefinitionCollection coll, double value, GridUnitType type)
		{
			coll.Add(new ColumnDefinition { Width = new GridLength(value, type) });
		}

		/// <summary>
		/// Row counterpart of AddColumn, with the same GridLength rules.
		/// </summary>
		public static void AddRow(this RowDefinitionCollection coll, double value, GridUnitType type)
		{
			coll.Add(new RowDefinition { Height = new GridLength(value, type) });
		}

		public static void AddBold(this InlineCollection coll, string text)
		{
			// Bold wraps a Run, so the weight applies only to this text and not to later inlines.
			coll.Add(new Bold(new Run(text)));
		}

		public static void AddRun(this InlineCollection coll, string text)
		{
			coll.Add(new Run(text));
		}

		public static void AddRunHighlighted(this InlineCollection coll, string text, Brush background, Brush foreground)
		{
			// Brushes set on the run itself override those inherited from the containing TextBlock
			// or paragraph.
			coll.Add(new Run(text) { Background = background, Foreground = foreground });
		}

		public static void AddRun(this InlineCollection coll, string text, Brush foreground)
		{
			coll.Add(new Run(text) { Foreground = foreground });
		}

		public static void AddLineBreak(this InlineCollection coll)
		{
			coll.Add(new LineBreak());
		}

		public static void AddTranslateTransform(this TransformCollection coll, double x, double y)
		{
			coll.Add(new TranslateTransform { X = x, Y = y });
		}

		/// <summary>
		/// Moves the transform along animationPath using two DoubleAnimationUsingPath timelines,
		/// one reading the path's X and one its Y. They stay in step only because both take the
		/// same duration and beginTime.
		/// </summary>
		public static void AddAnimationTranslateTransform(this TransformCollection coll, FrameworkElement element, double x, double y,
			PathGeometry animationPath, Duration duration, TimeSpan? beginTime)
		{
			// x and y are what the transform shows until the animations begin.
			var tt = new TranslateTransform { X = x, Y = y };
			// The transform joins the collection before animating, so the running values act on
			// whatever the collection is applied to.
			coll.Add(tt);

			var animationX = new DoubleAnimationUsingPath()
			{
				PathGeometry = animationPath,
				Source = PathAnimationSource.X,
				Duration = duration,
				BeginTime = beginTime
			};

			Storyboard.SetTarget(animationX, tt);
			Storyboard.SetTargetProperty(animationX, new PropertyPath(TranslateTransform.XProperty));
			// BeginAnimation replaces any animation already running on X with the default handoff;
			// the Y call below does the same for Y.
			tt.BeginAnimation(TranslateTransform.XProperty, animationX);

			var animationY = new DoubleAnimationUsingPath()
			{
				PathGeometry = animationPath,
				Source = PathAnimationSource.Y,
				Duration = duration,
				BeginTime = beginTime
			};

			Storyboard.SetTarget(animationY, tt);
			Storyboard.SetTargetProperty(animationY, new PropertyPath(TranslateTransform.YProperty));
			tt.BeginAnimation(TranslateTransform.YProperty, animationY);
		}

		/// <summary>
		/// Slides the transform from (xFrom, yFrom) to (x, y). Each DoubleAnimation has only a To
		/// value, so it starts from the base value set on the transform.
		/// </summary>
		public static void AddAnimationTranslateTransform(this TransformCollection coll, double xFrom, double yFrom, double x, double y,
			Duration duration, TimeSpan? beginTime)
		{
			var tt = new TranslateTransform { X = xFrom, Y = yFrom };
			coll.Add(tt);

			// QuinticEase with EaseOut covers most of the distance early and slows sharply near
			// the end; one instance serves both axes.
			var ease = new QuinticEase() { EasingMode = EasingMode.EaseOut };
			DoubleAnimation animationX = new DoubleAnimation(x, duration) { EasingFunction = ease };
			tt.BeginAnimation(TranslateTransform.XProperty, animationX);

			DoubleAnimation animationY = new DoubleAnimation(y, duration) { EasingFunction = ease };
			tt.BeginAnimation(TranslateTransform.YProperty, animationY);
		}

		/// <summary>
		/// Angle is in degrees, clockwise, around (centerX, centerY) in the target's own
		/// coordinates.
		/// </summary>
		public static void AddRotateTransform(this TransformCollection coll, double angle, double centerX, double centerY)
		{
			coll.Add(new RotateTransform { Angle = angle, CenterX = centerX, CenterY = centerY });
		}

		public static Rectangle ToRectangle(this Rect rect)
		{
			// The casts truncate toward zero rather than round: Rect(1.7, -0.6, 10.9, 5.2) becomes
			// Rectangle(1, 0, 10, 5).
			return new Rectangle((int)rect.Left, (int)rect.Top, (int)rect.Width, (int)rect.Height);
		}

		/// <summary>
		/// Gets the appropriate value for Visible or Collapsed
		/// </summary>
		public static Visibility ToVisibility(this bool value)
		{
			// Collapsed rather than Hidden, so false also frees the element's space in layout.
			if (!value)
				return Visibility.Collapsed;

			return Visibility.Visible;
		}

		public static Task BeginAsync(this Storyboard timeline)
		{
			var task = new TaskCompletionSource<object>();
			// The task completes only when Completed fires. A storyboard that is stopped or
			// removed before it ends leaves the task pending. The handler is never removed, so
			// calling this twice on one storyboard tries to complete the same task twice, which is ignored.
			timeline.Completed += (object? d, EventArgs e) => task.TrySetResult(null);
			timeline.Begin();
			return task.Task;
		}

		/// <summary>
		/// Returns the IsLargeArc value the arc starts with. When the angle crosses 180 in either
		/// direction, it also outputs a two-keyframe animation that flips the flag at the crossing.
		/// Otherwise animation stays null. Exactly 180 counts as a small arc.
		/// </summary>
		private static bool CheckIsLargeArc(double angleFrom, double angle, Duration duration, out BooleanAnimationUsingKeyFrames animation)
		{
			// If either angle is NaN, no branch below matches, so the result stays true and no
			// animation is made.
			var isLargeArc = true;
			animation = null;

			//начало и конец дуги больше 180
			if (angleFrom > 180 && angle > 180)
			{
				isLargeArc = true;
			}
			//начало и конец дуги меньше 180
			else if (angleFrom <= 180 && angle <= 180)
			{
				isLargeArc = false;
			}
			//анимация начинается с дуги больше 180 и заканчивается дугой меньше 180
			//первый сегмент анимации равен 0, меньшей дуге и true
			else if (angleFrom > 180 && angle <= 180)
			{
				isLargeArc = true;

				// Worked example: angleFrom 300, angle 60, duration 4 s. Then deltaAll is 240 and
				// deltaFrom is 120, so the flag switches to false at 120 * 4 s / 240 = 2 s.
				var deltaAll = angleFrom - angle;
				var deltaFrom = angleFrom - 180;

				//когда дуга достигает 180
				var time = angleFrom > 180 ? (long)(deltaFrom * duration.TimeSpan.Ticks / deltaAll) : 0;

				animation = new BooleanAnimationUsingKeyFrames();
				animation.KeyFrames.Add(new DiscreteBooleanKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero), Value = true });
				animation.KeyFrames.Add(new DiscreteBooleanKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromTicks(time)), Value = false });
			}
			//анимация начинается с дуги меньше 180 и заканчивается дугой больше 180
			//первый сегмент анимации равен 0, меньшей дуге и false
			else if (angleFrom <= 180 && angle > 180)
			{
				isLargeArc = false;

				// Worked example: angleFrom 90, angle 270, duration 2 s. Then deltaAll is 180 and
				// deltaFrom is 90, so the flag turns true at 90 * 2 s / 180 = 1 s.
				var deltaAll = angle - angleFrom;
				var deltaFrom = 180 - angleFrom;

				//когда дуга достигает 180
				var time = angle > 180 ? (long)(deltaFrom * duration.TimeSpan.Ticks / deltaAll) : 0;

				animation = new BooleanAnimationUsingKeyFrames();
				animation.KeyFrames.Add(new DiscreteBooleanKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero), Value = false });
				animation.KeyFrames.Add(new DiscreteBooleanKeyFrame { KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromTicks(time)), Value = true });
			}

			return isLargeArc;
		}

		public static void AddAnimationArcSegment(this PathSegmentCollection pathColl, double radiusX, double radiusY,
			Point pointFrom, double angleFrom, Point point, double angle, PathFigure? pathFigure, Duration duration)
		{
			// Only this one computation feeds both the starting flag and the optional flag
			// animation, so the two always agree on which side of 180 the arc starts.
			var isLargeArc = CheckIsLargeArc(angleFrom, angle, duration, out var animation);

			var segment = new ArcSegment
			{
				Point = pointFrom,
				RotationAngle = angle,
				Size = new Size(radiusX, radiusY),
				SweepDirection = SweepDirection.Clockwise,
				IsLargeArc = isLargeArc
			};
			// A null animation means both angles sit on the same side of 180, so the fixed flag
			// stays correct for the whole animation.
			if (animation != null)
			{
				Storyboard.SetTarget(animation, segment);
				Storyboard.SetTargetProperty(animation, new PropertyPath(ArcSegment.IsLargeArcProperty));
				segment.BeginAnimation(ArcSegment.IsLargeArcProperty, animation);
			}
			pathColl.Add(segment);

			// The point is animated when X or Y differs. A move along only one axis is also
			// animated.
			if (pathFigure != null && (pointFrom.X != point.X || pointFrom.Y != point.Y))
			{
				// The end point follows pathFigure instead of moving straight to point; point is
				// used only in the test above.
				var animationPoint = new PointAnimationUsingPath()
				{
					Duration = duration,
					PathGeometry = new PathGeometry { Figures = new PathFigureCollection { pathFigure } }
				};

				Storyboard.SetTarget(animationPoint, segment);
				Storyboard.SetTargetProperty(animationPoint, new PropertyPath(ArcSegment.PointProperty));
				segment.BeginAnimation(ArcSegment.PointProperty, animationPoint);
			}
		}

		/// <summary>
		/// Static arc whose large-arc flag follows the same above-180 rule as CheckIsLargeArc.
		/// </summary>
		public static void AddArcSegment(this PathSegmentCollection pathColl, Point point, double radiusX, double radiusY, double angle)
		{
			pathColl.Add(new ArcSegment
			{
				Point = point,
				RotationAngle = angle,
				Size = new Size(radiusX, radiusY),
				IsLargeArc = angle > 180,
				SweepDirection = SweepDirection.Clockwise
			});
		}

		public static void AddLineSegment(this PathSegmentCollection pathColl, double x, double y)
		{
			pathColl.Add(new LineSegment { Point = new Point(x, y) });
		}

		/// <summary>
		/// With pathFigure, the end point travels along that figure and xTo, yTo are not read.
		/// Without it, a linear PointAnimation moves straight from (xFrom, yFrom) to (xTo, yTo).
		/// </summary>
		public static void AddAnimationLineSegment(this PathSegmentCollection pathColl,
			double xFrom, double yFrom, double xTo, double yTo, Duration duration, PathFigure? pathFigure = null)
		{
			var segment = new LineSegment { Point = new Point(xFrom, yFrom) };
			pathColl.Add(segment);

			if (pathFigure != null)
			{
				var animationLine = new PointAnimationUsingPath()
				{
					Duration = duration,
					PathGeometry = new PathGeometry { Figures = new PathFigureCollection { pathFigure } }
				};

				Storyboard.SetTarget(animationLine, segment);
				Storyboard.SetTargetProperty(animationLine, new PropertyPath(LineSegment.PointProperty));
				segment.BeginAnimation(LineSegment.PointProperty, animationLine);
			}
			else
			{
				// A PointAnimation with only a To value starts from the point set on the segment
				// above.
				var animationLine = new PointAnimation(new Point(xTo, yTo), duration);

				Storyboard.SetTarget(animationLine, segment);
				Storyboard.SetTargetProperty(animationLine, new PropertyPath(LineSegment.PointProperty));
				segment.BeginAnimation(LineSegment.PointProperty, animationLine);
			}
		}

		public static void AddBezierSegment(this PathSegmentCollection pathColl, Point p1, Point p2, Point p3)
		{
			pathColl.Add(new BezierSegment { Point1 = p1, Point2 = p2, Point3 = p3 });
		}

		/// <summary>
		/// Each control point is animated on its own. A null figure gives a straight move to its To
		/// point; a figure makes that point follow the figure.
		/// </summary>
		public static void AddAnimationBezierSegment(this PathSegmentCollection pathColl,
			Point p1From, Point p2From, Point p3From,
			Point p1To, Point p2To, Point p3To,
			Duration duration, PathFigure? pathFigure1 = null, PathFigure? pathFigure2 = null, PathFigure? pathFigure3 = null)
		{
			var segment = new BezierSegment { Point1 = p1From, Point2 = p2From, Point3 = p3From };
			pathColl.Add(segment);

			//point2
			AnimationBezierSegmentPoint(segment, p2To, BezierSegment.Point2Property, duration, pathFigure2);

			//point3
			AnimationBezierSegmentPoint(segment, p3To, BezierSegment.Point3Property, duration, pathFigure3);

			//point1
			AnimationBezierSegmentPoint(segment, p1To, BezierSegment.Point1Property, duration, pathFigure1);
		}

		private static void AnimationBezierSegmentPoint(BezierSegment segment,
			Point pointTo, DependencyProperty property, Duration duration, PathFigure? pathFigure = null)
		{
			// Same choice as in AddAnimationLineSegment, made per control point.
			if (pathFigure == null)
			{
				var animation = new PointAnimation(pointTo, duration);

				Storyboard.SetTarget(animation, segment);
				Storyboard.SetTargetProperty(animation, new PropertyPath(property));
				segment.BeginAnimation(property, animation);
			}
			else
			{
				var animationPoint = new PointAnimationUsingPath()
				{
					PathGeometry = new PathGeometry { Figures = new PathFigureCollection { pathFigure } }
				};

				Storyboard.SetTarget(animationPoint, segment);
				Storyboard.SetTargetProperty(animationPoint, new PropertyPath(property));
				segment.BeginAnimation(property, animationPoint);
			}
		}

		public static void AddAnimationPolyLineSegment(this PathSegmentCollection pathColl,
			double xFrom, double yFrom, double xTo, double yTo, Duration duration)
		{
			var segment = new PolyLineSegment { Points = new PointCollection { new Point(xFrom, yFrom) } };
			pathColl.Add(segment);

			var animation = new PointAnimation(new Point(xTo, yTo), duration);

			Storyboard.SetTarget(animation, segment);
            Storyboard.SetTargetProperty(animation, new PropertyPath(PolyLineSegment.PointsProperty));
			segment.BeginAnimation(PolyLineSegment.PointsProperty, animation);
		}

		/// <summary>
		/// A polyline segment holding just one point, so it draws one straight line from the
		/// current point of the figure.
		/// </summary>
		public static void AddPolyLineSegment(this PathSegmentCollection pathColl, double x, double y)
		{
			pathColl.Add(new PolyLineSegment { Points = new PointCollection { new Point(x, y) } });
		}

		/// <summary>
		/// Dash arrays are multiples of the pen thickness, so { 3, 3 } on a 2 px pen draws 6 px
		/// dashes with 6 px gaps; offset 0 starts each stroke with a dash.
		/// </summary>
		public static DashStyle? ToWpfDashStyle(this StiPenStyle style)
		{
			switch (style)
			{
				case StiPenStyle.Dash:
					return new DashStyle(new List<double> { 3, 3 }, 0);

				case StiPenStyle.DashDot:
					return new DashStyle(new List<double> { 3, 1, 1, 1 }, 0);

				case StiPenStyle.DashDotDot:
					return new DashStyle(new List<double> { 3, 1, 1, 1, 1, 1 }, 0);

				case StiPenStyle.Dot:
					return new DashStyle(new List<double> { 1, 1 }, 0);

				// Double, Solid and any unlisted style return null, so none of them gets a dash
				// pattern here.
				case StiPenStyle.Double:
					return null;

				case StiPenStyle.Solid:
				default:
					return null;
			}
		}

		public static SolidColorBrush ToWpfBrush(this Color color)
		{
			// Alpha and the three color channels are copied one to one, and each call creates a
			// new brush.
			return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
		}

		public static Pen ToWpfPen(this Color color, double thickness)
		{
			// Thickness is in WPF device-independent units.
			return new Pen(ToWpfBrush(color), thickness);
		}

		public static System.Windows.Media.Color ToWpfColor(this Color color)
		{
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		/// <summary>
		/// Reverse of ToWpfColor; ToNetColor below does the same mapping.
		/// </summary>
		public static Color ToGdiColor(this System.Windows.Media.Color color)
		{
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static Brush? ToWpfBrush(this StiBrush brush, bool nullIfTransparent = false)
		{
			// nullIfTransparent is passed straight through to StiBrushHelper.
			return Helpers.StiBrushHelper.ToWpfBrush(brush, nullIfTransparent);
		}

		public static Color ToNetColor(this System.Windows.Media.Color color)
		{
			return Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public static Rect ToRect(this Rectangle rect)
		{
			// Integer, float and double coordinates all widen to double, so no value is cut.
			return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static Rect ToRect(this RectangleD rect)
		{
			return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static Rect ToRect(this RectangleF rect)
		{
			return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
		}

		public static BitmapImage? ToBitmapImage(this Image image)
		{
			// A null image gives null instead of an exception.
			if (image == null)
				return null;

			var memory = new MemoryStream();
			// PNG is a lossless format that keeps the alpha channel, so transparency survives the
			// round trip.
			image.ConvertAndSave(memory, ImageFormat.Png);
			var bitmapImage = new BitmapImage();
			bitmapImage.BeginInit();
			// The stream is left open; with the default cache option the bitmap may still read
			// from it after EndInit.
			bitmapImage.StreamSource = memory;
			bitmapImage.EndInit();
			return bitmapImage;
		}
	}
}
