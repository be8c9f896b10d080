/*
 * Animates the editor box's opacity, position and size with storyboards that start immediately and
 * play after the given delay.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiEditorTextBox
    {
	    public void AnimateOpacityTo(double opacity, TimeSpan duration, TimeSpan delay)
	    {
			// Returns early when the box is already at the target opacity, so no storyboard is
			// created.
			if (this.Opacity == opacity) return;

			var da = new DoubleAnimation
				{
					From = this.Opacity,
					To = opacity,
					Duration = duration,
					BeginTime = delay
				};
			Storyboard.SetTarget(da, this);
			Storyboard.SetTargetProperty(da, new PropertyPath(OpacityProperty));
			var sb = new Storyboard();
			sb.Children.Add(da);
			sb.Begin();
	    }

	    public void AnimateTo(double left, double top, double width, double height, TimeSpan duration, TimeSpan delay)
	    {
			// Left and Top are animated on the shared translate transform, which is also where
			// those properties read them from. Width and Height are animated on the box itself.
			var sb = new Storyboard();

			// Each of the four values gets an animation only if it differs from its current value,
			// and all animations share the same duration and delay.
			if (left != this.Left)
			{
				var da = new DoubleAnimation
						{
							To = left,
							Duration = duration,
							BeginTime = delay
						};
				Storyboard.SetTarget(da, this._tt);
				Storyboard.SetTargetProperty(da, new PropertyPath(TranslateTransform.XProperty));
				sb.Children.Add(da);
			}

			if (top != this.Top)
			{
				var da = new DoubleAnimation
						{
							Duration = duration,
							To = top,
							BeginTime = delay
						};
				Storyboard.SetTarget(da, this._tt);
				Storyboard.SetTargetProperty(da, new PropertyPath(TranslateTransform.YProperty));
				sb.Children.Add(da);
			}

			if (width != this.Width)
			{
                var da = new DoubleAnimation
						{
							To = width,
							Duration = duration,
							BeginTime = delay
						};
				Storyboard.SetTarget(da, this);
				Storyboard.SetTargetProperty(da, new PropertyPath(FrameworkElement.WidthProperty));
				sb.Children.Add(da);
			}

			if (height != this.Height)
			{
                var da = new DoubleAnimation
						{
							To = height,
							Duration = duration,
							BeginTime = delay
						};
				Storyboard.SetTarget(da, this);
				Storyboard.SetTargetProperty(da, new PropertyPath(FrameworkElement.HeightProperty));
				sb.Children.Add(da);
			}

			// If nothing differs, the empty storyboard is never started.
			if (sb.Children.Count > 0) sb.Begin();
	    }
    }
}
