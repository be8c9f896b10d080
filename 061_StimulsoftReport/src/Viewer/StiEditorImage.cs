/*
 * A WPF control that edits the image of a report image component inside the viewer. It draws the
 * component's picture with an Upload strip along the bottom and a delete cross in the top-right
 * corner. Mouse movement keeps two hover flags that change the look of those areas. A click on the
 * strip, or the Enter key, replaces the component's image with a file chosen by the user, and a
 * click on the cross clears the image bytes. Position and scale come from a scale-then-translate
 * transform pair that the Animate methods change through storyboards.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Viewer
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiEditorImage : System.Windows.Controls.Control, IStiEditorControl
    {
        #region Fields
        /// <summary>
        /// Component of image
        /// </summary>
        private Components.StiImage image;

        /// <summary>
        /// Returns a value indicating whether the mouse pointer is over the upload area.
        /// </summary>
        private bool isUploadHovered = false;

        /// <summary>
        /// Returns a value indicating whether the mouse pointer is over the delete area.
        /// </summary>
        private bool isDeleteHovered = false;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a left coordinate of the control.
        /// </summary>
        public double Left
        {
            get
            {
                // Position is kept in the TranslateTransform rather than in layout, so moving the
                // control changes only how it is rendered.
                return TranslateTransform.X;
            }
            set
            {
                TranslateTransform.X = value;
            }
        }

        /// <summary>
        /// Gets or sets a top coordinate of the control.
        /// </summary>
        public double Top
        {
            get
            {
                return TranslateTransform.Y;
            }
            set
            {
                TranslateTransform.Y = value;
            }
        }

        /// <summary>
        /// Gets or sets a scaleX coordinate of the control.
        /// </summary>		
        public double ScaleX
        {
            get
            {
                return ScaleTransform.ScaleX;
            }
            set
            {
                ScaleTransform.ScaleX = value;
            }
        }

        /// <summary>
        /// Gets or sets a scaleY coordinate of the control.
        /// </summary>		
        public double ScaleY
        {
            get
            {
                return ScaleTransform.ScaleY;
            }
            set
            {
                ScaleTransform.ScaleY = value;
            }
        }

        /// <summary>
        /// Gets a transform, uses for translating objects.
        /// </summary>
        public System.Windows.Media.TranslateTransform TranslateTransform { get; } = new System.Windows.Media.TranslateTransform();

        /// <summary>
        /// Gets a transform, uses for scaling objects.
        /// </summary>
        public System.Windows.Media.ScaleTransform ScaleTransform { get; } = new System.Windows.Media.ScaleTransform();

        /// <summary>
        /// Gets a translate transform name.
        /// </summary>
        public string TranslateTransformName
        {
            get
            {
                // Storyboards in AnimateTo look up their target by this string, so it must match
                // the name under which the TranslateTransform is found in the name scope of this
                // control; it changes if Name changes.
                return this.Name + "Translate";
            }
        }

        /// <summary>
        /// Gets a scale transform name.
        /// </summary>
        public string ScaleTransformName
        {
            get
            {
                // Used by AnimateScaleTo as the storyboard target name for ScaleTransform, with
                // the same naming requirement as TranslateTransformName.
                return this.Name + "Scale";
            }
        }

        public Components.StiCheckStyle CheckStyleForTrue { get; set; }

        public Components.StiCheckStyle CheckStyleForFalse { get; set; }

        public Base.Drawing.StiBrush TextBrush { get; set; } = new Base.Drawing.StiEmptyBrush();

        public System.Windows.Media.Color ContourColor { get; set; } = System.Windows.Media.Colors.Transparent;

        public double SizeValue { get; set; }
        #endregion

        #region Methods
        public void AnimateOpacityTo(double opacity, System.TimeSpan duration, System.TimeSpan delay)
        {
            // Returns early when the opacity is already at the target, so no storyboard is
            // created.
            if (Opacity == opacity) return;

            var ani = new System.Windows.Media.Animation.DoubleAnimation
            {
                From = Opacity,
                To = opacity
            };

            // With the viewer animation option on, duration and delay become zero and the control
            // jumps straight to the target value.
            if (StiOptions.Wpf.DisableAllAnimationsInViewer)
            {
                ani.Duration = System.TimeSpan.Zero;
                ani.BeginTime = System.TimeSpan.Zero;
            }
            else
            {
                ani.Duration = new System.Windows.Duration(duration);
                ani.BeginTime = delay;
            }
            // The storyboard finds this control by Name within the scope passed to Begin(this)
            // below.
            System.Windows.Media.Animation.Storyboard.SetTargetName(ani, this.Name);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(ani, new System.Windows.PropertyPath(System.Windows.UIElement.OpacityProperty));

            var story = new System.Windows.Media.Animation.Storyboard();
            story.Children.Add(ani);
            story.Begin(this);
        }

        /// <summary>
        /// Rejects NaN and infinite targets so that an animation never gets a value that the
        /// transform cannot use.
        /// </summary>
        private bool SuccessValue(double value)
        {
            return !(double.IsNaN(value) || double.IsInfinity(value));
        }

        public void AnimateScaleTo(double scaleX, double scaleY, System.TimeSpan duration, System.TimeSpan delay)
        {
            // Created only when at least one axis needs animating; if neither does, storyboard
            // stays null and nothing begins.
            System.Windows.Media.Animation.Storyboard storyboard = null;

            // Skips an axis whose target is unchanged or not a finite number; the other axis can
            // still animate.
            if (ScaleX != scaleX && SuccessValue(scaleX))
            {
                if (storyboard == null) storyboard = new System.Windows.Media.Animation.Storyboard();
                var anix = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = ScaleX,
                    To = scaleX
                };

                if (StiOptions.Wpf.DisableAllAnimationsInViewer)
                {
                    anix.Duration = System.TimeSpan.Zero;
                    anix.BeginTime = System.TimeSpan.Zero;
                }
                else
                {
                    anix.Duration = new System.Windows.Duration(duration);
                    anix.BeginTime = delay;
                }
                System.Windows.Media.Animation.Storyboard.SetTargetName(anix, ScaleTransformName);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(anix, new System.Windows.PropertyPath(System.Windows.Media.ScaleTransform.ScaleXProperty));
                storyboard.Children.Add(anix);
            }

            if (ScaleY != scaleY && SuccessValue(scaleY))
            {
                if (storyboard == null) storyboard = new System.Windows.Media.Animation.Storyboard();
                var aniy = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = ScaleY,
                    To = scaleY
                };
                if (StiOptions.Wpf.DisableAllAnimationsInViewer)
                {
                    aniy.Duration = System.TimeSpan.Zero;
                    aniy.BeginTime = System.TimeSpan.Zero;
                }
                else
                {
                    aniy.Duration = new System.Windows.Duration(duration);
                    aniy.BeginTime = delay;
                }
                System.Windows.Media.Animation.Storyboard.SetTargetName(aniy, ScaleTransformName);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(aniy, new System.Windows.PropertyPath(System.Windows.Media.ScaleTransform.ScaleYProperty));
                // Both axes share one storyboard, so they start together with the same delay.
                storyboard.Children.Add(aniy);
            }
            storyboard?.Begin(this);
        }

        public void AnimateTo(double left, double top, double width, double height, System.TimeSpan duration, System.TimeSpan delay)
        {
            // Works like AnimateScaleTo but moves the X and Y of the TranslateTransform, with one
            // storyboard for both.
            System.Windows.Media.Animation.Storyboard storyboard = null;

            // Example: left 50 with Left already 50 adds no X animation, while top 80 with Top 20
            // adds only the Y animation from 20 to 80.
            if (left != Left && SuccessValue(left))
            {
                if (storyboard == null) storyboard = new System.Windows.Media.Animation.Storyboard();
                var ani = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = Left,
                    To = left
                };
                if (StiOptions.Wpf.DisableAllAnimationsInViewer)
                {
                    ani.Duration = System.TimeSpan.Zero;
                    ani.BeginTime = System.TimeSpan.Zero;
                }
                else
                {
                    ani.Duration = new System.Windows.Duration(duration);
                    ani.BeginTime = delay;
                }
                System.Windows.Media.Animation.Storyboard.SetTargetName(ani, TranslateTransformName);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(ani, new System.Windows.PropertyPath(System.Windows.Media.TranslateTransform.XProperty));
                storyboard.Children.Add(ani);
            }

            if (top != Top && SuccessValue(top))
            {
                if (storyboard == null) storyboard = new System.Windows.Media.Animation.Storyboard();
                var ani = new System.Windows.Media.Animation.DoubleAnimation
                {
                    From = Top,
                    To = top
                };
                if (StiOptions.Wpf.DisableAllAnimationsInViewer)
                {
                    ani.Duration = System.TimeSpan.Zero;
                    ani.BeginTime = System.TimeSpan.Zero;
                }
                else
                {
                    ani.Duration = new System.Windows.Duration(duration);
                    ani.BeginTime = delay;
                }
                System.Windows.Media.Animation.Storyboard.SetTargetName(ani, TranslateTransformName);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(ani, new System.Windows.PropertyPath(System.Windows.Media.TranslateTransform.YProperty));
                storyboard.Children.Add(ani);
            }

            storyboard?.Begin(this);
        }

        private void InvokeOpenImageDialog()
        {
            var ofd = new Microsoft.Win32.OpenFileDialog
            {
                Filter = StiFileDialogHelper.GetImageFilter(),
                RestoreDirectory = true
            };

            // ShowDialog returns a nullable bool, so this branch runs only on an explicit OK and
            // not on cancel or null.
            if (ofd.ShowDialog() == true)
            {
                try
                {
                    // The other image sources are cleared before the new bytes are loaded, so the
                    // chosen file becomes the component's only image source; if reading the file
                    // then throws, those sources stay cleared and the error is shown.
                    this.image.File = string.Empty;
                    this.image.DataColumn = string.Empty;
                    this.image.Icon = null;
                    this.image.ImageURL.Value = string.Empty;
                    this.image.ImageBytes = Helpers.StiImageHelper.BytesFromFile(ofd.FileName);

                    // Queues OnRender so the new picture is painted.
                    InvalidateVisual();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }

        /// <summary>
        /// Returns white unless the component has a brush whose color is neither Transparent nor
        /// zero-alpha; for example, a fully transparent brush still gives white.
        /// </summary>
        internal System.Windows.Media.Color GetComponentBackColor(Components.StiComponent comp)
        {
            var backColor = System.Windows.Media.Colors.White;

            if (comp is Components.IStiBrush)
            {
                var brushComp = comp as Components.IStiBrush;
                var color = StiBrush.ToColor(brushComp.Brush).ToWpfColor();

                if (color != System.Windows.Media.Colors.Transparent && color.A != 0)
                    backColor = color;
            }

            return backColor;
        }

        private System.Windows.Media.Color GetForegroundColor(bool isHovered)
        {
            // Not hovered gives the configured editable-image foreground unchanged; hovered passes
            // it through StiColorUtils.ChangeAlpha with 1f.
            if (!isHovered)
                return StiOptions.Viewer.EditableImageForeground.ToWpfColor();

            return StiColorUtils.ChangeAlpha(1f, StiOptions.Viewer.EditableImageForeground).ToWpfColor();
        }

        private System.Windows.Media.Color GetBackgroundColor(bool isPressed, bool isHovered)
        {
            // Pressed darkens the configured background by 0.25 and then applies alpha 0.6; the
            // paint methods in this class pass false here, so they use only the hovered or plain
            // branches.
            if (isPressed)
                return StiColorUtils.ChangeAlpha(0.6f, StiColorUtils.ChangeDarkness(StiOptions.Viewer.EditableImageBackground, 0.25f)).ToWpfColor();

            else if (isHovered)
                return StiColorUtils.ChangeAlpha(0.6f, StiOptions.Viewer.EditableImageBackground).ToWpfColor();

            return StiOptions.Viewer.EditableImageBackground.ToWpfColor();
        }

        private void PaintImage(System.Windows.Media.DrawingContext dc)
        {
            // The component's own position is saved so it can be put back in the finally block
            // below.
            var left = this.image.Left;
            var top = this.image.Top;

            try
            {
                // The rectangle covers the whole control at its local origin, sized from Width and
                // Height rather than the rendered size.
                var rect = new Base.Drawing.RectangleD(0, 0, Width, Height);
                // The position is zeroed while painting so the painter sees the component at the
                // origin of the local rectangle; finally restores it even if painting throws.
                this.image.Left = 0;
                this.image.Top = 0;

                // The background is filled first so a transparent picture shows the component's
                // color, or white, behind it.
                dc.DrawRectangle(this.GetComponentBackColor(this.image).ToWpfSolidColorBrush(), null, rect.ToRect());
                new Painters.StiImageWpfPainter().Paint(this.image, new Events.StiPaintEventArgs(dc, rect));
            }
            finally
            {
                this.image.Left = left;
                this.image.Top = top;
            }
        }

        private void PaintUpload(System.Windows.Media.DrawingContext dc)
        {
            // The upload strip is always painted, whether or not the component has an image.
            var rect = GetUploadRect();

            var backgroundColor = GetBackgroundColor(false, isUploadHovered);
            dc.DrawRectangle(backgroundColor.ToWpfSolidColorBrush(), null, rect);

            // The caption is localized; it is drawn in a fixed 14-point Arial with the invariant
            // culture.
            var text = Base.Localization.Loc.Get("Buttons", "Upload");
            var fontSize = 14d;
            var color = GetForegroundColor(isUploadHovered);

            // MaxTextWidth wraps the caption to the strip width; the last argument gives the
            // pixels-per-dip factor taken from StiScaleUI.
            var formatted = new System.Windows.Media.FormattedText(
                text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new System.Windows.Media.Typeface("Arial"),
                fontSize,
                color.ToWpfSolidColorBrush(),
                Base.StiScaleUI.Factor)
            {
                MaxTextWidth = rect.Width
            };

            // Centers the caption: with strip width 200 and text width 50, X is 0 + (200 - 50) / 2
            // = 75, and Y is found the same way from the heights.
            dc.DrawText(formatted, new System.Windows.Point(rect.Left + (rect.Width - formatted.Width) / 2,
                rect.Top + (rect.Height - formatted.Height) / 2));
        }

        private void PaintDelete(System.Windows.Media.DrawingContext dc)
        {
            // No cross is drawn without an image, matching the click handler, which also ignores
            // the cross in that case.
            if (!this.image.ExistImage())
                return;

            var rect = GetDeleteRect();

            var backgroundColor = GetBackgroundColor(false, isDeleteHovered);
            dc.DrawRoundedRectangle(backgroundColor.ToWpfSolidColorBrush(), null, rect, 2, 2);

            var color = GetForegroundColor(isDeleteHovered);
            // The cross is inset 6 units from each side; on a 24-unit button the two lines run
            // from 6 to 18 on each axis.
            var crossPadding = 6;
            var pen = new System.Windows.Media.Pen(color.ToWpfSolidColorBrush(), 2);

            dc.DrawLine(pen,
                new System.Windows.Point(rect.Left + crossPadding, rect.Top + crossPadding),
                new System.Windows.Point(rect.Right - crossPadding, rect.Bottom - crossPadding));

            dc.DrawLine(pen,
                new System.Windows.Point(rect.Right - crossPadding, rect.Top + crossPadding),
                new System.Windows.Point(rect.Left + crossPadding, rect.Bottom - crossPadding));
        }

        private System.Windows.Rect GetUploadRect()
        {
            // The strip is a full-width band 24 units tall along the bottom edge; at 200 by 200 it
            // is (0, 176, 200, 24).
            var buttonHeight = 24d;

            return new System.Windows.Rect(0, Height - buttonHeight, Width, buttonHeight);
        }

        private System.Windows.Rect GetDeleteRect()
        {
            // The square button is 24 at most and 12 at least, sized to fit inside a 4-unit
            // padding and placed at the top-right corner.
            var minButtonSize = 12d;
            var maxButtonSize = 24d;

            var padding = 4d;
            var availableWidth = Width - padding * 2;
            var availableHeight = Height - padding * 2;

            // Example at 200 by 200: the space left is 192, so the size is 24, X is 200 - 24 - 4 =
            // 172 and Y is 4.
            var buttonSize = Math.Max(minButtonSize, Math.Min(maxButtonSize, Math.Min(availableWidth, availableHeight)));

            var x = Width - buttonSize - padding;
            // On a narrow control the button is pushed back inside the left padding, so it keeps
            // its minimum size rather than getting smaller.
            if (x < padding)
                x = padding;

            var y = padding;
            // Example at 10 by 10: the size is held at 12 and Y would become -6, so the next check
            // sets it to 4 and the button runs past the bottom edge.
            if (y + buttonSize > Height - padding)
                y = Height - buttonSize - padding;

            if (y < padding)
                y = padding;

            return new System.Windows.Rect(x, y, buttonSize, buttonSize);
        }
        #endregion

        #region Methods.override
        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var point = e.GetPosition(this);

            // Each area is checked separately and the control is redrawn only when its flag
            // actually changes, so ordinary movement inside one area causes no redraw.
            var isUploadHovered = GetUploadRect().Contains(point);
            if (isUploadHovered != this.isUploadHovered)
            {
                this.isUploadHovered = isUploadHovered;
                InvalidateVisual();
            }

            var isDeleteHovered = GetDeleteRect().Contains(point);
            if (isDeleteHovered != this.isDeleteHovered)
            {
                this.isDeleteHovered = isDeleteHovered;
                InvalidateVisual();
            }

            Cursor = isUploadHovered || isDeleteHovered ? System.Windows.Input.Cursors.Arrow : System.Windows.Input.Cursors.Arrow;
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            // Both hover flags are cleared when the pointer leaves, so no area stays highlighted
            // after the mouse goes away.
            base.OnMouseLeave(e);

            if (this.isUploadHovered)
            {
                this.isUploadHovered = false;
                InvalidateVisual();
            }

            if (this.isDeleteHovered)
            {
                this.isDeleteHovered = false;
                InvalidateVisual();
            }

            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            var point = e.GetPosition(this);

            // The upload strip is checked first, so where it overlaps the delete button on a short
            // control, the click opens the file dialog.
            if (GetUploadRect().Contains(point))
            {
                InvokeOpenImageDialog();
                return;
            }

            // Delete only clears ImageBytes; other image sources on the component are not touched
            // here.
            if (GetDeleteRect().Contains(point) && this.image.ExistImage())
            {
                this.image.ImageBytes = null;
                InvalidateVisual();
            }
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Clears both hover flags after any button release; the next mouse move sets them
            // again from the pointer position.
            if (this.isUploadHovered)
            {
                this.isUploadHovered = false;
                InvalidateVisual();
            }

            if (this.isDeleteHovered)
            {
                this.isDeleteHovered = false;
                InvalidateVisual();
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            // Paints in layers: picture and background first, then the upload strip, then the
            // delete cross on top.
            base.OnRender(dc);

            PaintImage(dc);
            PaintUpload(dc);
            PaintDelete(dc);
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Enter opens the file dialog like a click on the strip, and Handled stops the key
            // from being routed further.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                InvokeOpenImageDialog();
            }
        }
        #endregion

        public StiEditorImage(Components.StiImage image)
        {
            // With no focus visual style, no focus rectangle is drawn over the custom painting
            // when the control has keyboard focus.
            this.FocusVisualStyle = null;
            this.image = image;

            // Scale comes before translate in the group, so scaling happens about the local origin
            // and Left and Top are not scaled.
            var transformGroup = new System.Windows.Media.TransformGroup();
            transformGroup.Children.Add(ScaleTransform);
            transformGroup.Children.Add(TranslateTransform);
            RenderTransform = transformGroup;

            // The default size is 200 by 200; the hit areas and the painting all follow Width and
            // Height, so they change when an editor host resizes the control.
            this.Width = 200;
            this.Height = 200;

            // The name is unique to each instance and starts with a letter, with the GUID hyphens
            // removed, so it is a valid WPF element name for the storyboard targets built from it.
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }

        #region IStiEditorControl
        /// <summary>
        /// Explicit interface members forward to the WPF Width and Height, so setting them through
        /// the interface changes layout, painting and hit areas alike.
        /// </summary>
        double IStiEditorControl.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        double IStiEditorControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }
        #endregion
    }
}
