/*
 * Base canvas for the viewer's drawn elements. It renders by calling the overridable
 * DrawBackground over its full actual size, and it moves itself through a TranslateTransform set
 * as its RenderTransform. Storyboards animate its position, size and opacity. Child visuals live
 * in the visuals list, which also supplies the visual-child count and lookup. They must be added
 * and removed through AddVisual and DeleteVisual so the list and the visual and logical trees stay
 * in step. Each instance gets a unique Name so storyboards can target it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using System.Windows.Media.Animation;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Viewer
{
    public class StiVisual : Canvas
    {
        #region Fields
        private string title = "";
        /// <summary>
        /// Shared with RenderTransform in the constructor. Left and Top read and write its offsets,
        /// so moving the element doesn't change its layout position.
        /// </summary>
        private TranslateTransform translateTransform = new TranslateTransform();
        /// <summary>
        /// List of child visuals that this element owns. VisualChildrenCount and GetVisualChild
        /// read it, so Canvas Children aren't enumerated as visual children unless a subclass
        /// overrides both.
        /// </summary>
        protected List<Visual> visuals = new List<Visual>();
        #endregion

        #region Properties
        protected override int VisualChildrenCount
        {
            get
            {
                return this.visuals.Count;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    // Redraws only when the text actually changes.
                    this.InvalidateVisual();
                }
            }
        }

        public double Left
        {
            get
            {
                return this.translateTransform.X;
            }
            set
            {
                if (this.translateTransform.X != value)
                {
                    this.translateTransform.X = value;
                }
            }
        }

        public double Top
        {
            get
            {
                return this.translateTransform.Y;
            }
            set
            {
                if (this.translateTransform.Y != value)
                {
                    this.translateTransform.Y = value;
                }
            }
        }

        public TranslateTransform TranslateTransform
        {
            get
            {
                return this.translateTransform;
            }
        }

        /// <summary>
        /// AnimateTo uses this name for the Left and Top animations; it changes whenever Name
        /// changes.
        /// </summary>
        public string TranslateTransformName
        {
            get
            {
                return this.Name + "Translate";
            }
        }
        #endregion

        #region Methods
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Drawing covers the actual rendered size, not Width and Height, so during a size
            // animation each frame draws at the current size.
            var rect = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
            this.DrawBackground(dc, rect);            
        }

        public void AnimateOpacityTo(double opacity, TimeSpan duration, TimeSpan delay)
        {
            // Starts nothing when the opacity already matches; otherwise it animates from the
            // current Opacity after delay, targeting this element through its Name.
            if (this.Opacity != opacity)
            {
                var storyboard = new Storyboard();

                DoubleAnimation animOpacity = new DoubleAnimation();
                animOpacity.From = this.Opacity;
                animOpacity.To = opacity;
                animOpacity.Duration = duration;
                animOpacity.BeginTime = delay;
                Storyboard.SetTargetName(animOpacity, this.Name);
                Storyboard.SetTargetProperty(animOpacity, new PropertyPath(OpacityProperty));
                storyboard.Children.Add(animOpacity);

                storyboard.Begin(this);
            }
        }

        /// <summary>
        /// Does nothing here. Subclasses override it to release their content, as StiPageVisual
        /// does by clearing its visuals.
        /// </summary>
        public virtual void Clear()
        {           
        }

        protected virtual void DrawBackground(DrawingContext dc, Rect rect)
        {
            // Default look for subclasses that don't override it: a white rounded rectangle with a
            // black 3-unit pen and radius 10.
            StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(Brushes.Black, 3), rect, 10, 10);
        }

        /// <summary>
        /// Builds a frozen cubic Bezier from the current Left, Top to x, y. The second control
        /// point sits on the target, pulled back by an eighth of the distance along the axis with
        /// the larger move. From 0,0 to 80,20 the X move is larger, giving control points 0,0 and
        /// 70,20 and an end point of 80,20.
        /// </summary>
        private PathGeometry GetPathGeometry(double x, double y, double width, double height)
        {
            var pathGeometry = new PathGeometry();
            var pathFigure = new PathFigure();
            pathFigure.StartPoint = new Point(this.Left, this.Top);

            var path = new PolyBezierSegment();
            path.Points.Add(new Point(this.Left, this.Top));
            var xxx = x;
            var yyy = y;
            if (Math.Abs(x - this.Left) > Math.Abs(y - this.Top))
            {
                if (this.Left < x)
                    xxx = x - (x - this.Left) / 8;
                else
                    xxx = this.Left - (this.Left - x) / 8;
            }
            else
            {
                if (this.Top < y)
                    yyy = y - (y - this.Top) / 8;
                else
                    yyy = this.Top - (this.Top - y) / 8;
            }
            path.Points.Add(new Point(xxx, yyy));
            path.Points.Add(new Point(x, y));
            pathFigure.Segments.Add(path);

            pathGeometry.Figures.Add(pathFigure);
            // Freezing makes the geometry read-only, so it can be shared and used across threads
            // without change notifications.
            pathGeometry.Freeze();

            return pathGeometry;
        }
        
        public void AnimateTo(double left, double top, double width, double height, TimeSpan duration, TimeSpan delay)
        {
            var transform = this.TranslateTransform;
            // No storyboard is built when all four values already match. Otherwise only the
            // differing values get an animation, each starting from its current value with the
            // same duration and delay.
            if (left != this.Left || top != this.Top || width != this.Width || height != this.Height)
            {
                {
                    var storyboard = new Storyboard();

                    if (left != this.Left)
                    {
                        DoubleAnimation animLeft = new DoubleAnimation();
                        animLeft.From = this.Left;
                        animLeft.To = left;
                        animLeft.Duration = duration;
                        animLeft.BeginTime = delay;
                        // Left and Top animate the translate transform, not the Canvas position,
                        // so they target TranslateTransformName and the X or Y property of
                        // TranslateTransform.
                        Storyboard.SetTargetName(animLeft, this.TranslateTransformName);
                        Storyboard.SetTargetProperty(animLeft, new PropertyPath(TranslateTransform.XProperty));
                        storyboard.Children.Add(animLeft);
                    }

                    if (top != this.Top)
                    {
                        DoubleAnimation animTop = new DoubleAnimation();
                        animTop.From = this.Top;
                        animTop.To = top;
                        animTop.Duration = duration;
                        animTop.BeginTime = delay;                        
                        Storyboard.SetTargetName(animTop, this.TranslateTransformName);
                        Storyboard.SetTargetProperty(animTop, new PropertyPath(TranslateTransform.YProperty));
                        storyboard.Children.Add(animTop);
                    }

                    // Width and Height animate the element's own layout size and are targeted
                    // through its Name.
                    if (width != this.Width)
                    {
                        DoubleAnimation animWidth = new DoubleAnimation();
                        animWidth.From = this.Width;
                        animWidth.To = width;
                        animWidth.Duration = duration;
                        animWidth.BeginTime = delay;
                        Storyboard.SetTargetName(animWidth, this.Name);
                        Storyboard.SetTargetProperty(animWidth, new PropertyPath(FrameworkElement.WidthProperty));
                        storyboard.Children.Add(animWidth);
                    }

                    if (height != this.Height)
                    {
                        DoubleAnimation animHeight = new DoubleAnimation();
                        animHeight.From = this.Height;
                        animHeight.To = height;
                        animHeight.Duration = duration;
                        animHeight.BeginTime = delay;
                        Storyboard.SetTargetName(animHeight, this.Name);
                        Storyboard.SetTargetProperty(animHeight, new PropertyPath(FrameworkElement.HeightProperty));
                        storyboard.Children.Add(animHeight);
                    }

                    storyboard.Begin(this);
                }
            }
        }
        #endregion

        protected override Visual GetVisualChild(int index)
        {
            return this.visuals[index];
        }

        #region Methods

        public void ClearVisuals()
        {
            // Always removes the first item, because DeleteVisual shrinks the list; the loop ends
            // when the list is empty, and an empty list does nothing.
            while (visuals.Count > 0)
            {
                var visual = this.visuals[0];
                this.DeleteVisual(visual);
            }
        }

        public void AddVisual(Visual visual)
        {
            // The visual must go into the list as well as both trees. Without the list it would
            // never be counted or returned as a child, so it would not render.
            this.visuals.Add(visual);
            this.AddVisualChild(visual);
            this.AddLogicalChild(visual);
        }

        public void DeleteVisual(Visual visual)
        {
            // Mirrors AddVisual: it drops the visual from the list and from both trees, so the
            // indexes of later children shift down by one.
            this.visuals.Remove(visual);
            this.RemoveVisualChild(visual);
            this.RemoveLogicalChild(visual);
        }
        #endregion

        #region Ctor
        public StiVisual()
        {
            // Sets the translate transform as the RenderTransform so Left and Top take effect,
            // along with a default 200 by 280 size and a default title. It also sets a unique Name
            // built from a Guid, with an 'n' prefix and no dashes, so it is a valid WPF name for
            // storyboard targeting.
            this.SnapsToDevicePixels = true;
            this.RenderTransform = this.translateTransform;
            this.title = "Page 1";
            this.Width = 200;
            this.Height = 280;
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }
        #endregion
    }
}
