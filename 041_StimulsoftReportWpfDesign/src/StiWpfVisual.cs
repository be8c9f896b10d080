/*
 * A WPF canvas that draws itself as a white, rounded, black-outlined box and keeps its position in
 * a translate transform instead of the Canvas.Left and Canvas.Top attached properties. Left, Top
 * and Rect read and write that transform, while Width and Height stay ordinary layout properties.
 * AnimateTo builds a storyboard that finds the transforms and the element by name. Those names are
 * the ones AddVisual registers on a parent for each StiWpfComponentVisual child and DeleteVisual
 * removes again, so children should be added and removed only through those two methods.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfVisual : Canvas
    {
        /// <summary>
        /// A value that specifies the angle of a report element.
        /// </summary>
        public readonly RotateTransform RotateTransform = new RotateTransform();

        /// <summary>
        /// A value that specifies a reshift of a report element on the canvas.
        /// </summary>
        public readonly TranslateTransform TranslateTransform = new TranslateTransform();

        /// <summary>
        /// A value determining the X coordinate of the element to be displayed.
        /// </summary>
        public double Left
        {
            // Position lives in the render transform, so changing Left moves the drawn element
            // without triggering a layout pass.
            get { return this.TranslateTransform.X; }
            set { this.TranslateTransform.X = value; }
        }

        /// <summary>
        /// Determines the Y coordinate of the element to display.
        /// </summary>
        public double Top
        {
            get { return this.TranslateTransform.Y; }
            set { this.TranslateTransform.Y = value; }
        }

        /// <summary>
        /// A value specifying the rectangle of points on the screen of the component.
        /// </summary>
        public Rect Rect
        {
            // Uses the declared Width and Height, not ActualWidth and ActualHeight, so during an
            // animation this reports the base values rather than the animated ones.
            get { return new Rect(this.Left, this.Top, Width, Height); }
            set
            {
                this.Left = value.Left;
                this.Top = value.Top;
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        public string TranslateTransformName
        {
            // Must match the name AddVisual registers for the translate transform, or storyboards
            // started by AnimateTo cannot resolve their target.
            get { return this.Name + "Translate"; }
        }

        public string RotateTransformName
        {
            get { return this.Name + "Rotate"; }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // ActualWidth and ActualHeight follow the animated size, so the border is redrawn as
            // the element grows or shrinks.
            var r = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            DrawBackground(dc, r);
        }

        protected virtual void DrawBackground(DrawingContext dc, Rect rect)
        {
            StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(Brushes.Black, 3), rect, 10, 10);
        }

        public void AnimateTo(double? left, double? top, double? width, double? height, TimeSpan duration, TimeSpan delay)
        {
            // A null argument never equals a double, so this early exit happens only when all four
            // values are supplied and already current; a null means that dimension is left
            // unchanged.
            if (left == Left && top == Top && width == Width && height == Height) return;

            var storyboard = new Storyboard();
            if (left.HasValue && left.Value != Left)
            {
                var animX = new DoubleAnimation
                {
                    From = Left,
                    To = left.Value,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop,
                };
                Storyboard.SetTargetName(animX, this.TranslateTransformName);
                Storyboard.SetTargetProperty(animX, new PropertyPath(TranslateTransform.XProperty));
                storyboard.Children.Add(animX);
            }

            if (top.HasValue && top.Value != Top)
            {
                var animY = new DoubleAnimation
                {
                    From = Top,
                    To = top.Value,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop,
                };
                Storyboard.SetTargetName(animY, this.TranslateTransformName);
                Storyboard.SetTargetProperty(animY, new PropertyPath(TranslateTransform.YProperty));
                storyboard.Children.Add(animY);
            }

            if (width.HasValue && width.Value != this.Width)
            {
                var anim = new DoubleAnimation
                {
                    From = this.Width,
                    To = width.Value,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop,
                };
                // Width and Height are animated on the element itself, found by its registered
                // Name rather than its transform names.
                Storyboard.SetTargetName(anim, this.Name);
                Storyboard.SetTargetProperty(anim, new PropertyPath(Canvas.WidthProperty));
                storyboard.Children.Add(anim);
            }

            if (height.HasValue && height.Value != this.Height)
            {
                var anim = new DoubleAnimation
                {
                    From = this.Height,
                    To = height.Value,
                    Duration = duration,
                    BeginTime = delay,
                    AccelerationRatio = 0.5,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop,
                };
                Storyboard.SetTargetName(anim, this.Name);
                Storyboard.SetTargetProperty(anim, new PropertyPath(Canvas.HeightProperty));
                storyboard.Children.Add(anim);
            }

            // Writes final values for every supplied argument, including ones that were already
            // equal and got no animation.
            storyboard.Completed += delegate
            {
                if (left.HasValue) Left = left.Value;
                if (top.HasValue) Top = top.Value;
                if (width.HasValue) this.Width = width.Value;
                if (height.HasValue) this.Height = height.Value;
            };
            storyboard.Begin(this);
        }

        public void ClearVisuals()
        {
            // DeleteVisual removes each child from the collection, so the loop runs Count times
            // and always takes the first child. The cast throws if any child is not a
            // StiWpfComponentVisual.
            for (int index = this.Children.Count; index > 0; index--)
            {
                var visual = (StiWpfComponentVisual)this.Children[0];
                DeleteVisual(visual);
            }
        }

        public void AddVisual(StiWpfComponentVisual visual)
        {
            this.Children.Add(visual);
            // The three names match TranslateTransformName, RotateTransformName and Name on the
            // child. Registering a name already in this scope throws, so each child needs a unique
            // Name.
            base.RegisterName(visual.Name + "Translate", visual.TranslateTransform);
            base.RegisterName(visual.Name + "Rotate", visual.RotateTransform);
            base.RegisterName(visual.Name, visual);
        }

        public void DeleteVisual(StiWpfComponentVisual visual)
        {
            // Unregisters the same three names AddVisual registered; unregistering a name that is
            // not present throws.
            this.Children.Remove(visual);
            base.UnregisterName(visual.Name + "Translate");
            base.UnregisterName(visual.Name + "Rotate");
            base.UnregisterName(visual.Name);
        }

        public StiWpfVisual()
        {
            base.SnapsToDevicePixels = true;

            // Rotate first, then translate: the offset from Left and Top is applied after rotation
            // and is not itself rotated.
            var group = new TransformGroup();
            group.Children.Add(this.RotateTransform);
            group.Children.Add(this.TranslateTransform);
            base.RenderTransform = group;

            base.FlowDirection = FlowDirection.LeftToRight;
            Width = 200;
            Height = 280;
            // WPF names must start with a letter or underscore and cannot contain hyphens. The "n"
            // prefix covers GUIDs that begin with a digit, and removing the dashes makes the name
            // valid for RegisterName.
            Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }

    }
}
