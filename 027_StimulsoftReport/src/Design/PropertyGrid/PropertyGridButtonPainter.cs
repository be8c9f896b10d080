/*
 * Custom-paints a WinForms button in the property grid by subclassing its window handle. The
 * button's own painting runs first, and then a flat background, a one-pixel border and either dots
 * or a down arrow are drawn over it. The button's mouse and state events update two flags and
 * request a repaint, so the next WM_PAINT picks the matching background. The handle is attached
 * when it is created, or in the constructor if it already exists, and released when destroyed or
 * on Dispose, which also unhooks every event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.PropertyGrid
{
    internal class PropertyGridButtonPainter : NativeWindow, IDisposable
    {
        #region Methods
        private void Button_HandleCreated(object sender, EventArgs e)
        {
            // A control can recreate its handle, so reattaching here keeps custom painting alive
            // after recreation.
            this.AssignHandle(this.button.Handle);
        }

        private void Button_HandleDestroyed(object sender, EventArgs e)
        {
            this.ReleaseHandle();
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            this.isMouseOver = true;
            this.Invalidate();
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            this.isMouseOver = false;
            // Pressed is cleared too, so after leaving, the button paints with the normal or
            // disabled color.
            this.isMouseDown = false;
            this.Invalidate();
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            // Only left presses show the pressed color, while MouseUp clears the flag for any
            // button.
            if (e.Button != MouseButtons.Left)
                return;

            this.isMouseDown = true;
            this.Invalidate();
        }

        private void Button_MouseUp(object sender, MouseEventArgs e)
        {
            this.isMouseDown = false;
            this.Invalidate();
        }

        private void Button_Changed(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void WndProc(ref Message m)
        {
            // Base processing runs first so the control's default paint is finished before the
            // custom drawing covers it; in the reverse order the default paint would overwrite it.
            base.WndProc(ref m);

            if (m.Msg == WM_PAINT || m.Msg == WM_PRINTCLIENT)
                this.PaintButton();
        }

        public void Invalidate()
        {
            // This does nothing once Dispose has nulled the button or the control is disposed, so
            // late events are harmless.
            if (this.button == null || this.button.IsDisposed)
                return;

            this.button.Invalidate();
        }

        private void PaintButton()
        {
            // Without a live handle or with a zero or negative size there is nothing to draw into.
            if (this.button == null || this.button.IsDisposed || !this.button.IsHandleCreated ||
                this.button.Width <= 0 || this.button.Height <= 0)
                return;

            using (var g = Graphics.FromHwnd(this.button.Handle))
            {
                var rect = new Rectangle(0, 0, this.button.Width, this.button.Height);
                var bgColor = GetBackground();
                var borderColor = this.button.Enabled ? StiUX.ButtonBorder : StiUX.ButtonBorderDisabled;

                // The parent's color fills any pixels the path leaves uncovered; with no parent
                // the button background is used instead.
                StiDrawing.FillRectangle(g, this.button.Parent?.BackColor ?? bgColor, rect);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var path = StiRoundedRectangleCreator.Create(rect, new StiCornerRadius(0), 1))
                {
                    StiDrawing.FillPath(g, bgColor, path);
                    StiDrawing.DrawPath(g, borderColor, path, 1);
                }

                // Inset by one pixel at the left and top, so a 20x18 button gives a symbol area of
                // (1,1,19,17).
                var symbolRect = new Rectangle(1, 1, this.button.Width - 1, this.button.Height - 1);

                switch (this.paintStyle)
                {
                    case PropertyGridButtonPaintStyle.Dots:
                        StiButtonHelper.DrawDots(g, symbolRect, this.button.Enabled);
                        break;

                    default:
                        StiButtonHelper.DrawDownArrow(g, symbolRect, this.button.Enabled);
                        break;
                }
            }
        }

        private Color GetBackground()
        {
            // Checks run in priority order: disabled, then pressed, then hover, then normal. A
            // disabled button under the mouse still gets the disabled color.
            if (!this.button.Enabled)
                return StiUX.ButtonBackgroundDisabled;

            if (this.isMouseDown)
                return StiUX.ButtonBackgroundPressed;

            if (this.isMouseOver)
                return StiUX.ButtonBackgroundMouseOver;

            return StiUX.ButtonBackground;
        }

        public void Dispose()
        {
            if (this.button != null)
            {
                this.button.HandleCreated -= this.Button_HandleCreated;
                this.button.HandleDestroyed -= this.Button_HandleDestroyed;
                this.button.MouseEnter -= this.Button_MouseEnter;
                this.button.MouseLeave -= this.Button_MouseLeave;
                this.button.MouseDown -= this.Button_MouseDown;
                this.button.MouseUp -= this.Button_MouseUp;
                this.button.EnabledChanged -= this.Button_Changed;
                this.button.VisibleChanged -= this.Button_Changed;
                this.button.SizeChanged -= this.Button_Changed;
            }

            // The handle is released after the events are unhooked, and the nulled button turns
            // later Invalidate calls into no-ops.
            this.ReleaseHandle();
            this.button = null;
        }
        #endregion

        #region Constructors
        public PropertyGridButtonPainter(Control button, PropertyGridButtonPaintStyle paintStyle)
        {
            this.button = button;
            this.paintStyle = paintStyle;

            button.HandleCreated += this.Button_HandleCreated;
            button.HandleDestroyed += this.Button_HandleDestroyed;
            button.MouseEnter += this.Button_MouseEnter;
            button.MouseLeave += this.Button_MouseLeave;
            button.MouseDown += this.Button_MouseDown;
            button.MouseUp += this.Button_MouseUp;
            button.EnabledChanged += this.Button_Changed;
            button.VisibleChanged += this.Button_Changed;
            button.SizeChanged += this.Button_Changed;

            // HandleCreated will not fire for a handle that already exists, so it is attached
            // right away.
            if (button.IsHandleCreated)
                this.AssignHandle(button.Handle);
        }
        #endregion

        #region Fields
        private Control button;
        private PropertyGridButtonPaintStyle paintStyle;
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave; it is read only by GetBackground.
        /// </summary>
        private bool isMouseOver;
        private bool isMouseDown;

        private const int WM_PAINT = 0x000F;
        private const int WM_PRINTCLIENT = 0x0318;
        #endregion
    }
}
