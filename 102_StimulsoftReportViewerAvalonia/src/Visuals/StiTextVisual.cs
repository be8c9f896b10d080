/*
 * Builds the Avalonia visual for one report text component. The constructor sizes it, then adds
 * background, indicator, text, border and interaction marks as child controls in that order, so
 * each later child paints over the earlier ones. The rectangle rectComp, inherited from the base
 * visual, is shared state: the icon indicator narrows it, and the text drawn afterwards is laid
 * out inside whatever is left. Text is first placed at the top. A one-shot LayoutUpdated handler
 * then moves it to its vertical alignment, once Avalonia has measured its height.
 * UpdateAfterEditable removes the text controls held in the fields and draws the text again.
 */
using System;
using System.Drawing;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Layout;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Image = Avalonia.Controls.Image;
using Rectangle = Avalonia.Controls.Shapes.Rectangle;
using Color = Avalonia.Media.Color;
using FontFamily = Avalonia.Media.FontFamily;
using FontStyle = Avalonia.Media.FontStyle;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiTextVisual : StiComponentVisual
    {
        #region Fields
        /// <summary>
        /// The text component being drawn. It is kept so the drawing steps and the layout handlers
        /// that run after the constructor can read its font, alignment and indicator.
        /// </summary>
        private StiText comp;
        /// <summary>
        /// TextBlock added by the 0, 45 and 180 degree paths, and null otherwise. It is held so
        /// UpdateAfterEditable can remove it before redrawing.
        /// </summary>
        private TextBlock label;
        /// <summary>
        /// Rotated container added by the 90 degree path, which holds that path's TextBlock. It is
        /// held for the same removal as label.
        /// </summary>
        private Canvas canvas1;
        #endregion

        #region Methods
        /// <summary>
        /// Dispatches on the exact runtime type of the indicator, so a subclass of either indicator
        /// type draws nothing here. It must run before DrawText because the icon path narrows
        /// rectComp.
        /// </summary>
        private void DrawIndicator()
        {
            //condition
            if (comp.Indicator == null) return;

            if (comp.Indicator.GetType() == typeof(StiIconSetIndicator))
                this.DrawIconSetIndicator();

            if (comp.Indicator.GetType() == typeof(StiDataBarIndicator))
                this.DrawDataBarIndicator();
        }

        /// <summary>
        /// Places a 16 by 16 icon slot inside rectComp according to the indicator's alignment. Left
        /// and right alignments also take 17 pixels (icon plus a one-pixel gap) off the text area,
        /// while centered alignments leave the text area as it is.
        /// </summary>
        private void DrawIconSetIndicator()
        {
            var indicator = comp.Indicator as StiIconSetIndicator;
            if (indicator == null) return;

            // Nothing is drawn when neither a built-in icon nor a custom icon is set.
            if (indicator.Icon == StiIcon.None && indicator.CustomIcon == null) return;

            var img = StiAvaloniaIconSetHelper.GetIcon(indicator);
            if (img == null) return;

            var width = 16;
            var height = 16;

            // Starts from the whole component area. Example: rectComp X=10, Width=100 with TopLeft
            // puts the icon at X=10 and leaves a text area of X=27, Width=83. With TopRight the
            // icon sits at X=94 and the text area keeps X=10 with Width=83.
            var irect = new global::Avalonia.Rect(rectComp.X, rectComp.Y, rectComp.Width, rectComp.Height);
            switch (indicator.Alignment)
            {
                case ContentAlignment.TopLeft:
                    irect = new global::Avalonia.Rect(irect.X, irect.Y, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X + irect.Width + 1, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;

                case ContentAlignment.TopCenter:
                    irect = new global::Avalonia.Rect(irect.X + (irect.Width - width) / 2, irect.Y, width, height);
                    break;

                case ContentAlignment.TopRight:
                    irect = new global::Avalonia.Rect(irect.Right - width, irect.Y, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;

                case ContentAlignment.MiddleLeft:
                    irect = new global::Avalonia.Rect(irect.X, irect.Y + (irect.Height - height) / 2, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X + irect.Width + 1, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;

                case ContentAlignment.MiddleCenter:
                    irect = new global::Avalonia.Rect(irect.X + (irect.Width - width) / 2, irect.Y + (irect.Height - height) / 2, width, height);
                    break;

                case ContentAlignment.MiddleRight:
                    irect = new global::Avalonia.Rect(irect.Right - width, irect.Y + (irect.Height - height) / 2, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;

                case ContentAlignment.BottomLeft:
                    irect = new global::Avalonia.Rect(irect.X, irect.Bottom - height, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X + irect.Width + 1, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;

                case ContentAlignment.BottomCenter:
                    irect = new global::Avalonia.Rect(irect.X + (irect.Width - width) / 2, irect.Bottom - height, width, height);
                    break;

                case ContentAlignment.BottomRight:
                    irect = new global::Avalonia.Rect(irect.Right - width, irect.Bottom - height, width, height);
                    rectComp = new global::Avalonia.Rect(rectComp.X, rectComp.Y, rectComp.Width - (irect.Width + 1), rectComp.Height);
                    break;
            }

            // The image is drawn 18 by 18 with uniform stretch at the slot's top-left corner, so
            // it spans two pixels more than the 16-pixel slot used for placement.
            this.Children.Add(new Image
            {
                RenderTransform = new TranslateTransform(irect.X, irect.Y),
                Source = img,
                Width = 18,
                Height = 18,
                Stretch = Stretch.Uniform
            });
        }

        /// <summary>
        /// Draws a bar whose length is the value's share of the range from Minimum to Maximum. Zero
        /// sits at the boundary between a negative zone, proportional to |Minimum|, and a positive
        /// zone, proportional to Maximum. A zero value draws nothing.
        /// </summary>
        private void DrawDataBarIndicator()
        {
            var indicator = comp.Indicator as StiDataBarIndicator;
            if (indicator == null || indicator.Value == 0f) return;

            // Total span of the range, with Minimum counted by its absolute value; Minimum -50 and
            // Maximum 150 give 200.
            var diff = indicator.Maximum + Math.Abs(indicator.Minimum);

            // The bar area extends 2 pixels past every edge of the visual. The solid fill later
            // clips it back to a 1-pixel inset.
            var rectFull = new global::Avalonia.Rect(-2, -2, Width + 4, Height + 4);
            // Example: a visual width of 96 gives a 100-wide area. With the range above, the
            // negative zone is 25 wide, the positive zone 75, and Value 40 gives a 20-wide bar.
            var widthMinimum = rectFull.Width * Math.Abs(indicator.Minimum) / diff;
            var widthMaximum = rectFull.Width * indicator.Maximum / diff;
            var widthValue = rectFull.Width * Math.Abs(indicator.Value) / diff;


            var direction = indicator.Direction;
            // Default (auto) picks its direction from the text's right-to-left option. It falls back to
            // left-to-right when there is no component or text options.
            if (indicator.Direction == StiDataBarDirection.Default)
            {
                if (comp != null)
                {
                    if (comp.TextOptions != null && comp.TextOptions.RightToLeft) direction = StiDataBarDirection.RighToLeft;
                    else direction = StiDataBarDirection.LeftToRight;
                }
                else direction = StiDataBarDirection.LeftToRight;
            }

            // angle ends as 0 for a positive left-to-right bar, 180 for a positive right-to-left
            // or negative left-to-right bar, and 360 for a negative right-to-left bar. Only
            // exactly 180 swaps the gradient colors below.
            var angle = 0d;
            if (direction == StiDataBarDirection.LeftToRight)
            {
                // Left to right, zero sits at X + widthMinimum: a positive bar grows right from it
                // and a negative bar ends at it. With the example, Value 40 covers X 23 to 43 and
                // Value -40 covers X 3 to 23.
                if (indicator.Value < 0) rectFull = StiAvaloniaRectHelper.SetX(rectFull, rectFull.X + widthMinimum - widthValue);
                else rectFull = StiAvaloniaRectHelper.SetX(rectFull, rectFull.X + widthMinimum);
                rectFull = StiAvaloniaRectHelper.SetWidth(rectFull, widthValue);
            }
            else
            {
                // Right to left mirrors this, with zero at Right - widthMinimum. With Right 98, a
                // positive bar of 20 starts at 53 and a negative one starts at 73.
                angle = 180;
                if (indicator.Value < 0) rectFull = StiAvaloniaRectHelper.SetX(rectFull, rectFull.Right - widthMinimum);
                else rectFull = StiAvaloniaRectHelper.SetX(rectFull, rectFull.Right - widthMinimum - widthValue);
                rectFull = StiAvaloniaRectHelper.SetWidth(rectFull, widthValue);
            }

            if (indicator.Value < 0) angle += 180;

            // Nothing is drawn, border included, when the bar ends up with no width or height.
            if (rectFull.Width > 0 && rectFull.Height > 0)
            {
                // The gradient case fills the whole zone the value falls in and shows only the
                // bar's part of it through a clip. The color ramp therefore follows the zone, not
                // the value.
                if (indicator.BrushType == global::Stimulsoft.Report.Components.StiBrushType.Gradient)
                {
                    global::Avalonia.Rect rect;

                    // rect is the value's zone in rectComp coordinates. Left to right, the
                    // positive zone follows the negative one; right to left, the positive zone
                    // comes first.
                    if (direction == StiDataBarDirection.LeftToRight)
                    {
                        if (indicator.Value > 0)
                        {
                            rect = new global::Avalonia.Rect(rectComp.Left + widthMinimum, rectComp.Top, widthMaximum, rectComp.Height);
                        }
                        else
                        {
                            rect = new global::Avalonia.Rect(rectComp.Left, rectComp.Top, widthMinimum, rectComp.Height);
                        }
                    }
                    else
                    {
                        if (indicator.Value < 0)
                        {
                            rect = new global::Avalonia.Rect(rectComp.Left + widthMaximum, rectComp.Top, widthMinimum, rectComp.Height);
                        }
                        else
                        {
                            rect = new global::Avalonia.Rect(rectComp.Left, rectComp.Top, widthMaximum, rectComp.Height);
                        }
                    }

                    // Widths between 0 and 1 are raised to 1 pixel so a tiny but nonzero bar or
                    // zone still shows.
                    if (rectFull.Width > 0 && rectFull.Width < 1)
                        rectFull = StiAvaloniaRectHelper.SetWidth(rectFull, 1);

                    if (rect.Width > 0 && rect.Width < 1)
                        rect = StiAvaloniaRectHelper.SetWidth(rect, 1);

                    if (rect.Width > 0 && rectFull.Width > 0)
                    {
                        // The second color is derived from the sign's color by
                        // StiColorHelper.Light with amount 200.
                        var color = indicator.Value < 0 ? StiColorHelper.ToColor(indicator.NegativeColor) : StiColorHelper.ToColor(indicator.PositiveColor);
                        var color2 = StiColorHelper.Light(color, 200);


                        Color color3;
                        Color color4;

                        // At angle 180 the stops swap so the base color sits at the end stop; at 0
                        // and 360 it sits at the start stop.
                        if (angle == 180)
                        {
                            color3 = color2;
                            color4 = color;
                        }
                        else
                        {
                            color3 = color;
                            color4 = color2;
                        }
                        var br = new LinearGradientBrush();
                        br.GradientStops.Add(new GradientStop(color3, 0));
                        br.GradientStops.Add(new GradientStop(color4, 1));

                        // The gradient shape is widened by 10 percent of its width on each side.
                        // Example: a 75-wide zone at X 25 becomes 90 wide at X 17.5.
                        rect = StiAvaloniaRectHelper.SetX(rect, rect.X - rect.Width * 0.1);
                        rect = StiAvaloniaRectHelper.SetWidth(rect, rect.Width + rect.Width * 0.2);

                        // The clip is the bar rectangle with any part left of or above 0 cut off.
                        // For example, X -2 with width 20 becomes X 0 with width 18.
                        var rect2 = new global::Avalonia.Rect(rectFull.X, rectFull.Y, rectFull.Width, rectFull.Height);
                        if (rect2.X < 0) rect2 = new global::Avalonia.Rect(0, rect2.Y, rect2.Width + rect2.X, rect2.Height);
                        if (rect2.Y < 0) rect2 = new global::Avalonia.Rect(rect2.X, 0, rect2.Width, rect2.Height + rect2.Y);

                        // Positioned and sized horizontally by the widened zone but given the
                        // bar's height. The container's clip shows only the bar's portion.
                        var dataBar = new Rectangle
                        {
                            RenderTransform = new TranslateTransform(rect.X, rect.Y),
                            Width = rect.Width,
                            Height = rectFull.Height,
                            Fill = br
                        };

                        var canvas = new Canvas
                        {
                            Clip = new RectangleGeometry(rect2),
                            Width = Width,
                            Height = Height
                        };
                        canvas.Children.Add(dataBar);
                        this.Children.Add(canvas);
                    }
                }
                else
                {
                    // Solid case: one rectangle in the sign's color placed exactly over the bar.
                    var color = indicator.Value < 0f ? indicator.NegativeColor : indicator.PositiveColor;

                    var rect1 = new Rectangle
                    {
                        RenderTransform = new TranslateTransform(rectFull.X, rectFull.Y),
                        Width = rectFull.Width,
                        Height = rectFull.Height,
                        Fill = StiColorHelper.ToBrush(color)
                    };

                    // The clip is inset 1 pixel from each edge and clamped at 0 for visuals under
                    // 2 pixels. This trims the 2-pixel overshoot of the bar area.
                    var w1 = Width - 2;
                    var h1 = Height - 2;
                    if (w1 < 0) w1 = 0;
                    if (h1 < 0) h1 = 0;

                    var canvas = new Canvas
                    {
                        Clip = new RectangleGeometry(new global::Avalonia.Rect(1, 1, w1, h1)),
                        Width = Width,
                        Height = Height
                    };
                    canvas.Children.Add(rect1);
                    Children.Add(canvas);

                }

                // The border outlines the unclipped bar rectangle, including its overshoot past
                // the visual's edges, in the border color for the value's sign.
                if (indicator.ShowBorder)
                {
                    var colorBorder = indicator.Value < 0f ? indicator.NegativeBorderColor : indicator.PositiveBorderColor;

                    var border = new Rectangle
                    {
                        RenderTransform = new TranslateTransform(rectFull.X, rectFull.Y),
                        Width = rectFull.Width,
                        Height = rectFull.Height,
                        Stroke = StiColorHelper.ToBrush(colorBorder),
                        StrokeThickness = 1
                    };

                    this.Children.Add(border);
                }
            }
        }

        /// <summary>
        /// Skips text when the area left for it is under 1 pixel wide, which can follow from the
        /// icon indicator narrowing it. Supported angles are passed rotated the opposite way: 45
        /// becomes -45, -45 becomes 45, 90 and -270 become -90, -90 and 270 become 90, and 180 or
        /// -180 become -180. Any other angle draws no text.
        /// </summary>
        private void DrawText()
        {
            if (rectComp.Width < 1) return;

            var angle = comp.Angle;

            if (angle == 0) this.DrawText0();
            else if ((angle == 45) || (angle == -45))
                this.DrawText45(angle == 45 ? -45 : 45);
            else if ((angle == 90) || (angle == -270))
                this.DrawText90(-90);
            else if ((angle == -90) || (angle == 270))
                this.DrawText90(90);
            else if ((angle == 180) || (angle == -180))
                this.DrawText45(-180);
        }

        /// <summary>
        /// Creates the unrotated text at the top of rectComp. LabelRotate0_LayoutUpdated moves it
        /// to the vertical alignment after the first layout pass, because the label's height is not
        /// known before then.
        /// </summary>
        private void DrawText0()
        {
            // Font sizes in points are converted to pixels by 4/3 (96 per inch over 72), so 12 pt
            // becomes 16 px. The 2-pixel side margins apply only on this path.
            label = new TextBlock
            {
                RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y),
                Width = rectComp.Width,
                Margin = new Thickness(2,0,2,0),
                Foreground = StiBrushHelper.ToBrush(comp.TextBrush, false),
                Text = comp.GetTextForPaint(),
                FontSize = comp.Font.Size * 4d / 3d,
                FontFamily = new FontFamily(comp.Font.Name)
            };
            // Wired before the label joins the tree, so it is in place for the first layout pass
            // that gives the label its measured height.
            label.LayoutUpdated += LabelRotate0_LayoutUpdated;

            // With WrapWithOverflow, a word too long for the width runs past it instead of being
            // broken.
            if (comp.WordWrap) label.TextWrapping = TextWrapping.WrapWithOverflow;
            if (comp.Font.Bold) label.FontWeight = FontWeight.Bold;
            if (comp.Font.Italic) label.FontStyle = FontStyle.Italic;
            if (comp.Font.Underline) label.AddTextDecorations(TextDecorations.Underline);

            switch (comp.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Left;
                    break;

                case StiTextHorAlignment.Center:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Right;
                    break;

                // Justified alignment turns wrapping on even when the component's WordWrap is off.
                case StiTextHorAlignment.Width:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Justify;
                    label.TextWrapping = TextWrapping.WrapWithOverflow;
                    break;
            }

            this.Children.Add(label);
        }

        /// <summary>
        /// Used for ±45 and 180 degrees. The rotation is first and the translation second in the
        /// group, and LabelRotate45_LayoutUpdated relies on that order when it replaces
        /// Children[1]. Unlike DrawText0, there is no side margin.
        /// </summary>
        private void DrawText45(double rotate)
        {
            label = new TextBlock();
            
            var group = new TransformGroup();
            group.Children.Add(new RotateTransform(rotate));
            group.Children.Add(new TranslateTransform(rectComp.X, rectComp.Y));
            label.RenderTransform = group;
            label.Width = rectComp.Width;
            label.Foreground = StiBrushHelper.ToBrush(comp.TextBrush, false);
            label.Text = comp.GetTextForPaint();
            label.FontSize = comp.Font.Size * 4d / 3d;
            label.FontFamily = new FontFamily(comp.Font.Name);

            label.LayoutUpdated += LabelRotate45_LayoutUpdated;

            if (comp.WordWrap) label.TextWrapping = TextWrapping.WrapWithOverflow;
            if (comp.Font.Bold) label.FontWeight = FontWeight.Bold;
            if (comp.Font.Italic) label.FontStyle = FontStyle.Italic;
            if (comp.Font.Underline) label.AddTextDecorations(TextDecorations.Underline);

            switch (comp.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Left;
                    break;

                case StiTextHorAlignment.Center:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Right;
                    break;

                case StiTextHorAlignment.Width:
                    label.TextAlignment = global::Avalonia.Media.TextAlignment.Justify;
                    label.TextWrapping = TextWrapping.WrapWithOverflow;
                    break;
            }

            this.Children.Add(label);
        }

        /// <summary>
        /// Draws ±90 degree text on a canvas whose width and height are the client rectangle's
        /// height and width, then rotated into place. The visual clips to its bounds, so
        /// overflowing text is cut off.
        /// </summary>
        private void DrawText90(double rotate)
        {
            this.ClipToBounds = true;

            canvas1 = new Canvas
            {
                RenderTransform = new RotateTransform(rotate),
                Width = clientRect.Height,
                Height = clientRect.Width
            };
            // Rotation is about the canvas center (Avalonia's default render origin), so these
            // offsets put that center on the client center. Example: a 100 by 40 client gives a 40
            // by 100 canvas at Left 30, Top -30, centered at (50, 20), which fills 100 by 40 after
            // turning.
            canvas1.SetValue(Canvas.LeftProperty, (clientRect.Width - clientRect.Height) / 2);
            canvas1.SetValue(Canvas.TopProperty, (clientRect.Height - clientRect.Width) / 2);

            // The label spans the canvas width, which equals the client height, so wrapping
            // follows the rotated line length.
            var label1 = new TextBlock
            {
                Width = canvas1.Width,
                Foreground = StiBrushHelper.ToBrush(comp.TextBrush, false),
                Text = comp.GetTextForPaint(),
                FontSize = comp.Font.Size * 4d / 3d,
                FontFamily = new FontFamily(comp.Font.Name)
            };
            canvas1.Children.Add(label1);
            // Subscribed after the label joins the canvas, so the handler sees the label inside
            // its rotated parent with its measured height.
            label1.LayoutUpdated += LabelRotate90_LayoutUpdated;

            if (comp.WordWrap) label1.TextWrapping = TextWrapping.WrapWithOverflow;
            if (comp.Font.Bold) label1.FontWeight = FontWeight.Bold;
            if (comp.Font.Italic) label1.FontStyle = FontStyle.Italic;
            if (comp.Font.Underline) label1.AddTextDecorations(TextDecorations.Underline);

            switch (comp.HorAlignment)
            {
                case StiTextHorAlignment.Left:
                    label1.TextAlignment = global::Avalonia.Media.TextAlignment.Left;
                    break;

                case StiTextHorAlignment.Center:
                    label1.TextAlignment = global::Avalonia.Media.TextAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    label1.TextAlignment = global::Avalonia.Media.TextAlignment.Right;
                    break;

                case StiTextHorAlignment.Width:
                    label1.TextAlignment = global::Avalonia.Media.TextAlignment.Justify;
                    label1.TextWrapping = TextWrapping.WrapWithOverflow;
                    break;
            }
            Children.Add(canvas1);
        }
        #endregion

        #region Methods.Internal
        /// <summary>
        /// Removes whichever text control the last DrawText added, then draws the text again from
        /// the component's current text and the current rectComp. The background, indicator and
        /// border stay as they are.
        /// </summary>
        internal void UpdateAfterEditable()
        {
            if (label != null)
            {
                this.Children.Remove(label);
                this.label = null;
            }

            if (this.canvas1 != null)
            {
                this.Children.Remove(this.canvas1);
                this.canvas1 = null;
            }

            this.DrawText();
        }

        /// <summary>
        /// Adds a small collapsed or expanded marker at (3, 3) to a cross-tab header. This happens
        /// only when the report is interactive, the engine is not EngineV1 and the header's
        /// interaction allows collapsing. The marker reflects the header's current collapsed state.
        /// </summary>
        private void PaintCrossHeaderInteraction()
        {
            // Condition
            if (!(comp is StiCrossHeader)) return;
            if (comp.Report.Info.ShowInteractive == false) return;
            if (comp.Report.EngineVersion == StiEngineVersion.EngineV1) return;
            StiCrossHeader header = comp as StiCrossHeader;

            var crossInteraction = comp.Interaction as StiCrossHeaderInteraction;

            if (crossInteraction != null && crossInteraction.CollapsingEnabled)
            {
                var img = StiScaleImagesHelper.ToImage(StiCrossTabV2Builder.IsCollapsed(header)
                    ? StiReportViewerImages.ComponentsPainters.Collapsed(StiImageSize.Small)
                    : StiReportViewerImages.ComponentsPainters.Expanded(StiImageSize.Small));

                img.RenderTransform = new TranslateTransform(3, 3);
                this.Children.Add(img);
            }
        }
        #endregion

        /// <summary>
        /// Handles the first layout pass of an unrotated label and then unsubscribes, so the offset
        /// is set once from that pass's height. Example: rectComp Y 0, Height 50 and a 20-high
        /// centered label give Y 15.
        /// </summary>
        private void LabelRotate0_LayoutUpdated(object sender, EventArgs e)
        {
            var label = sender as TextBlock;
            if (label == null) return;

            label.LayoutUpdated -= LabelRotate0_LayoutUpdated;

            switch (comp.VertAlignment)
            {
                case StiVertAlignment.Top:
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y);
                    break;

                case StiVertAlignment.Center:
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y + (rectComp.Height - label.Bounds.Height) / 2);
                    break;

                case StiVertAlignment.Bottom:
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y + rectComp.Height - label.Bounds.Height);
                    break;
            }
        }

        /// <summary>
        /// The same one-shot vertical placement for ±45 and 180 degree text. Only the translation
        /// in the group is replaced, so the rotation stays, and the offset uses the label's
        /// unrotated height.
        /// </summary>
        private void LabelRotate45_LayoutUpdated(object sender, EventArgs e)
        {
            var label = sender as TextBlock;
            if (label == null) return;

            label.LayoutUpdated -= LabelRotate45_LayoutUpdated;

            var transform = (TransformGroup)label.RenderTransform;
            switch (comp.VertAlignment)
            {

                case StiVertAlignment.Top:
                    transform.Children[1] = new TranslateTransform(rectComp.X, rectComp.Y);
                    break;

                case StiVertAlignment.Center:
                    transform.Children[1] = new TranslateTransform(rectComp.X, rectComp.Y + (rectComp.Height - label.Bounds.Height) / 2);
                    break;

                case StiVertAlignment.Bottom:
                    transform.Children[1] = new TranslateTransform(rectComp.X, rectComp.Y + rectComp.Height - label.Bounds.Height);
                    break;
            }
        }

        /// <summary>
        /// One-shot placement inside the rotated canvas, where lines run along the canvas height.
        /// The available vertical space is therefore rectComp's width, not its height.
        /// </summary>
        private void LabelRotate90_LayoutUpdated(object sender, EventArgs e)
        {
            var label = sender as TextBlock;
            if (label == null) return;

            label.LayoutUpdated -= LabelRotate90_LayoutUpdated;

            var panel1 = (Canvas)label.Parent;
            switch (comp.VertAlignment)
            {
                case StiVertAlignment.Top:
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y);
                    break;

                case StiVertAlignment.Center:
                    // Example: rectComp Width 100 and a 20-high centered label put the label 40
                    // below rectComp.Y.
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y + (rectComp.Width - label.Bounds.Height) / 2);
                    break;

                case StiVertAlignment.Bottom:
                    label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Width - label.Bounds.Height);
                    break;
            }
        }

        #region Constructor
        /// <summary>
        /// The indicator must be drawn before the text because an icon narrows rectComp, and
        /// children added later draw above earlier ones.
        /// </summary>
        public StiTextVisual(StiPageVisual pageVisual, StiText comp) : base(pageVisual, comp)
        {
            this.comp = comp;
            this.InitSize(comp, comp.Margins);

            // The visual ignores pointer input, so hits pass through to whatever lies beneath it.
            this.IsHitTestVisible = false;

            // A component under 1 pixel in either dimension gets only the sizing above; nothing is
            // drawn.
            if (rectComp.Width < 1 || rectComp.Height < 1) return;

            var hyperlink = comp.HyperlinkValue;

            this.DrawBrush(comp);
            this.DrawIndicator();
            this.DrawText();
            this.DrawBorder(comp);
            this.PaintInteraction(comp);
            this.PaintCrossHeaderInteraction();
        }
        #endregion
    }
}
