/*
 * Draws and drives a horizontal number slider for a dashboard number box, with one handle in value
 * mode and two in range mode. OnRender reserves a text band at the top, then paints the track,
 * tick marks, handles and value labels. It places all of them through GetTrackBarRect and
 * GetHandleX, which map a decimal between Minimum and Maximum to a pixel column. The mouse
 * handlers hit-test the same handle rectangles and capture the mouse while a handle is dragged.
 * They map the pointer back to a value snapped to the effective step and write it through the
 * SelectionFrom and SelectionTo setters, which clamp to the bounds, keep the pair ordered, repaint
 * and raise the change events.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Viewer;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.NumberBox
{
    [ToolboxItem(false)]
    public class StiSliderNumberBoxControl : ContentControl
    {
        #region Properties
        /// <summary>
        /// Shared by every slider instance; it widens the handle size used for the track indent and
        /// sets the border pen width in PaintHandle, where it is scaled by the element and screen
        /// factors.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        /// <summary>
        /// Extra space, before scaling, between a handle's edge and the point where PaintTrack
        /// stops the track line.
        /// </summary>
        public static int HandleGap { get; set; } = 2;

        /// <summary>
        /// Handle diameter before scaling; it also feeds the track indent and the gap left around
        /// each handle in the track line.
        /// </summary>
        public static int TrackSize { get; set; } = 12;

        /// <summary>
        /// Null means GetEffectiveStep derives the step from the element's DecimalDigits; a step of
        /// zero or less turns off both ticks and drag snapping.
        /// </summary>
        private decimal? step = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal? Step
        {
            get
            {
                return step;
            }
            set
            {
                if (step != value)
                {
                    step = value;
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Must be set before the first render, because OnRender and the color helpers read its
        /// members directly.
        /// </summary>
        private StiControlColorCollection colors;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return colors;
            }
            set
            {
                if (value != colors)
                {
                    colors = value;
                    this.InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// Minimum and Maximum are plain properties, so changing them neither re-clamps the current
        /// selection nor repaints; only later assignments to SelectionFrom and SelectionTo are
        /// clamped against them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Minimum { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal Maximum { get; set; } = 100;

        private decimal fromValue = 0;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal SelectionFrom
        {
            get
            {
                return fromValue;
            }
            set
            {
                // The value is clamped first, so a value below Minimum stores Minimum; the change
                // test then runs on the clamped value, so a value that clamps to the current one
                // raises no event.
                var newValue = Clamp(value, Minimum, Maximum);

                if (fromValue != newValue)
                {
                    fromValue = newValue;
                    // In range mode the to value is pushed up to match by writing the field
                    // directly, so only FromValueChanged fires; in value mode from may exceed to.
                    if (IsRangeSelection && fromValue > toValue)
                        toValue = fromValue;

                    this.InvalidateVisual();
                    FromValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private decimal toValue = 100;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal? SelectionTo
        {
            // Never returns null, because the getter hands back the non-nullable field.
            get
            {
                return toValue;
            }
            set
            {
                // A null assignment is treated as 0 before clamping.
                var newValue = Clamp(value ?? default, Minimum, Maximum);

                if (toValue != newValue)
                {
                    toValue = newValue;
                    // Unlike the from setter, this pull-down applies in both modes, and again only
                    // ToValueChanged is raised.
                    if (toValue < fromValue)
                        fromValue = toValue;

                    this.InvalidateVisual();
                    ToValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRangeSelection { get; set; } = false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DecimalRange SelectionRange
        {
            get
            {
                return new DecimalRange(SelectionFrom, SelectionTo ?? default);
            }
            set
            {
                // From is set before To. In range mode, assigning 30..25 sets from to 30, which
                // pushes to up to 30; setting to 25 then pulls from down, leaving 25..25.
                SelectionFrom = value.From;
                SelectionTo = value.To;
            }
        }

        private StiNumberBoxElement Element { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiNumberSelectionMode SelectionMode
        {
            get
            {
                return IsRangeSelection ? StiNumberSelectionMode.Range : StiNumberSelectionMode.Value;
            }
            set
            {
                this.IsRangeSelection = value == StiNumberSelectionMode.Range;
            }
        }

        /// <summary>
        /// Range selection yields Range, so PaintTrack draws the segment between the two handles
        /// with the fill pen; value mode yields None, and the whole track uses the track pen.
        /// </summary>
        private StiSliderFillPathMode FillPathMode => this.SelectionMode == StiNumberSelectionMode.Range ? StiSliderFillPathMode.Range : StiSliderFillPathMode.None;
        #endregion

        public event EventHandler FromValueChanged;

        public event EventHandler ToValueChanged;

        #region Methods
        public StiSliderNumberBoxControl(StiControlColorCollection colors, StiNumberBoxElement element)
        {
            this.Colors = colors;
            this.Element = element;

            Margin = new Thickness(0);
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
        }

        /// <summary>
        /// Only stores the bounds; it requests no repaint and does not re-clamp the selection.
        /// </summary>
        public void SetMinMaxRange(DecimalRange range)
        {
            Minimum = range.From;
            Maximum = range.To;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Clamped to at least 1 so the background rectangle has area; the layout below uses
            // the raw ActualWidth and ActualHeight.
            var width = Math.Max(1, ActualWidth);
            var height = Math.Max(1, ActualHeight);

            var bgBrush = new StiSolidBrush(Colors.BackColor).ToWpfBrush(false);
            if (bgBrush.CanFreeze)
                bgBrush.Freeze();

            drawingContext.DrawRectangle(
                bgBrush,
                null,
                new Rect(0, 0, width, height));

            // The track sits below the value text band and is inset horizontally by half a handle.
            // It is then converted to an integer rectangle that every position calculation in this
            // pass shares.
            var rect = new RectangleD(0, 0, base.ActualWidth, base.ActualHeight);
            var trackRect = GetTrackBarRect(rect).ToRectangle();

            // Paint order matters: track and ticks go first, handles are drawn over them, and the
            // value labels come last.
            PaintTrack(drawingContext, trackRect);
            PaintTicks(drawingContext, trackRect);

            int fromHandlePosition = GetHandleX(SelectionFrom, trackRect);
            var fromHandleRect = GetHandleRect(trackRect, fromHandlePosition);
            PaintHandle(drawingContext, fromHandleRect, true);

            if (IsRangeSelection)
            {
                // SelectionTo is never null here because its getter returns the field, so neither
                // the fallback nor the cast below changes the value.
                int toHandlePosition = GetHandleX(SelectionTo ?? 0, trackRect);
                var toHandleRect = GetHandleRect(trackRect, toHandlePosition);
                PaintHandle(drawingContext, toHandleRect, false);

                PaintValueTextLeft(drawingContext, SelectionFrom);
                PaintValueTextRight(drawingContext, (decimal)SelectionTo);
            }
            else
            {
                PaintValueTextCenter(drawingContext, SelectionFrom);
            }
        }

        private void PaintTicks(DrawingContext dc, System.Drawing.Rectangle trackRect)
        {
            decimal currentStep = GetEffectiveStep();
            // No ticks are drawn when the step is zero or negative.
            if (currentStep <= 0)
                return;

            var size = StiScale.I2;
            var minDistance = size * 3;

            int minPos = GetHandleX(this.Minimum, trackRect);
            int nextPos = GetHandleX(this.Minimum + currentStep, trackRect);

            // Skips all ticks when one step spans fewer than three times StiScale.I2 pixels. For
            // example, a 0..1000 range with step 1 on a 200-pixel track puts neighbouring steps 0
            // pixels apart after truncation.
            if (Math.Abs(nextPos - minPos) < minDistance)
                return;

            var color = GetHandleBorderColor();
            var brush = new SolidColorBrush(color);
            if (brush.CanFreeze) brush.Freeze();

            var pen = new System.Windows.Media.Pen(brush, StiScale.I1);
            if (pen.CanFreeze) pen.Freeze();

            // Ticks start at Minimum and advance by the step. For example, Minimum 0, Maximum 10
            // and step 3 draw ticks at 0, 3, 6 and 9; the loop ends when the next tick, 12, passes
            // Maximum.
            decimal tick = this.Minimum;

            while (tick <= this.Maximum)
            {
                if (tick > this.Maximum)
                    tick = this.Maximum;

                int x = GetHandleX(tick, trackRect);

                // Each tick hangs from the top edge of the track rectangle, StiScale.I2 pixels
                // long.
                int yTop = trackRect.Y;
                int yBottom = trackRect.Y + size;

                dc.DrawLine(
                    pen,
                    new System.Windows.Point(x, yTop),
                    new System.Windows.Point(x, yBottom));

                // Stops once a tick lands exactly on Maximum, so the loop does not step past it.
                if (tick == this.Maximum)
                    break;

                tick += currentStep;
            }
        }

        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            // Combines the element's own scale with the screen scale; both the handle size and the
            // indent below follow it.
            double scale = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;

            double handleSize = (TrackSize + HandleBorderSize) * scale;

            // Insets both ends by half a handle plus StiScale.I2, so a handle centred on Minimum
            // or Maximum stays inside the control. At a scale of 1 the handle is 14 wide and each
            // side loses 7 plus StiScale.I2.
            double availableIndent = Math.Max(handleSize / 2 + StiScale.I2, 0);

            rect = GetFullRect(rect);

            return new RectangleD(
                rect.X + availableIndent,
                rect.Y,
                rect.Width - availableIndent * 2,
                rect.Height);
        }

        private RectangleD GetFullRect(RectangleD rect)
        {
            // Only the height of the measured text is used here; it reserves a band at the top for
            // the value labels, which are drawn at y = 4.
            var textSize = CalculateValueTextSize();
            rect.Y += textSize.Height;
            rect.Height -= textSize.Height;

            return rect;
        }

        private SizeD CalculateValueTextSize()
        {
            var zoom = (float)StiElementScale.Factor(this.Element);
            var pointSize = base.FontSize * zoom;
            var wpfFont = new Typeface(new System.Windows.Media.FontFamily(this.FontFamily.ToString()), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            // In range mode a single letter is measured, and it serves only to give one line's
            // height for the band.
            if (IsRangeSelection)
            {
                var sizeDpi = VisualTreeHelper.GetDpi(this);
                var sizePixels = sizeDpi.PixelsPerDip;
                var sizeText = new FormattedText("A",
                    System.Globalization.CultureInfo.CurrentUICulture,
                    System.Windows.FlowDirection.LeftToRight,
                    wpfFont,
                    pointSize,
                    System.Windows.Media.Brushes.Black,
                    sizePixels);
                return new SizeD(sizeText.Width, sizeText.Height);
            }
            // In value mode both current values are formatted with up to two decimals, and the
            // size of the wider one is returned.
            var toText = this.toValue.ToString("0.##");
            var fromText = this.fromValue.ToString("0.##");

            var dpi = VisualTreeHelper.GetDpi(this);
            var pixelsPerDip = dpi.PixelsPerDip;
            var toFormattedText = new FormattedText(
                                        toText,
                                        System.Globalization.CultureInfo.CurrentUICulture,
                                        System.Windows.FlowDirection.LeftToRight,
                                        wpfFont,
                                        pointSize,
                                        System.Windows.Media.Brushes.Black,
                                        pixelsPerDip);

            var fromFormattedText = new FormattedText(
                                        fromText,
                                        System.Globalization.CultureInfo.CurrentUICulture,
                                        System.Windows.FlowDirection.LeftToRight,
                                        wpfFont,
                                        pointSize,
                                        System.Windows.Media.Brushes.Black,
                                        pixelsPerDip);

            var sizeBlock = toFormattedText.Width > fromFormattedText.Width ? toFormattedText : fromFormattedText;

            return new SizeD(sizeBlock.Width, sizeBlock.Height);
        }

        /// <summary>
        /// Builds text at the control's FontSize and current DPI; the caller picks the color and
        /// the position.
        /// </summary>
        private System.Windows.Media.FormattedText CreateFormattedText(string text, System.Windows.Media.Color foreColor)
        {
            var wpfFont = new Typeface(new System.Windows.Media.FontFamily(this.FontFamily.ToString()), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            var wpfBrush = new SolidColorBrush(foreColor);
            if (wpfBrush.CanFreeze)
                wpfBrush.Freeze();

            var pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            return new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentUICulture,
                System.Windows.FlowDirection.LeftToRight,
                wpfFont,
                this.FontSize,
                wpfBrush,
                pixelsPerDip);
        }

        private void PaintValueTextCenter(DrawingContext dc, decimal value)
        {
            var text = GetValueText(value);

            var formatted = CreateFormattedText(text, this.Colors.ForeColor.ToWpfColor());

            // Centres the single value horizontally, 4 units from the top, inside the band
            // reserved by GetFullRect.
            double x = this.ActualWidth / 2 - formatted.Width / 2;
            int y = 4;

            dc.DrawText(formatted, new System.Windows.Point(x, y));
        }

        private void PaintValueTextLeft(DrawingContext dc, decimal value)
        {
            var text = GetValueText(value);

            var formatted = CreateFormattedText(text, this.Colors.ForeColor.ToWpfColor());

            var x = 4;
            int y = 4;

            dc.DrawText(formatted, new System.Windows.Point(x, y));
        }

        private void PaintValueTextRight(DrawingContext dc, decimal value)
        {
            var text = GetValueText(value);

            var formatted = CreateFormattedText(text, this.Colors.ForeColor.ToWpfColor());

            // Right-aligns the to value so its end sits 4 units from the control's right edge,
            // mirroring the from value's 4-unit left margin.
            var x = this.ActualWidth - formatted.Width - 4;
            int y = 4;

            dc.DrawText(formatted, new System.Windows.Point(x, y));
        }

        private string GetValueText(decimal value)
        {
            // Formats with the element's DecimalDigits, or with no decimals when there is no
            // element, using the current culture's grouping. For example, 1234.5 with 2 digits
            // gives 1,234.50 under en-US.
            var decimalDigits = this.Element?.DecimalDigits ?? 0;
            return value.ToString("N" + decimalDigits.ToString());
        }

        private void PaintTrack(DrawingContext dc, System.Drawing.Rectangle trackRect)
        {
            double scale = StiScale.Factor;
            double centerY = trackRect.Y + trackRect.Height / 2d;

            // Takes half the unscaled handle-plus-border size with integer division, then adds
            // HandleGap: (12 + 2) / 2 + 2 = 9 at scale 1. The line therefore stops 9 pixels short
            // of each handle centre.
            var offsetX = (float)(((TrackSize + HandleBorderSize) / 2 + HandleGap) * scale);
            int fromPos = GetHandleX(SelectionFrom, trackRect);
            int toPos = GetHandleX(SelectionTo ?? 0, trackRect);

            var trackColor = new SolidColorBrush(this.GetTrackColor());
            var fillPathColor = new SolidColorBrush(this.GetPathColor());

            if (trackColor.CanFreeze)
                trackColor.Freeze();
            if (fillPathColor.CanFreeze)
                fillPathColor.Freeze();

            var trackPen = new System.Windows.Media.Pen(trackColor, StiScale.I2);
            var fillPathPen = new System.Windows.Media.Pen(fillPathColor, StiScale.Factor * 2.5d);

            if (trackPen.CanFreeze)
                trackPen.Freeze();
            if (fillPathPen.CanFreeze)
                fillPathPen.Freeze();

            var mode = FillPathMode;
            // Range mode splits the track into three segments around the two handles. Each segment
            // is drawn only when its end lies past its start, so handles that touch leave no
            // middle segment.
            if (IsRangeSelection)
            {
                var penLeft = trackPen;
                var penMid = trackPen;
                var penRight = trackPen;

                if (mode == StiSliderFillPathMode.Left) penLeft = fillPathPen;
                else if (mode == StiSliderFillPathMode.Range) penMid = fillPathPen;
                else if (mode == StiSliderFillPathMode.Right) penRight = fillPathPen;
                else if (mode == StiSliderFillPathMode.All) penLeft = penRight = fillPathPen;

                if (fromPos - offsetX > trackRect.X)
                    dc.DrawLine(penLeft, new System.Windows.Point(trackRect.X, centerY), new System.Windows.Point(fromPos - offsetX, centerY));

                // The middle segment starts one pixel after the from handle's gap. For example,
                // handles at 60 and 100 with offset 9 draw it from 70 to 91.
                if (fromPos + offsetX + (float)1 < toPos - offsetX)
                    dc.DrawLine(penMid, new System.Windows.Point(fromPos + offsetX + (float)1, centerY), new System.Windows.Point(toPos - offsetX, centerY));

                if (toPos + offsetX + 1 < trackRect.Right)
                    dc.DrawLine(penRight, new System.Windows.Point(toPos + offsetX + 1, centerY), new System.Windows.Point(trackRect.Right, centerY));
            }
            else
            {
                // In value mode the track is split into two segments around the single handle.
                var penLeft = trackPen;
                var penRight = trackPen;

                if (mode == StiSliderFillPathMode.Left)
                {
                    penLeft = fillPathPen;
                    penRight = trackPen;
                }
                else if (mode == StiSliderFillPathMode.Right)
                {
                    penLeft = trackPen;
                    penRight = fillPathPen;
                }

                if (fromPos - offsetX > trackRect.X)
                    dc.DrawLine(penLeft, new System.Windows.Point(trackRect.X, centerY), new System.Windows.Point(fromPos - offsetX, centerY));

                if (fromPos + offsetX + (float)1 < trackRect.Right)
                    dc.DrawLine(penRight, new System.Windows.Point(fromPos + offsetX + (float)1, centerY), new System.Windows.Point(trackRect.Right, centerY));
            }
        }

        private void PaintHandle(DrawingContext dc, RectangleD rect, bool isFromHandle, double zoom = 1)
        {
            // The border pen follows both the element and the screen scale, while GetHandleRect
            // sizes the handle by the screen scale alone.
            var zoomFactor = (float)StiElementScale.Factor(this.Element) * StiScale.Factor;

            var handleFillColor = GetHandleFillColor();
            var handleBorderColor = GetHandleBorderColor();

            // The hover flags come from OnMouseMove; the hovered handle gets the selected glyph
            // color on its border.
            if ((isFromHandle && isMouseOverFrom) || (!isFromHandle && isMouseOverTo))
                handleBorderColor = GetSelectedHandleBorderColor();

            var fillBrush = new SolidColorBrush(handleFillColor);
            var borderBrush = new SolidColorBrush(handleBorderColor);

            if (fillBrush.CanFreeze) fillBrush.Freeze();
            if (borderBrush.CanFreeze) borderBrush.Freeze();

            var borderPen = new System.Windows.Media.Pen(borderBrush, HandleBorderSize * zoomFactor);
            if (borderPen.CanFreeze) borderPen.Freeze();

            double width = rect.Width;
            double height = rect.Height;

            double x = rect.X + width / 2d;
            double y = rect.Y + height / 2d;

            double halfWidth = Math.Max(0, width / 2d);
            double halfHeight = Math.Max(0, height / 2d);

            // A translucent fill would let the track line show through. A disc in the element's
            // back color, or a transparent one without it, is therefore drawn underneath first.
            if (handleFillColor.A != 255)
            {
                var fill = this.Element?.BackColor != null ? System.Windows.Media.Color.FromArgb(this.Element.BackColor.A, this.Element.BackColor.R, this.Element.BackColor.G, this.Element.BackColor.B) : System.Windows.Media.Colors.Transparent;
                var fillBrush1 = new SolidColorBrush(fill);
                if (fillBrush1.CanFreeze) fillBrush1.Freeze();
                dc.DrawEllipse(fillBrush1, null, new System.Windows.Point(x, y), halfWidth, halfHeight);
            }

            dc.DrawEllipse(fillBrush, borderPen, new System.Windows.Point(x, y), halfWidth, halfHeight);
        }

        private RectangleD GetHandleRect(System.Drawing.Rectangle rect, double position, bool includeBorder = false, double zoom = 1)
        {
            // With the defaults, the handle is a square TrackSize times the screen scale wide,
            // centred on the position and vertically on the track; at scale 1, position 60 gives X
            // 54 and width 12. Painting and hit testing both use the defaults, so the hit area is
            // the drawn circle's bounding square.
            double size = zoom * StiScale.Factor;

            double borderSize = includeBorder ? HandleBorderSize * size : 0;
            double trackSize = TrackSize * size;

            var handleSize = trackSize + borderSize;

            return new RectangleD(
                position - handleSize / 2,
                rect.Y + (rect.Height - trackSize - borderSize) / 2,
                handleSize,
                handleSize);
        }

        private int GetHandleX(decimal value, System.Drawing.Rectangle trackRect)
        {
            // Equal bounds put the handle at the track's middle instead of dividing by zero.
            if (this.Maximum == this.Minimum)
                return trackRect.X + trackRect.Width / 2;

            double range = (double)(double)this.Maximum - (double)(double)this.Minimum;
            if (range == 0)
                return trackRect.X + trackRect.Width / 2;

            // A linear map truncated to whole pixels: Minimum 0, Maximum 100 and value 25 on a
            // track at X 10 with width 200 give 10 + 50 = 60. The ratio is not clamped, so values
            // outside the bounds land beyond the track ends.
            double ratio = ((double)(double)value - (double)(double)this.Minimum) / range;
            return trackRect.X + (int)(ratio * trackRect.Width);
        }

        private System.Windows.Media.Color GetTrackColor()
        {
            // The track line and the handle fill share SeparatorColor, while the filled path uses
            // SelectedBackColor.
            return this.colors.SeparatorColor.ToWpfColor();
        }

        private System.Windows.Media.Color GetPathColor()
        {
            return this.colors.SelectedBackColor.ToWpfColor();
        }

        private System.Windows.Media.Color GetHandleFillColor()
        {
            return this.colors.SeparatorColor.ToWpfColor();
        }

        private System.Windows.Media.Color GetHandleBorderColor()
        {
            return this.colors.GlyphColor.ToWpfColor();
        }

        private System.Windows.Media.Color GetSelectedHandleBorderColor()
        {
            return this.colors.SelectedGlyphColor.ToWpfColor();
        }

        private bool IsHandleHit(System.Windows.Point pt, RectangleD handleRect)
        {
            // Tests against the handle's bounding square in whole pixels, not against the circle
            // itself.
            var rect = handleRect.ToRectangle();
            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            return wpfRect.Contains(pt);
        }

        private decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        private decimal GetEffectiveStep()
        {
            // An explicit Step wins. Otherwise the step is one unit of the last displayed decimal,
            // so DecimalDigits 2 gives 0.01; with no digits or no element it is 1.
            if (this.Step.HasValue)
                return this.Step.Value;

            var decimalDigits = this.Element?.DecimalDigits ?? 0;
            if (decimalDigits > 0)
            {
                return (decimal)Math.Pow(10, -decimalDigits);
            }

            return 1m;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Pointer x minus the grabbed handle's centre at mouse-down, so a drag keeps the same spot
        /// of the handle under the pointer instead of jumping.
        /// </summary>
        private int dragOffsetX = 0;

        /// <summary>
        /// 0 when idle, 1 while the from handle is dragged, and 2 while the to handle is dragged.
        /// </summary>
        private int dragHandle = 0;

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            System.Windows.Point pt = e.GetPosition(this);

            var rect = new RectangleD(0, 0, base.ActualWidth, base.ActualHeight);
            var trackRect = GetTrackBarRect(rect);

            var trackDrawRect = trackRect.ToRectangle();

            int fromPosition = GetHandleX(SelectionFrom, trackDrawRect);
            var fromHandleRect = GetHandleRect(trackDrawRect, fromPosition);

            int toPosition = GetHandleX(SelectionTo ?? 0, trackDrawRect);
            var toHandleRect = GetHandleRect(trackDrawRect, toPosition);

            // The from handle is tested first, so when both handles overlap, the from handle is
            // the one picked up.
            if (IsHandleHit(pt, fromHandleRect))
            {
                isDraggingFrom = true;
                dragHandle = 1;
                dragOffsetX = (int)pt.X - fromPosition;
                // Capturing keeps move and up events arriving while the pointer is outside the
                // control, until OnMouseUp releases it.
                CaptureMouse();
                return;
            }
            else if (IsRangeSelection && IsHandleHit(pt, toHandleRect))
            {
                isDraggingTo = true;
                dragHandle = 2;
                dragOffsetX = (int)pt.X - toPosition;
                CaptureMouse();
                return;
            }
        }

        private bool isMouseOverFrom = false;
        private bool isMouseOverTo = false;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var pt = e.GetPosition(this);

            var rect = new RectangleD(0, 0, base.ActualWidth, base.ActualHeight);
            var trackRect = GetTrackBarRect(rect);
            var trackDrawRect = trackRect.ToRectangle();

            int fromPosition = GetHandleX(SelectionFrom, trackDrawRect);
            var fromHandleRect = GetHandleRect(trackDrawRect, fromPosition);

            int toPosition = GetHandleX(SelectionTo ?? 0, trackDrawRect);
            var toHandleRect = GetHandleRect(trackDrawRect, toPosition);

            // The hover flags are refreshed on every move, and the control repaints at the end
            // even without a drag, so the handle borders follow the pointer.
            isMouseOverFrom = IsHandleHit(pt, fromHandleRect);
            isMouseOverTo = IsRangeSelection && IsHandleHit(pt, toHandleRect);

            if (isDraggingFrom || isDraggingTo)
            {
                // Maps the pointer back to a value: Minimum 0, Maximum 100, a track at X 10 with
                // width 200, and pointer 112 with offset 2 give ratio 0.5 and value 50. The ratio
                // is clamped to 0..1, so the value stays within the bounds.
                double trackX = pt.X - dragOffsetX;

                decimal ratio = (decimal)(trackX - trackDrawRect.X) / trackDrawRect.Width;
                ratio = Math.Max(0m, Math.Min(1m, ratio));

                decimal newValue = this.Minimum * (1m - ratio) + this.Maximum * ratio;

                decimal currentStep = GetEffectiveStep();
                if (currentStep > 0)
                {
                    // Snaps to the nearest multiple of the step, counted from zero rather than
                    // from Minimum. Math.Round rounds halves to even here, so with step 5, 47.3
                    // becomes 45 and 12.5 becomes 10.
                    newValue = Math.Round(newValue / currentStep) * currentStep;
                }

                if (dragHandle == 1)
                {
                    // In range mode the setter carries the to value along when from passes it, so
                    // the handles can meet but not cross; the to branch below likewise pulls from
                    // down through its setter.
                    SelectionFrom = newValue;
                    if (IsRangeSelection && SelectionFrom > (SelectionTo ?? 0))
                        SelectionFrom = SelectionTo ?? default;
                }
                else if (dragHandle == 2)
                {
                    SelectionTo = newValue;
                    if ((SelectionTo ?? 0) < SelectionFrom)
                        SelectionTo = SelectionFrom;
                }
            }

            this.InvalidateVisual();
        }

        bool isDraggingFrom = false;
        bool isDraggingTo = false;

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            // Ends any drag and releases the capture taken in OnMouseDown.
            isDraggingFrom = false;
            isDraggingTo = false;
            dragHandle = 0;
            ReleaseMouseCapture();
        }
        #endregion
    }
}
