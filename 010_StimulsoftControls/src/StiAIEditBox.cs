/*
 * An edit box that can draw a button strip on its right edge with a pulsing icon, and raises
 * ButtonClick when a click lands on that strip. The mouse handlers keep the hover and pressed
 * flags in step with the cursor, and each flag change repaints, so OnPaint draws the button in its
 * current state between the content and the border. A timer advances a phase value every 30
 * milliseconds and repaints, but it runs only while the button is shown and the control is visible
 * and enabled. GetContentRect narrows the text area by the button strip whenever the button is
 * shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiAIEditBox : StiEditBase
    {
        private int SparkleIconSize => StiScale.I(13);
        /// <summary>
        /// Phase in radians fed to Math.Sin in PaintButton; each tick adds 0.07, so one full cycle
        /// takes about 90 ticks, roughly 2.7 seconds at the 30 ms interval.
        /// </summary>
        private float iconPulse = 0f;
        private readonly Timer iconTimer;

        /// <summary>
        /// An explicit ControlTheme wins; without one, the shared StiUX setting picks the icon
        /// palette.
        /// </summary>
        private bool IsDarkTheme => ControlTheme.HasValue
            ? ControlTheme.Value == StiControlTheme.Dark
            : StiUX.IsDark;

        private bool isButtonPressed = false;
        /// <summary>
        /// Repaints only when the value really changes, so repeated mouse events with the same
        /// state cause no extra redraws.
        /// </summary>
        protected bool IsButtonPressed
        {
            get
            {
                return isButtonPressed;
            }
            set
            {
                if (isButtonPressed != value)
                {
                    isButtonPressed = value;
                    Invalidate();
                }
            }
        }

        private bool isMouseOverButton = false;
        protected virtual bool IsMouseOverButton
        {
            get
            {
                return isMouseOverButton;
            }
            set
            {
                if (isMouseOverButton != value)
                {
                    isMouseOverButton = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When false, hover is neither highlighted nor able to raise ButtonClick, though a press
        /// still sets IsButtonPressed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsButtonClickable { get; set; } = true;

        /// <summary>
        /// Hides the inner text box while the control is disabled, whatever TextBoxVisible says.
        /// </summary>
        protected override bool GetTextBoxVisibility()
        {
            return Enabled && TextBoxVisible;
        }

        private bool GetIsMouseOverButton()
        {
            // Reads the live cursor position instead of an event location, so it also works from
            // OnMouseEnter, which carries no coordinates.
            return GetButtonRect().Contains(PointToClient(Cursor.Position));
        }

        /// <summary>
        /// The strip sits one pixel in from the right edge and one from the top and bottom; with
        /// Width 100 and a button width of 20 it spans X 79 to 98.
        /// </summary>
        public virtual Rectangle GetButtonRect()
        {
            return new Rectangle(
                Width - StiUX.DefaultDropDownButtonWidth - 1,
                1,
                StiUX.DefaultDropDownButtonWidth,
                Height - 2);
        }

        public override Rectangle GetContentRect()
        {
            var rect = (BorderStyle == System.Windows.Forms.BorderStyle.None
                ? new Rectangle(0, 0, Width, Height)
                : new Rectangle(
                    StiScaleUI.I2,
                    StiScaleUI.I2,
                    Width - StiScaleUI.I4,
                    Height - StiScaleUI.I4));

            var buttonRect = GetButtonRect();
            buttonRect.Width += StiScaleUI.I2;

            // When the button is shown, its strip plus a 2-unit gap is removed from the right, so the inner text box
            // never overlaps the button even though GetButtonRect ignores the border inset.
            if (ShowButton)
                rect.Width -= buttonRect.Width;

            return rect;
        }

        /// <summary>
        /// Centers the icon in the strip and drives its two scale factors from sines of opposite
        /// sign, so one part grows while the other shrinks: at phase π/2, scale1 is 1.08 and scale2
        /// is 0.85. A disabled control draws both at 1, with no pulse.
        /// </summary>
        protected virtual void PaintButton(Graphics g, Rectangle buttonRect, bool isMouseOverButton, bool isButtonPressed)
        {
            var buttonColor = GetButtonBackground(isMouseOverButton, isButtonPressed);
            StiDrawing.FillRectangle(g, buttonColor, buttonRect);

            var iconSize = SparkleIconSize;
            var x = buttonRect.X + (buttonRect.Width - iconSize) / 2;
            var y = buttonRect.Y + (buttonRect.Height - iconSize) / 2 - StiScale.I1;

            var scale1 = Enabled ? 1f + 0.08f * (float)Math.Sin(iconPulse) : 1f;
            var scale2 = Enabled ? 1f + 0.15f * (float)Math.Sin(-iconPulse) : 1f;

            StiAskAIDrawer.DrawIcon(g, x, y, iconSize, scale1, scale2, IsDarkTheme, Enabled);
        }

        public override Color GetForeground()
        {
            if (!IsEnabled)
                return StiUX.GetInputForegroundDisabled(ControlTheme);

            return ForeColor;
        }

        /// <summary>
        /// Called on every change of ShowButton, Visible and Enabled. The constructor does not call
        /// it, so the timer first runs after one of these changes.
        /// </summary>
        private void UpdateTimerState()
        {
            if (ShowButton && Visible && Enabled)
                iconTimer.Start();
            else
                iconTimer.Stop();
        }

        [Category("Stimulsoft")]
        public event EventHandler ButtonClick;

        protected virtual void OnButtonClick(EventArgs e)
        {
            ButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// Lets outside code raise ButtonClick as though the strip had been clicked, still going
        /// through the overridable OnButtonClick.
        /// </summary>
        public void InvokeButtonClick(EventArgs e)
        {
            OnButtonClick(e);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            // The border is painted last, so it stays on top of the button strip.
            PaintBackground(g);
            PaintContent(p);

            if (ShowButton)
            {
                var buttonRect = GetButtonRect();
                PaintButton(g, buttonRect, IsMouseOverButton && IsButtonClickable, IsButtonPressed);
            }

            PaintBorder(g);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Uses the hover flag at click time, not the pressed flag, so a press that ends over
            // the strip counts.
            if (ShowButton && IsMouseOverButton && IsButtonClickable)
                OnButtonClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only left presses count; a press on the strip marks it pressed and focuses the
            // control, while a press elsewhere clears the pressed state.
            if ((e.Button & MouseButtons.Left) > 0)
            {
                if (ShowButton)
                {
                    IsButtonPressed = IsMouseOverButton;
                    if (IsMouseOverButton)
                        Focus();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (ShowButton)
            {
                // Releasing the left button clears the pressed look even if the cursor has left
                // the strip.
                if (IsButtonPressed && ((e.Button & MouseButtons.Left) > 0))
                    IsButtonPressed = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (ShowButton)
                IsMouseOverButton = GetIsMouseOverButton();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving the control drops both hover and pressed states, so the button does not stay
            // highlighted.
            if (ShowButton)
            {
                IsMouseOverButton = false;
                IsButtonPressed = false;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (ShowButton)
                IsMouseOverButton = GetIsMouseOverButton();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UpdateTimerState();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateTimerState();
        }

        private void IconTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                iconPulse += 0.07f;
                Invalidate();
            }
            catch 
            { 
            }
        }

        private bool showButton = false;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ShowButton
        {
            get
            {
                return showButton;
            }
            set
            {
                if (showButton != value)
                {
                    // SetInputLocation runs after the field changes because GetContentRect reads
                    // ShowButton when it sizes the text area.
                    showButton = value;
                    SetInputLocation();
                    UpdateTimerState();
                    Invalidate();
                }
            }
        }
        public StiAIEditBox()
            : base()
        {
            // A new Windows Forms timer starts out stopped; UpdateTimerState decides when it runs.
            iconTimer = new Timer { Interval = 30 };
            iconTimer.Tick += IconTimer_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is unhooked, stopped and disposed before the base control is torn down, so
            // no later tick can request a repaint.
            if (disposing)
            {
                iconTimer.Tick -= IconTimer_Tick;
                iconTimer.Stop();
                iconTimer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
