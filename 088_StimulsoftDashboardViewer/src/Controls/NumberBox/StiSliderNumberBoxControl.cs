/*
 * Draws a horizontal slider on a panel and lets the user pick one number, or a from/to range,
 * between Minimum and Maximum by dragging round handles. OnPaint builds a track rectangle below a
 * band kept for value text, then paints the background, track segments, tick marks, handles and
 * labels. The mouse handlers rebuild the same geometry to hit-test handles and turn pointer x back
 * into a decimal snapped to the effective step. Those values go through the SelectionFrom and
 * SelectionTo setters, which clamp, keep from ≤ to, repaint and raise change events. Bounds are
 * read at assignment time, so set them before the selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Controls.NumberBox
{
    [ToolboxItem(false)]
    public class StiSliderNumberBoxControl : Panel
    {
        #region Fields
        /// <summary>
        /// Null means GetEffectiveStep derives the step from the element's decimal digits instead.
        /// </summary>
        private decimal? step;
        /// <summary>
        /// Palette read by OnPaint, the value labels and every Get*Color helper.
        /// </summary>
        private StiControlColorCollection colors;
        /// <summary>
        /// Backing values start at 0 and 100, matching the default Minimum and Maximum.
        /// </summary>
        private decimal fromValue;
        private decimal toValue = 100;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public decimal? Step
        {
            get => this.step;
            set
            {
                // Repaints only when the step actually changes.
                if (this.step != value)
                {
                    this.step = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => this.colors;
            set
            {
                // Reference comparison, so assigning the same collection instance does not
                // repaint.
                if (value != this.colors)
                {
                    this.colors = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Changing Minimum or Maximum neither repaints nor re-clamps the current selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public decimal Minimum { get; set; } = 0;

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public decimal Maximum { get; set; } = 100;

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public decimal SelectionFrom
        {
            get => this.fromValue;
            set
            {
                // Clamped against the current bounds, e.g. with 0..100 an assignment of 150 stores
                // 100.
                var clamped = this.Clamp(value, this.Minimum, this.Maximum);
                if (this.fromValue != clamped)
                {
                    this.fromValue = clamped;

                    // In range mode the to value is pushed up to keep from ≤ to; it is written to
                    // the field directly, so only FromValueChanged fires.
                    if (this.IsRangeSelection && this.fromValue > this.toValue)
                        this.toValue = this.fromValue;

                    this.Invalidate();
                    this.FromValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public decimal? SelectionTo
        {
            // Never returns null because the backing field is a plain decimal.
            get => this.toValue;
            set
            {
                // Null is treated as 0 before clamping, so with Minimum 10 a null assignment
                // stores 10.
                var clamped = this.Clamp(value ?? 0, this.Minimum, this.Maximum);
                if (this.toValue != clamped)
                {
                    this.toValue = clamped;

                    // This pull-down of from runs in single-value mode too, and writes the field
                    // directly, so FromValueChanged is not raised.
                    if (this.toValue < this.fromValue)
                        this.fromValue = this.toValue;

                    this.Invalidate();
                    this.ToValueChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public bool IsRangeSelection { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Report.DecimalRange SelectionRange
        {
            get => new Stimulsoft.Report.DecimalRange(this.SelectionFrom, this.SelectionTo ?? 0);
            set
            {
                // From is set before To. Example: going from 10..20 to 30..40, From=30 first
                // pushes To to 30, then To=40. An inverted 50..40 ends as 40..40 because To=40
                // pulls From down.
                this.SelectionFrom = value.From;
                this.SelectionTo = value.To;
            }
        }

        /// <summary>
        /// Supplies the zoom factor, the decimal digits and the back colour behind semi-transparent
        /// handles.
        /// </summary>
        private Dashboard.Components.NumberBox.StiNumberBoxElement Element { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Report.Dashboard.StiNumberSelectionMode SelectionMode
        {
            // A view over IsRangeSelection; setting any mode other than Range turns range
            // selection off.
            get => this.IsRangeSelection ? Report.Dashboard.StiNumberSelectionMode.Range : Report.Dashboard.StiNumberSelectionMode.Value;
            set => this.IsRangeSelection = value == Report.Dashboard.StiNumberSelectionMode.Range;
        }

        /// <summary>
        /// Range mode highlights the segment between the handles; value mode uses None, so every
        /// segment gets the plain track pen.
        /// </summary>
        private StiSliderFillPathMode FillPathMode =>
            this.SelectionMode == Report.Dashboard.StiNumberSelectionMode.Range
                ? StiSliderFillPathMode.Between
                : StiSliderFillPathMode.None;
        #endregion

        #region Events
        public event EventHandler FromValueChanged;
        public event EventHandler ToValueChanged;
        #endregion

        #region Constructors
        public StiSliderNumberBoxControl(StiControlColorCollection colors, Stimulsoft.Dashboard.Components.NumberBox.StiNumberBoxElement element)
        {
            this.Colors = colors;
            this.Element = element;
            this.Margin = new Padding(0);

            // OnMouseMove invalidates on every move and OnPaint fills the whole client area, so
            // double buffering avoids flicker.
            this.DoubleBuffered = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Sizes in unscaled pixels shared by every instance; painting and hit-testing multiply
        /// them by the scale factors.
        /// </summary>
        public static int HandleBorderSize { get; set; } = 2;

        public static int HandleGap { get; set; } = 2;

        public static int TrackSize { get; set; } = 12;

        #endregion

        #region Methods

        /// <summary>
        /// Only stores the bounds; call it before assigning selection values so they clamp against
        /// the new range.
        /// </summary>
        public void SetMinMaxRange(Report.DecimalRange range)
        {
            this.Minimum = range.From;
            this.Maximum = range.To;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Order matters: background, track, ticks, then handles on top, then text.
            base.OnPaint(e);

            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (var backBrush = new SolidBrush(this.Colors.BackColor))
                g.FillRectangle(backBrush, this.ClientRectangle);

            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            // Converted to an integer Rectangle; the mouse handlers use the same conversion so hit
            // areas line up with what is drawn.
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();
            this.PaintTrack(g, trackRect);
            this.PaintTicks(g, trackRect);
            var fromX = this.GetHandleX(this.SelectionFrom, trackRect);
            var fromHandleRect = this.GetHandleRect(trackRect, fromX);
            this.PaintHandle(g, fromHandleRect, true);

            // In single-value mode only the from handle is drawn and its value is centred above
            // the track.
            if (this.IsRangeSelection)
            {
                var toX = this.GetHandleX(this.SelectionTo ?? 0, trackRect);
                var toHandleRect = this.GetHandleRect(trackRect, toX);
                this.PaintHandle(g, toHandleRect, false);

                this.PaintValueTextLeft(g, this.SelectionFrom);
                this.PaintValueTextRight(g, this.SelectionTo ?? 0);
            }
            else
            {
                this.PaintValueTextCenter(g, this.SelectionFrom);
            }
        }

        private void PaintTicks(Graphics g, Rectangle trackRect)
        {
            var step = this.GetEffectiveStep();
            // A step ≤ 0 disables ticks.
            if (step <= 0)
                return;

            var tickWidth = StiScale.I2;
            // Ticks need at least three tick widths between them.
            var minTickSpacing = tickWidth * 3;
            
            var minX = this.GetHandleX(this.Minimum, trackRect);
            var stepX = this.GetHandleX(this.Minimum + step, trackRect);
            // Pixel distance of one step, e.g. 0..100 with step 1 on a 200-pixel track gives 2
            // pixels between ticks.
            var pixelStep = Math.Abs(stepX - minX);
            
            if (pixelStep < minTickSpacing)
                return;

            var tickColor = this.GetHandleBorderColor();
            using (var tickPen = new Pen(tickColor, StiScale.I1))
            {
                // A tick lands on Maximum only when the range is a multiple of the step: 0..10
                // with step 3 ticks at 0, 3, 6 and 9.
                for (decimal v = this.Minimum; v <= this.Maximum; v += step)
                {
                    if (v > this.Maximum) v = this.Maximum;
                    
                    var x = this.GetHandleX(v, trackRect);
                    var y1 = trackRect.Y;
                    // Ticks hang from the top edge of the track rectangle, one tick width long.
                    var y2 = trackRect.Y + tickWidth;
                    
                    g.DrawLine(tickPen, x, y1, x, y2);

                    if (v == this.Maximum)
                        break;
                }
            }
        }

        internal RectangleD GetTrackBarRect(RectangleD rect)
        {
            // The element zoom and the global scale both widen the horizontal inset.
            var zoom = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.Element);
            double scale = zoom * StiScale.Factor;
            // Full handle diameter including border, e.g. (12 + 2) × 1 = 14 at unit scale.
            var sz = ((TrackSize + HandleBorderSize) * scale);

            rect = this.GetFullRect(rect);
            // Half a handle plus a small margin is cut from each side so a handle at Minimum or
            // Maximum stays inside the control.
            var trackSz = Math.Max(sz / 2d + StiScale.I2, 0);
            return new RectangleD(rect.X + trackSz, rect.Y, rect.Width - trackSz * 2, rect.Height);
        }

        /// <summary>
        /// Removes the top band sized by CalculateValueTextSize, where the value labels are drawn.
        /// </summary>
        private RectangleD GetFullRect(RectangleD rect)
        {
            var size = this.CalculateValueTextSize();
            rect.Y += size.Height; 
            rect.Height -= size.Height;
            return rect;
        }

        /// <summary>
        /// Only the Height of the result is used by GetFullRect.
        /// </summary>
        private SizeF CalculateValueTextSize()
        {
            var zoom = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.Element);

            // The zoomed font is created per call and disposed after measuring.
            using (var font = StiFontUtils.ChangeFontSize(this.Font, this.Font.Size * zoom))
                return this.IsRangeSelection
                    ? TextRenderer.MeasureText("A", font)
                    : TextRenderer.MeasureText(this.toValue.ToString("0.##"), font).Width > TextRenderer.MeasureText(this.fromValue.ToString("0.##"), font).Width
                        ? TextRenderer.MeasureText(this.toValue.ToString("0.##"), font)
                        : TextRenderer.MeasureText(this.fromValue.ToString("0.##"), font);
        }

        private void PaintValueTextCenter(Graphics g, decimal value)
        {
            var text = this.GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);
            // Centred horizontally, 4 pixels from the top.
            var x = (this.Width / 2) - (textSize.Width / 2);
            var y = 4;

            using (var textBrush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, textBrush, x, y);
        }

        private void PaintValueTextLeft(Graphics g, decimal value)
        {
            var text = this.GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);
            var x = 4;
            var y = 4;

            using (var textBrush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, textBrush, x, y);
        }

        private void PaintValueTextRight(Graphics g, decimal value)
        {
            var text = this.GetValueText(value);
            var textSize = g.MeasureString(text, this.Font);
            // Right-aligned with a 4-pixel margin from the control's right edge.
            var x = this.Width - textSize.Width - 4;
            var y = 4;

            using (var textBrush = new SolidBrush(this.Colors.ForeColor))
                g.DrawString(text, this.Font, textBrush, x, y);
        }

        private string GetValueText(decimal value)
        {
            // Without an element, values format with no decimals.
            var decimalDigits = this.Element?.DecimalDigits ?? 0;
            // "N" format with grouping, e.g. 2 digits turns 1234.5 into 1,234.50 under a culture
            // that groups with commas.
            return value.ToString("N" + decimalDigits);
        }

        private void PaintTrack(Graphics g, Rectangle trackRect)
        {
            var zoom = StiScale.Factor;

            // The track line runs through the vertical centre of the track rectangle.
            var trackY = trackRect.Y + trackRect.Height / 2;

            // Integer division before the cast: (12 + 2) / 2 = 7, plus a gap of 2 gives 9 pixels
            // at unit scale between a handle centre and each segment end.
            var sz = (float)((TrackSize + HandleBorderSize) / 2);
            sz = (float)((sz + HandleGap) * zoom);

            var fromX = this.GetHandleX(this.SelectionFrom, trackRect);
            var toX = this.GetHandleX(this.SelectionTo ?? 0, trackRect);

           
            // Plain segments use the track colour; highlighted segments are drawn with a thicker
            // pen in the path colour.
            using (var pen = new Pen(this.GetTrackColor(), StiScale.I2))
            using (var fillPathPen = new Pen(this.GetPathColor(), (float)(StiScale.Factor * 2.5)))
            {
                var mode = this.FillPathMode;

                if (this.IsRangeSelection)
                {
                    var leftPen = pen;
                    var middlePen = pen;
                    var rightPen = pen;

                    // выбираем где примененять цвет пути fillPathPen
                    if (mode == StiSliderFillPathMode.Left) leftPen = fillPathPen;
                    else if (mode == StiSliderFillPathMode.Between) middlePen = fillPathPen;
                    else if (mode == StiSliderFillPathMode.Right) rightPen = fillPathPen;
                    else if (mode == StiSliderFillPathMode.NotBetween) leftPen = rightPen = fillPathPen; 

                    // Each segment is drawn only when it has positive length after leaving the gap
                    // around the handles.
                    if (fromX - sz > trackRect.X)
                        g.DrawLine(leftPen, trackRect.X, trackY, fromX - sz, trackY);

                    // Middle segment spans from one handle's gap to the other's; it vanishes when
                    // the handles are close.
                    if (fromX + sz + 1 < toX - sz)
                        g.DrawLine(middlePen, fromX + sz + 1, trackY, toX - sz, trackY);

                    if (toX + sz + 1 < trackRect.Right)
                        g.DrawLine(rightPen, toX + sz + 1, trackY, trackRect.Right, trackY);
                }
                else
                {
                    var leftPen = pen;
                    var rightPen = pen;

                    if (mode == StiSliderFillPathMode.Left)
                    {
                        leftPen = fillPathPen;
                        rightPen = pen;
                    }
                    else if (mode == StiSliderFillPathMode.Right)
                    {
                        leftPen = pen;
                        rightPen = fillPathPen;
                    }

                    if (fromX - sz > trackRect.X)
                        g.DrawLine(leftPen, trackRect.X, trackY, fromX - sz, trackY);

                    if (fromX + sz + 1 < trackRect.Right)
                        g.DrawLine(rightPen, fromX + sz + 1, trackY, trackRect.Right, trackY);
                }
            }
        }

        /// <summary>
        /// Border width scales with both the element zoom and the global scale; a hovered handle
        /// gets the selected border colour.
        /// </summary>
        private void PaintHandle(Graphics g, RectangleD rect, bool isFromHandle, double zoom = 1)
        {
            var fullZoom = (float)Stimulsoft.Report.Dashboard.Helpers.StiElementScale.Factor(this.Element) * StiScale.Factor;
            var smoothingMode = g.SmoothingMode;
            try
            {
                // Restored in finally so the rest of OnPaint keeps its anti-alias mode.
                g.SmoothingMode = SmoothingMode.HighQuality;

                var fillColor = this.GetHandleFillColor();
                var borderColor = this.GetHandleBorderColor();

                if ((isFromHandle && this.isMouseOverFrom) || (!isFromHandle && this.isMouseOverTo))
                    borderColor = this.GetSelectedHandleBorderColor();

                using (var fillBrush = new SolidBrush(fillColor))
                using (var borderPen = new Pen(borderColor, (float)(HandleBorderSize * fullZoom)))
                {
                    borderPen.Alignment = PenAlignment.Center;


                    // With a semi-transparent fill, the element's back colour is painted first so
                    // the track line does not show through the handle.
                    if (fillColor.A != 255)
                        StiDrawing.FillEllipse(g, ((Stimulsoft.Dashboard.Components.StiElement)this.Element).BackColor, rect);

                    g.FillEllipse(fillBrush, rect.ToRectangleF());
                    g.DrawEllipse(borderPen, rect.ToRectangleF());
                }

            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>
        /// A square centred horizontally on position and vertically in rect; every caller here
        /// passes only two arguments, so it is TrackSize × global scale wide, e.g. 12×12 at unit
        /// scale.
        /// </summary>
        private RectangleD GetHandleRect(Rectangle rect, double position, bool includeBorder = false, double zoom = 1)
        {
            var fullZoom = zoom * StiScale.Factor;
            var borderSz = includeBorder ? HandleBorderSize * fullZoom : 0.0;
            var trackSz = TrackSize * fullZoom;
            return new RectangleD(position - (trackSz + borderSz) / 2, rect.Y + (rect.Height - trackSz - borderSz) / 2, trackSz + borderSz, trackSz + borderSz);
        }

        /// <summary>
        /// Linear map from value to pixel: with 0..100, track X 10 and width 200, value 25 gives 10
        /// + 50 = 60, truncated by the int cast.
        /// </summary>
        private int GetHandleX(decimal value, Rectangle trackRect)
        {
            // Equal bounds put the handle at the track centre instead of dividing by zero.
            if (this.Maximum == this.Minimum)
                return trackRect.X + trackRect.Width / 2;

            var range = (double)this.Maximum - (double)this.Minimum;
            if (range == 0)
                return trackRect.X + trackRect.Width / 2;

            var position = ((double)value - (double)this.Minimum) / range;
            return trackRect.X + (int)(position * trackRect.Width);
        }

        private Color GetTrackColor()
        {
            return this.colors.SeparatorColor;
        }
        
        private Color GetPathColor()
        {
            return this.colors.SelectedBackColor;
        }

        private Color GetHandleFillColor()
        {
            return this.colors.SeparatorColor;
        }

        private Color GetHandleBorderColor()
        {
            return this.colors.GlyphColor;
        }

        private Color GetSelectedHandleBorderColor()
        {
            return this.colors.SelectedGlyphColor;
        }

        /// <summary>
        /// Tests the bounding square, so its corners outside the drawn circle also count as hits.
        /// </summary>
        private bool IsHandleHit(Point pt, RectangleD handleRect)
        {
            return handleRect.ToRectangle().Contains(pt);
        }

        /// <summary>
        /// Checks min first, so with min &gt; max any value below min returns min.
        /// </summary>
        private decimal Clamp(decimal value, decimal min, decimal max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }

        /// <summary>
        /// An explicit Step wins even when ≤ 0, which turns off ticks and snapping.
        /// </summary>
        private decimal GetEffectiveStep()
        {
            if (this.Step.HasValue)
                return this.Step.Value;
            
            var decimalDigits = this.Element?.DecimalDigits ?? 0;
            if (decimalDigits > 0)
                return (decimal)Math.Pow(10, -decimalDigits);

            return 1m;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Drag state: dragHandle is 1 for the from handle, 2 for the to handle and 0 when idle.
        /// </summary>
        private bool isDraggingFrom;
        private bool isDraggingTo;
        private int dragOffsetX;
        private int dragHandle; 

        /// <summary>
        /// Hover flags read by PaintHandle to pick the border colour.
        /// </summary>
        private bool isMouseOverFrom;
        private bool isMouseOverTo;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            var fromX = this.GetHandleX(this.SelectionFrom, trackRect);
            var fromRect = this.GetHandleRect(trackRect, fromX);

            var toX = this.GetHandleX(this.SelectionTo ?? 0, trackRect);
            var toRect = this.GetHandleRect(trackRect, toX);


            // The from handle is tested first, so it wins when the handles overlap; the to handle
            // is only grabbable in range mode.
            if (this.IsHandleHit(e.Location, fromRect))
            {
                this.isDraggingFrom = true;
                this.dragHandle = 1;
                // Keeps the grab point's offset from the handle centre so the handle does not jump
                // on the first move.
                this.dragOffsetX = e.X - fromX;
                // Capture keeps move and up events coming while the pointer is outside the
                // control.
                this.Capture = true;
            }
            else if (this.IsRangeSelection && this.IsHandleHit(e.Location, toRect))
            {
                this.isDraggingTo = true;
                this.dragHandle = 2;
                this.dragOffsetX = e.X - toX;
                this.Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // hover
            var rect = new RectangleD(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.ClientRectangle.Height);
            var trackRect = this.GetTrackBarRect(rect).ToRectangle();

            var fromX = this.GetHandleX(this.SelectionFrom, trackRect);
            var fromRect = this.GetHandleRect(trackRect, fromX);

            var toX = this.GetHandleX(this.SelectionTo ?? 0, trackRect);
            var toRect = this.GetHandleRect(trackRect, toX);

            // Hover is refreshed on every move, dragging or not.
            this.isMouseOverFrom = this.IsHandleHit(e.Location, fromRect);
            this.isMouseOverTo = this.IsRangeSelection && this.IsHandleHit(e.Location, toRect);

            if (this.isDraggingFrom || this.isDraggingTo)
            {
                var newX = e.X - this.dragOffsetX;
                // Pointer x to a 0..1 fraction: track X 10, width 200, newX 110 gives 0.5.
                var relativePos = (decimal)(newX - trackRect.X) / trackRect.Width;
                relativePos = Math.Max(0, Math.Min(1, relativePos));

                // Interpolates between the bounds, so 0.5 on 0..100 gives 50.
                var newValue = (this.Minimum * (1 - relativePos)) + (this.Maximum * relativePos);

                var step = this.GetEffectiveStep();
                if (step > 0)
                    newValue = Math.Round(newValue / step) * step;

                if (this.dragHandle == 1)
                {
                    this.SelectionFrom = newValue;
                    
                    // The setter has already clamped to the bounds; this keeps the from handle
                    // from passing the to handle in range mode.
                    if (this.IsRangeSelection && this.SelectionFrom > this.SelectionTo)
                        this.SelectionFrom = this.SelectionTo ?? 0;
                }
                else if (this.dragHandle == 2)
                {
                    this.SelectionTo = newValue;
                    if (this.SelectionTo < this.SelectionFrom)
                        this.SelectionTo = this.SelectionFrom;
                }
            }

            // Repaints even without a drag so hover border colours update.
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing any button ends the drag and releases mouse capture.
            this.isDraggingFrom = false;
            this.isDraggingTo = false;
            this.dragHandle = 0;
            this.Capture = false;
        }

        #endregion

    }
}
