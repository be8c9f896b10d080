/*
 * Draws and drives a Windows Forms slider with one handle, or two when the instance is a
 * StiMultiSlider, which the code detects with type checks. Layout is computed on demand:
 * GetFullRect takes the client area minus the label and value text, GetTrackBarRect insets that
 * for the handles, and the value positions and handle rectangles are derived from it. A mouse
 * press picks a handle and snapshots both values, moves map the cursor X to a value, and release
 * raises ValueChanged when the dragged value changed; Escape during a drag restores the snapshot.
 * Measured text sizes are cached in fields and cleared by property setters.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Chooses which track segments are drawn with TrackFillColor instead of TrackColor. On a
    /// StiMultiSlider, Left fills before the first handle, Right after the second, Between the span
    /// between them, and NotBetween both outer parts; on a single slider only Left and Right change
    /// anything, and the other modes leave the whole track in TrackColor.
    /// </summary>
    public enum StiSliderFillPathMode
    {
        Left,
        None,
        Between,
        NotBetween,
        Right,
    }

    /// <summary>
    /// Places the value text and puts the label on the opposite side: Left and Right center both
    /// texts vertically beside the track, LeftTop and RightTop put them above it, and None reserves
    /// no space for either text.
    /// </summary>
    public enum StiSliderValuePlacement
    {
        Left,
        LeftTop,
        None,
        Right,
        RightTop,
    }

    [ToolboxItem(false)]
    public class StiSlider : Control
    {
        #region Fields

        /// <summary>
        /// Cached size of the wider whole-number text of Minimum and Maximum; Size.Empty marks it
        /// stale, and GetValueTextRect measures again on its next call.
        /// </summary>
        protected Size valueTextSize = Size.Empty;
        protected Size value2TextSize = Size.Empty;
        /// <summary>
        /// Cached measurement of Label, reset by RefreshLabelWidth and filled lazily by
        /// GetLabelRect.
        /// </summary>
        protected Size labelSize = Size.Empty;

        #endregion

        #region Events

        /// <summary>
        /// Raised by OnMouseUp once a drag has left a handle at a different value, or through
        /// InvokeValueChanged; the Value and Value2 setters, the arrow keys and Escape don't raise
        /// it.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Lets outside code raise ValueChanged, for example after assigning Value, which the
        /// setter alone doesn't report.
        /// </summary>
        public void InvokeValueChanged(EventArgs e)
        {
            OnValueChanged(e);
        }

        /// <summary>
        /// Overrides should call this base version, since it is the only place the handlers are
        /// invoked; with no subscribers the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// TrackSize passed through StiScale.I; layout, hit-testing and painting read only the
        /// Scaled properties, never the raw ones. This value is the handle diameter, while the
        /// track line itself is drawn with a pen of width StiScale.I2.
        /// </summary>
        protected int ScaledTrackSize
        {
            get
            {
                return StiScale.I(TrackSize);
            }
        }

        protected int ScaledHandleBorderSize
        {
            get
            {
                return StiScale.I(HandleBorderSize);
            }
        }

        protected int ScaledHandleGap
        {
            get
            {
                return StiScale.I(HandleGap);
            }
        }

        /// <summary>
        /// Drawing mode for the track segments; read only by OnPaintTrack.
        /// </summary>
        private StiSliderFillPathMode fillPathMode = StiSliderFillPathMode.None;
        [DefaultValue(StiSliderFillPathMode.None)]
        [Category("Stimulsoft")]
        public StiSliderFillPathMode FillPathMode
        {
            get
            {
                return this.fillPathMode;
            }
            set
            {
                // Like most setters in this class, it repaints only when the value actually
                // changes, so reassigning the current value costs nothing.
                if (fillPathMode != value)
                {
                    fillPathMode = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Pen width of the handle outline. It also enlarges the hit-test rectangle, pushes the
        /// track ends inward and widens the gap where track segments stop beside a handle.
        /// </summary>
        private int handleBorderSize = 2;
        [DefaultValue(2)]
        [Category("Stimulsoft")]
        public int HandleBorderSize
        {
            get
            {
                return this.handleBorderSize;
            }
            set
            {
                if (handleBorderSize != value)
                {
                    handleBorderSize = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Extra empty space between a handle's outer edge and the ends of the track segments next
        /// to it; OnPaintTrack shows the arithmetic.
        /// </summary>
        private int handleGap = 2;
        [DefaultValue(2)]
        [Category("Stimulsoft")]
        public int HandleGap
        {
            get
            {
                return this.handleGap;
            }
            set
            {
                if (handleGap != value)
                {
                    handleGap = value;
                    this.Invalidate();
                }
            }
        }

        private int labelWidth = 0;
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public int LabelWidth
        {
            get
            {
                return this.labelWidth;
            }
            set
            {
                if (labelWidth != value)
                {
                    labelWidth = value;
                    RefreshLabelWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets the handle size (see ScaledTrackSize). Changing it clears the cached label and
        /// value text measurements before repainting.
        /// </summary>
        private int trackSize = 12;
        [DefaultValue(5)]
        [Category("Stimulsoft")]
        public int TrackSize
        {
            get
            {
                return this.trackSize;
            }
            set
            {
                if (trackSize != value)
                {
                    trackSize = value;
                    RefreshLabelWidth();
                    RefreshValueTextWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// When true, a focused enabled slider draws idle handle borders in StiUX.Accent; hover and
        /// press colors still take precedence.
        /// </summary>
        private bool hotFocus = true;
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool HotFocus
        {
            get
            {
                return this.hotFocus;
            }
            set
            {
                if (hotFocus != value)
                {
                    hotFocus = value;
                    this.Invalidate();
                }
            }
        }

        private Color trackColor = StiColor.Get("#b1b1b1");
        [Category("Stimulsoft")]
        public Color TrackColor
        {
            get
            {
                return trackColor;
            }
            set
            {
                if (trackColor != value)
                {
                    trackColor = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Windows Forms designer convention: TrackColor is written to the designer file only when
        /// this returns true. The literal matches the field initializer, so change both together;
        /// the other ShouldSerialize methods below follow the same pattern.
        /// </summary>
        private bool ShouldSerializeTrackColor()
        {
            return this.TrackColor != StiColor.Get("#b1b1b1");
        }

        private Color disabledColor = StiColor.Get("#999999");
        [Category("Stimulsoft")]
        public Color DisabledColor
        {
            get
            {
                return disabledColor;
            }
            set
            {
                if (disabledColor != value)
                {
                    disabledColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeDisabledColor()
        {
            return this.DisabledColor != StiColor.Get("#999999");
        }

        private Color trackFillColor = StiColor.Get("#464646");
        [Category("Stimulsoft")]
        public Color TrackFillColor
        {
            get
            {
                return trackFillColor;
            }
            set
            {
                if (trackFillColor != value)
                {
                    trackFillColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeTrackFillColor()
        {
            return this.TrackFillColor != StiColor.Get("#464646");
        }

        /// <summary>
        /// Transparent by default, so the handle interior shows the background; OnPaintHandle backs
        /// any non-opaque handle color with BackColor first.
        /// </summary>
        private Color handleColor = Color.Transparent;
        [Category("Stimulsoft")]
        public Color HandleColor
        {
            get
            {
                return handleColor;
            }
            set
            {
                if (handleColor != value)
                {
                    handleColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeHandleColor()
        {
            return this.HandleColor != Color.Transparent;
        }

        private Color handleBorderColor = StiColor.Get("#464646");
        [Category("Stimulsoft")]
        public Color HandleBorderColor
        {
            get
            {
                return handleBorderColor;
            }
            set
            {
                if (handleBorderColor != value)
                {
                    handleBorderColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeHandleBorderColor()
        {
            return this.HandleBorderColor != StiColor.Get("#464646");
        }

        private Color valueColor = StiColor.Get("#464646");
        [Category("Stimulsoft")]
        public Color ValueColor
        {
            get
            {
                return valueColor;
            }
            set
            {
                if (valueColor != value)
                {
                    valueColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeValueColor()
        {
            return this.ValueColor != StiColor.Get("#464646");
        }

        private Color labelColor = StiColor.Get("#464646");
        [Category("Stimulsoft")]
        public Color LabelColor
        {
            get
            {
                return labelColor;
            }
            set
            {
                if (labelColor != value)
                {
                    labelColor = value;
                    this.Invalidate();
                }
            }
        }
        private bool ShouldSerializeLabelColor()
        {
            return this.LabelColor != StiColor.Get("#464646");
        }

        /// <summary>
        /// Defaults to RightTop: value text at the upper right, label at the upper left, track
        /// below. Changing it clears both text caches.
        /// </summary>
        private StiSliderValuePlacement valuePlacement = StiSliderValuePlacement.RightTop;
        [DefaultValue(StiSliderValuePlacement.RightTop)]
        [Category("Stimulsoft")]
        public StiSliderValuePlacement ValuePlacement
        {
            get
            {
                return this.valuePlacement;
            }
            set
            {
                if (valuePlacement != value)
                {
                    valuePlacement = value;
                    this.RefreshLabelWidth();
                    this.RefreshValueTextWidth();                    
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Empty or whitespace text reserves no space in the layout, since GetLabelRect then
        /// returns Rectangle.Empty.
        /// </summary>
        private string label = "";
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                if (label != value)
                {
                    label = value;
                    this.RefreshLabelWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Minimum and Maximum are not checked against each other; when they are equal,
        /// GetValuePosition puts every handle at the track start and dragging sets values to
        /// Minimum. They also decide the value text width, so their setters clear that cache.
        /// </summary>
        private decimal minimum = 0;
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public decimal Minimum
        {
            get
            {
                return this.minimum;
            }
            set
            {
                if (minimum != value)
                {
                    minimum = value;
                    this.RefreshValueTextWidth();
                    this.Invalidate();
                }
            }
        }

        private decimal maximum = 100;
        [DefaultValue(100)]
        [Category("Stimulsoft")]
        public decimal Maximum
        {
            get
            {
                return this.maximum;
            }
            set
            {
                if (maximum != value)
                {
                    maximum = value;
                    this.RefreshValueTextWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter accepts any decimal: it neither clamps to Minimum..Maximum nor keeps Value at
        /// or below Value2; ProcessCmdKey and OnMouseMove clamp the values they compute themselves.
        /// </summary>
        private decimal valueObj = 50;
        [DefaultValue(50)]
        [Category("Stimulsoft")]
        public decimal Value
        {
            get
            {
                return this.valueObj;
            }
            set
            {
                if (valueObj != value)
                {
                    valueObj = value;
                    this.RefreshValueTextWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Second value; its handle is painted, can be pressed and is kept at or above Value only
        /// on a StiMultiSlider.
        /// </summary>
        private decimal value2 = 70;
        [DefaultValue(70)]
        [Category("Stimulsoft")]
        public decimal Value2
        {
            get
            {
                return this.value2;
            }
            set
            {
                if (value2 != value)
                {
                    value2 = value;
                    this.RefreshValueTextWidth();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The getter ignores what was assigned and always reports StiUX.Background, so OnPaint
        /// clears with that color and non-opaque handles are backed by it; the setter still hands
        /// the value to the base control. Hidden from the designer and the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return StiUX.Background;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hover state of the first handle, set by OnMouseMove from its border-inclusive rectangle;
        /// the setter repaints so GetHandleColor and GetHandleBorderColor can show the hover tint.
        /// </summary>
        private bool isMouseOver = false;
        protected bool IsMouseOver
        {
            get
            {
                return isMouseOver;
            }
            set
            {
                if (isMouseOver != value)
                {
                    isMouseOver = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Hover state of the second handle, kept the same way.
        /// </summary>
        private bool isMouseOver2 = false;
        protected bool IsMouseOver2
        {
            get
            {
                return isMouseOver2;
            }
            set
            {
                if (isMouseOver2 != value)
                {
                    isMouseOver2 = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// True while the first handle is being dragged: set by OnMouseDown, cleared by OnMouseUp
        /// or by Escape in ProcessCmdKey. OnMouseDown leaves at most one of IsPressed and
        /// IsPressed2 true.
        /// </summary>
        private bool isPressed = false;
        protected bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                if (isPressed != value)
                {
                    isPressed = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Drag state of the second handle; only OnMouseDown on a StiMultiSlider sets it.
        /// </summary>
        private bool isPressed2 = false;
        protected bool IsPressed2
        {
            get
            {
                return isPressed2;
            }
            set
            {
                if (isPressed2 != value)
                {
                    isPressed2 = value;
                    this.Invalidate();
                }
            }
        }
        #endregion


        /// <summary>
        /// Both values as they were at the last mouse press; Escape restores them and OnMouseUp
        /// compares against them to decide whether to raise ValueChanged.
        /// </summary>
        decimal originalValue;
        decimal originalValue2;

        /// <summary>
        /// keyData carries modifier flags, so only bare Escape, Left and Right are handled here;
        /// anything else, including Shift+Left, goes to the base. Returning true marks the key as
        /// consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape cancels a drag. Clearing the pressed flags stops further mouse moves from
            // changing the values and makes the later OnMouseUp skip ValueChanged.
            if (keyData == Keys.Escape && (IsPressed || IsPressed2))
            {
                IsPressed = false;
                IsPressed2 = false;
                Value = this.originalValue;
                Value2 = this.originalValue2;
                return true;
            }
            else if (keyData == Keys.Left)
            {
                // Left steps Value down by a tenth of the range and clamps it: with Minimum 0,
                // Maximum 100 and Value 5 the step gives -5 and the clamp returns 0. Only the
                // first handle moves from the keyboard.
                Value -= (this.Maximum - this.Minimum) / 10;
                Value = Math.Max(Value, Minimum);
                Value = Math.Min(Value, Maximum);
                return true;
            }
            else if (keyData == Keys.Right)
            {
                // Right steps up the same way; on a StiMultiSlider Value is then capped at Value2,
                // so Value 65 with Value2 70 becomes 75 and then 70.
                Value += (this.Maximum - this.Minimum) / 10;
                Value = Math.Max(Value, Minimum);
                Value = Math.Min(Value, Maximum);
                if (Value > Value2 && this is StiMultiSlider)
                {
                    this.Value = this.Value2;
                }
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Handle Mouse

        /// <summary>
        /// Leaving the control clears both hover flags; the pressed flags are left for OnMouseUp or
        /// Escape to clear.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOver = false;
            this.IsMouseOver2 = false;
        }

        /// <summary>
        /// Hover is recomputed on every move, even during a drag, using the border-inclusive handle
        /// rectangles so the hot area matches the outer edge of the drawn outline.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point p = PointToClient(Cursor.Position);

            IsMouseOver = this.GetValueHandleRect(true).Contains(p);
            IsMouseOver2 = this.GetValue2HandleRect(true).Contains(p);

            // Maps the cursor X into the value range: with the track at X 10, width 200, range
            // 0..100 and the cursor at X 110, x is 100, coef is 0.5 and Value becomes 50. The
            // result is rounded to two decimals, clamped, and on a StiMultiSlider capped at
            // Value2; a cursor left of the track gives a negative x that the clamp turns into
            // Minimum.
            if (IsPressed)
            {
                Rectangle trackRect = GetTrackBarRect();
                int x = p.X - trackRect.X;
                decimal coef = (this.Maximum - this.Minimum) / (decimal)trackRect.Width;
                Value = Math.Round(this.Minimum + x * coef, 2);
                Value = Math.Max(Value, Minimum);
                Value = Math.Min(Value, Maximum);
                if (Value > this.Value2 && this is StiMultiSlider)
                {
                    this.Value = this.Value2;
                }
            }

            // Same mapping for the second handle, which is kept at or above Value. No type check
            // is needed here because OnMouseDown sets IsPressed2 only on a StiMultiSlider.
            if (IsPressed2)
            {
                Rectangle trackRect = GetTrackBarRect();
                int x = p.X - trackRect.X;
                decimal coef = (this.Maximum - this.Minimum) / (decimal)trackRect.Width;
                Value2 = Math.Round(this.Minimum + x * coef, 2);
                Value2 = Math.Max(Value2, Minimum);
                Value2 = Math.Min(Value2, Maximum);
                if (Value2 < this.Value)
                {
                    this.Value2 = this.Value;
                }
            }
        }

        /// <summary>
        /// Any mouse button starts a press, since e.Button is not checked. Taking focus lets the
        /// arrow keys and Escape reach ProcessCmdKey afterwards. A press only grabs a handle under
        /// the cursor; clicking bare track moves nothing.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();

            Point p = PointToClient(Cursor.Position);
            IsPressed = this.GetValueHandleRect(true).Contains(p);
            IsPressed2 = this is StiMultiSlider && this.GetValue2HandleRect(true).Contains(p);
            // Snapshot for Escape and for the change check in OnMouseUp.
            this.originalValue = this.Value;
            this.originalValue2 = this.Value2;

            // When the handles overlap and both are hit, only one may drag. If Value sits at
            // Minimum the first handle cannot move left, so the second is taken; otherwise the
            // first is taken. Example: both at 0 gives the second handle, both at 100 the first.
            if (IsPressed && IsPressed2)
            {
                if (this.Value == this.Minimum)
                {
                    IsPressed = false;
                    return;
                }
                else
                {
                    IsPressed2 = false;
                    return;
                }
            }            
        }

        /// <summary>
        /// Raises ValueChanged when the released handle ends at a different value from the press,
        /// then clears its pressed flag; since OnMouseDown keeps at most one flag set, one release
        /// raises at most one event.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsPressed)
            {
                if (this.Value != this.originalValue)
                {
                    this.OnValueChanged(EventArgs.Empty);
                }

                this.IsPressed = false;
            }

            if (IsPressed2)
            {
                if (this.Value2 != this.originalValue2)
                {
                    this.OnValueChanged(EventArgs.Empty);
                }

                this.IsPressed2 = false;
            }
        }

        #endregion Handle Mouse

        #region Paint

        /// <summary>
        /// Paints in layers: background, track segments, then the handles on top, then the label
        /// and value text. Handles are drawn from the rectangles without border; the outline pen
        /// straddles that edge, so its outer edge roughly lines up with the border-inclusive
        /// rectangles used for hit-testing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(BackColor);

            this.OnPaintTrack(g);
            this.OnPaintHandle(g, this.GetValueHandleRect(), this.IsMouseOver, this.IsPressed);
            if (this is StiMultiSlider)
            {
                this.OnPaintHandle(g, this.GetValue2HandleRect(), this.IsMouseOver2, this.IsPressed2);
            }

            this.OnPaintLabelText(g);
            this.OnPaintValueText(g);
        }

        /// <summary>
        /// Draws the track as separate horizontal lines at the vertical middle of the track
        /// rectangle, each stopping short of the handles. gap is half the outer handle size plus
        /// HandleGap: with ScaledTrackSize 12, ScaledHandleBorderSize 2 and ScaledHandleGap 2 it is
        /// 9, so a handle at X 100 ends the left line at 91 and starts the next at 110. A segment
        /// with no positive length is skipped, so a handle at a track end draws nothing beyond it.
        /// </summary>
        private void OnPaintTrack(Graphics g)
        {
            Rectangle trackRect = this.GetTrackBarRect();

            int trackY = trackRect.Y + trackRect.Height / 2;
            int gap = (this.ScaledTrackSize + this.ScaledHandleBorderSize) / 2 + this.ScaledHandleGap;

            int valuePos = this.GetValuePosition();
            int value2Pos = this.GetValue2Position();

            using (Pen trackPen = new Pen(this.GetTrackColor(), StiScale.I2))
            using (Pen fillPen = new Pen(this.GetFillTrackColor(), StiScale.I2))
            {
                // Two-handle track: three segments whose pens are picked by FillPathMode; None
                // leaves all three in the track color.
                if (this is StiMultiSlider)
                {
                    Pen left = trackPen;
                    Pen center = trackPen;
                    Pen right = trackPen;

                    if (this.FillPathMode == StiSliderFillPathMode.Left)
                        left = fillPen;
                    else if (this.FillPathMode == StiSliderFillPathMode.Between)
                        center = fillPen;
                    else if (this.FillPathMode == StiSliderFillPathMode.Right)
                        right = fillPen;
                    else if (this.FillPathMode == StiSliderFillPathMode.NotBetween)
                        left = right = fillPen;

                    if (valuePos - gap > trackRect.X)
                        g.DrawLine(left, trackRect.X, trackY, valuePos - gap, trackY);
                    // The middle segment appears only when the handles are far enough apart that
                    // their gaps don't meet.
                    if (valuePos + gap + 1 < value2Pos - gap)
                        g.DrawLine(center, valuePos + gap + 1, trackY, value2Pos - gap, trackY);
                    if (value2Pos + gap + 1 < trackRect.Right)
                        g.DrawLine(right, value2Pos + gap + 1, trackY, trackRect.Right, trackY);
                }
                else
                {
                    // Single-handle track: two segments; Between and NotBetween have no effect
                    // here.
                    Pen left = trackPen;
                    Pen right = trackPen;

                    if (this.FillPathMode == StiSliderFillPathMode.Left)
                    {
                        left = fillPen;
                        right = trackPen;
                    }
                    else if (this.FillPathMode == StiSliderFillPathMode.Right)
                    {
                        left = trackPen;
                        right = fillPen;
                    }

                    if (valuePos - gap > trackRect.X)
                        g.DrawLine(left, trackRect.X, trackY, valuePos - gap, trackY);
                    if (valuePos + gap + 1 < trackRect.Right)
                        g.DrawLine(right, valuePos + gap + 1, trackY, trackRect.Right, trackY);
                }
            }
        }

        /// <summary>
        /// The trackRect argument is the handle's bounding box. The smoothing mode is switched for
        /// the round shapes and restored in finally, so the caller's Graphics is left as it was
        /// even if drawing throws.
        /// </summary>
        protected void OnPaintHandle(Graphics g, Rectangle trackRect, bool isMouseOver, bool isPressed)
        {
            SmoothingMode prevMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.HighQuality;

                Color handleColor = this.GetHandleColor(isMouseOver, isPressed);

                using (SolidBrush sb = new SolidBrush(handleColor))
                using (Pen p = new Pen(this.GetHandleBorderColor(isMouseOver, isPressed), this.ScaledHandleBorderSize))
                {
                    // For a non-opaque handle color, StiDrawing.FillEllipse is called with
                    // BackColor on the same rectangle first, so the handle fill blends over the
                    // background instead of over anything drawn beneath.
                    if (handleColor.A != 255)
                    {
                        StiDrawing.FillEllipse(g, BackColor, trackRect);
                    }

                    g.FillEllipse(sb, trackRect);
                    g.DrawEllipse(p, trackRect);
                }
            }
            finally
            {
                g.SmoothingMode = prevMode;
            }
        }

        /// <summary>
        /// With LeftTop or RightTop the label is moved down by StiScale.I6 from the rectangle
        /// GetLabelRect returns; its color follows Enabled through GetLabelColor.
        /// </summary>
        private void OnPaintLabelText(Graphics g)
        {
            var rect = this.GetLabelRect();
            if (this.ValuePlacement == StiSliderValuePlacement.LeftTop || this.ValuePlacement == StiSliderValuePlacement.RightTop)
                rect.Y += StiScale.I6;

            TextRenderer.DrawText(
                g,
                this.Label,
                this.Font,
                rect,
                this.GetLabelColor());
        }

        /// <summary>
        /// Same offset rule as the label, applied to the value text rectangle.
        /// </summary>
        private void OnPaintValueText(Graphics g)
        {
            var rect = this.GetValueTextRect();
            if (this.ValuePlacement == StiSliderValuePlacement.LeftTop || this.ValuePlacement == StiSliderValuePlacement.RightTop)
                rect.Y += StiScale.I6;

            // Only Value is written, rounded to a whole number, even on a StiMultiSlider.
            TextRenderer.DrawText(
                g,
                this.GetValueText(),
                this.Font,
                rect,
                this.GetValueTextColor());
        }

        #endregion
        #region Handle Focus

        /// <summary>
        /// Focus changes repaint because GetHandleBorderColor depends on Focused when HotFocus is
        /// on.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        #endregion

        /// <summary>
        /// Clears the cached value text sizes so the next layout measures again; the Minimum,
        /// Maximum, Value, Value2, TrackSize and ValuePlacement setters call it. Overrides should
        /// keep calling the base so these fields are still reset.
        /// </summary>
        protected virtual void RefreshValueTextWidth()
        {
            this.valueTextSize = Size.Empty;
            this.value2TextSize = Size.Empty;
        }

        /// <summary>
        /// Marks the label size stale; GetLabelRect remeasures it on its next call.
        /// </summary>
        protected void RefreshLabelWidth()
        {
            this.labelSize = Size.Empty;
        }

        /// <summary>
        /// Returns where the label goes, on the side opposite the value text, or Rectangle.Empty
        /// for None or a blank label. Top placements start at y StiScale.I2 and are inset from
        /// their side edge by half the outer handle size; side placements sit flush with the edge
        /// and are centered vertically. Example: Width 200, a 40x15 label and Left placement give X
        /// 160 and Y (Height - 15) / 2.
        /// </summary>
        protected Rectangle GetLabelRect()
        {
            if (this.ValuePlacement == StiSliderValuePlacement.None || string.IsNullOrWhiteSpace(this.Label))
                return Rectangle.Empty;

            if (this.labelSize == Size.Empty)
                this.labelSize = TextRenderer.MeasureText(this.Label, this.Font);

            if (this.ValuePlacement == StiSliderValuePlacement.LeftTop)
                return new Rectangle(
                    this.Width - this.labelSize.Width - (this.ScaledTrackSize + this.ScaledHandleBorderSize) / 2, StiScale.I2,
                    this.labelSize.Width, this.labelSize.Height + StiScale.I2);

            else if (this.ValuePlacement == StiSliderValuePlacement.Left)
                return new Rectangle(
                    this.Width - this.labelSize.Width, (this.Height - this.labelSize.Height) / 2,
                    this.labelSize.Width, this.labelSize.Height);

            else if (this.ValuePlacement == StiSliderValuePlacement.Right)
                return new Rectangle(
                    0, (this.Height - this.labelSize.Height) / 2,
                    this.labelSize.Width, this.labelSize.Height);

            else if (this.ValuePlacement == StiSliderValuePlacement.RightTop)
                return new Rectangle(
                    (this.ScaledTrackSize + this.ScaledHandleBorderSize) / 2, StiScale.I2,
                    this.labelSize.Width, this.labelSize.Height + StiScale.I2);

            // Reached only for a ValuePlacement outside the declared values.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns the value text box, or Rectangle.Empty for None. The width is the wider of the
        /// rounded Minimum and Maximum texts, so the box keeps one size while Value moves: with
        /// range 0..100 it is the width of "100". The height comes from Minimum's text, and the
        /// placement mirrors GetLabelRect on the opposite side.
        /// </summary>
        protected Rectangle GetValueTextRect()
        {
            if (this.ValuePlacement == StiSliderValuePlacement.None)
                return Rectangle.Empty;

            if (this.valueTextSize == Size.Empty)
            {
                var sizeMin = TextRenderer.MeasureText(Math.Round(this.Minimum, 0).ToString(), this.Font);
                var sizeMax = TextRenderer.MeasureText(Math.Round(this.Maximum, 0).ToString(), this.Font);
                this.valueTextSize = new Size(Math.Max(sizeMin.Width, sizeMax.Width), sizeMin.Height);
            }

            if (this.ValuePlacement == StiSliderValuePlacement.RightTop)
                return new Rectangle(
                    this.Width - this.valueTextSize.Width - (this.ScaledTrackSize + this.ScaledHandleBorderSize) / 2, StiScale.I2,
                    this.valueTextSize.Width, this.valueTextSize.Height + StiScale.I2);

            else if (this.ValuePlacement == StiSliderValuePlacement.Right)
                return new Rectangle(
                    this.Width - this.valueTextSize.Width, (this.Height - this.valueTextSize.Height) / 2,
                    this.valueTextSize.Width, this.valueTextSize.Height);

            else if (this.ValuePlacement == StiSliderValuePlacement.Left)
                return new Rectangle(
                    0, (this.Height - this.valueTextSize.Height) / 2,
                    this.valueTextSize.Width, this.valueTextSize.Height);

            else if (this.ValuePlacement == StiSliderValuePlacement.LeftTop)
                return new Rectangle(
                    (this.ScaledTrackSize + this.ScaledHandleBorderSize) / 2, StiScale.I2,
                    this.valueTextSize.Width, this.valueTextSize.Height + StiScale.I2);

            return Rectangle.Empty;
        }

        /// <summary>
        /// Math.Round on a decimal with no MidpointRounding rounds halves to even: 50.5 shows as 50
        /// and 51.5 as 52. Dragged values carry two decimals, and this is where they lose them for
        /// display.
        /// </summary>
        protected string GetValueText()
        {
            return $"{Math.Round(Value, 0)}";
        }

        protected string GetValue2Text()
        {
            return Math.Round(Value2, 0).ToString();
        }

        /// <summary>
        /// Area left for the slider after the texts. For top placements the track area starts below
        /// the value text height; for side placements X moves past whichever text is on the left
        /// and the width loses both text widths. Example: Right placement, Width 200, label 40 wide
        /// and value text 30 wide give X 40 and Width 130; None keeps the whole client rectangle.
        /// Overriding it moves the track, handles and hit-testing together, since GetTrackBarRect
        /// builds on it.
        /// </summary>
        protected virtual Rectangle GetFullRect()
        {
            Rectangle rect = this.ClientRectangle;
            var labelRect = this.GetLabelRect();
            var valueRect = this.GetValueTextRect();

            if (this.ValuePlacement == StiSliderValuePlacement.LeftTop || this.ValuePlacement == StiSliderValuePlacement.RightTop)
            {
                rect.Y = valueRect.Height;
                rect.Height -= valueRect.Height;
            }
            else
            {
                if (this.ValuePlacement == StiSliderValuePlacement.Left)
                    rect.X += valueRect.Width;
                else
                    rect.X += labelRect.Width;

                rect.Width -= (labelRect.Width + valueRect.Width);
            }

            return rect;
        }

        /// <summary>
        /// Square of side ScaledTrackSize, plus ScaledHandleBorderSize when includeBorder is true,
        /// centered on the value position and on the track rectangle's vertical middle. Example:
        /// size 12, border 2, position 100 and a track at Y 20 with height 30 give 14x14 at (93,
        /// 28) with the border, or 12x12 at (94, 29) without.
        /// </summary>
        protected Rectangle GetValueHandleRect(bool includeBorder = false)
        {
            Rectangle trackRect = this.GetTrackBarRect();
            int pos = GetValuePosition();
            int border = includeBorder ? this.ScaledHandleBorderSize : 0;

            return new Rectangle(
                pos - (this.ScaledTrackSize + border) / 2,
                trackRect.Y + (trackRect.Height - this.ScaledTrackSize - border) / 2,
                this.ScaledTrackSize + border,
                this.ScaledTrackSize + border);
        }

        /// <summary>
        /// Same geometry for Value2's handle.
        /// </summary>
        protected Rectangle GetValue2HandleRect(bool includeBorder = false)
        {
            Rectangle trackRect = this.GetTrackBarRect();
            int pos = GetValue2Position();
            int border = includeBorder ? this.ScaledHandleBorderSize : 0;

            return new Rectangle(
                pos - (this.ScaledTrackSize + border) / 2,
                trackRect.Y + (trackRect.Height - this.ScaledTrackSize - border) / 2,
                this.ScaledTrackSize + border,
                this.ScaledTrackSize + border);
        }

        /// <summary>
        /// Maps Value linearly onto the track and truncates to an int: with the track at X 10,
        /// width 200, range 0..100 and Value 50 it returns 110. Equal Minimum and Maximum return
        /// the track start instead of dividing by zero. A Value outside the range lands outside the
        /// track, since nothing here clamps it.
        /// </summary>
        protected int GetValuePosition()
        {
            Rectangle trackRect = this.GetTrackBarRect();
            if (Maximum == Minimum)
                return trackRect.X;
            return (int)(
                trackRect.X +
                (Value - Minimum) / (Maximum - Minimum) *
                trackRect.Width);

        }

        /// <summary>
        /// Same mapping for Value2.
        /// </summary>
        protected int GetValue2Position()
        {
            Rectangle trackRect = this.GetTrackBarRect();
            if (Maximum == Minimum)
                return trackRect.X;
            return (int)(
                trackRect.X +
                (Value2 - Minimum) / (Maximum - Minimum) *
                trackRect.Width);
        }

        /// <summary>
        /// Narrows the full area so a handle at Minimum or Maximum stays inside it: the left edge
        /// moves in by about half the outer handle size plus StiScale.I1, and the width shrinks by
        /// ScaledTrackSize + ScaledHandleBorderSize + StiScale.I2. The height is kept so handles
        /// center vertically in it.
        /// </summary>
        protected Rectangle GetTrackBarRect()
        {
            Rectangle rect = this.GetFullRect();
            return new Rectangle(
                rect.X + this.ScaledTrackSize / 2 + this.ScaledHandleBorderSize / 2 + StiScale.I1,
                rect.Y,
                rect.Width - this.ScaledTrackSize - this.ScaledHandleBorderSize - StiScale.I2,
                rect.Height);
        }

        /// <summary>
        /// Picks the fill color by precedence: disabled, then pressed (HandleColor through
        /// StiColorUtils.Dark with 50), then hover (StiColorUtils.Light with 50), then plain
        /// HandleColor.
        /// </summary>
        protected Color GetHandleColor(bool isMouseOver, bool isPressed)
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            else if (isPressed)
            {
                return StiColorUtils.Dark(this.HandleColor, 50);
            }
            else if (isMouseOver)
            {
                return StiColorUtils.Light(this.HandleColor, 50);
            }

            return this.HandleColor;
        }

        /// <summary>
        /// Same precedence for the outline, with one more step before the plain color: a focused
        /// slider with HotFocus uses StiUX.Accent. Hover and press win over the accent.
        /// </summary>
        protected Color GetHandleBorderColor(bool isMouseOver, bool isPressed)
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            else if (isPressed)
            {
                return StiColorUtils.Dark(this.HandleBorderColor, 50);
            }
            else if (isMouseOver)
            {
                return StiColorUtils.Light(this.HandleBorderColor, 50);
            }
            else if (this.Focused && this.HotFocus)
            {
                return StiUX.Accent;
            }

            return this.HandleBorderColor;
        }

        /// <summary>
        /// This and the following color getters return DisabledColor for a disabled control, so one
        /// property greys out the track, fill, label and value text together.
        /// </summary>
        protected Color GetTrackColor()
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            return this.TrackColor;
        }

        protected Color GetLabelColor()
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            return this.LabelColor;
        }

        protected Color GetFillTrackColor()
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            return this.TrackFillColor;
        }

        protected Color GetValueTextColor()
        {
            if (!this.Enabled)
            {
                return this.DisabledColor;
            }
            return this.ValueColor;
        }

        #region Constructors

        /// <summary>
        /// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer routes all drawing through
        /// OnPaint into a back buffer, and OnPaint clears the background itself. Selectable lets
        /// the control take focus, which OnMouseDown and the keyboard handling rely on.
        /// </summary>
        public StiSlider()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, true);

            this.BackColor = StiUX.Background;
        }

        #endregion
    }
}
