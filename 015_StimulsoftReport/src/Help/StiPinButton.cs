/*
 * Paints a pin toggle button by hand. Hover and press state pick the background and glyph colour,
 * and PressedState picks which of two pin glyphs is drawn. Four mouse handlers, subscribed in the
 * constructor, update the private isEnter and isPressed flags and call Invalidate, so each change
 * appears on the next OnPaint.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Help
{
    [ToolboxItem(false)]
    internal sealed class StiPinButton : Button
    {
        #region Properties
        /// <summary>
        /// An owner-controlled toggle that only selects the glyph; the mouse handlers never change
        /// it, so clicking alone does not flip the drawing.
        /// </summary>
        public bool PressedState { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// base.OnPaint is skipped, so no Button text or face appears, and the glyph coordinates
        /// are fixed pixels that ignore the control's size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            var graph = pevent.Graphics;

            global::System.Drawing.Color color;
            // Pressed outranks hover, so a held click keeps the pressed fill while the pointer
            // stays inside.
            if (this.isPressed)
            {
                using (global::System.Drawing.Brush brush = new global::System.Drawing.SolidBrush(global::System.Drawing.Color.FromArgb(163, 189, 227)))
                {
                    graph.FillRectangle(brush, this.ClientRectangle);
                }

                color = global::System.Drawing.Color.FromArgb(25, 71, 138);
            }
            else if (this.isEnter)
            {
                using (global::System.Drawing.Brush brush = new global::System.Drawing.SolidBrush(global::System.Drawing.Color.FromArgb(213, 225, 242)))
                {
                    graph.FillRectangle(brush, this.ClientRectangle);
                }

                color = global::System.Drawing.Color.FromArgb(25, 71, 138);
            }
            else
            {
                graph.FillRectangle(global::System.Drawing.Brushes.White, this.ClientRectangle);
                color = global::System.Drawing.Color.FromArgb(119, 119, 119);
            }
            
            using (global::System.Drawing.Brush brush = new global::System.Drawing.SolidBrush(color))
            {
                // When true, the parts are stacked vertically, with horizontal lines across the
                // top and the narrow 2x4 part at the bottom. When false, the same kinds of parts
                // are laid out horizontally, with the narrow 4x2 part pointing left.
                if (this.PressedState)
                {
                    graph.FillRectangle(brush, 12, 7, 4, 3);
                    graph.FillRectangle(brush, 13, 12, 2, 4);

                    using (var pen = new global::System.Drawing.Pen(color))
                    {
                        graph.DrawLine(pen, 11, 6, 16, 6);
                        graph.DrawLine(pen, 11, 10, 16, 10);
                        graph.DrawLine(pen, 10, 11, 17, 11);
                    }
                }
                else
                {
                    graph.FillRectangle(brush, 9, 10, 4, 2);
                    graph.FillRectangle(brush, 15, 9, 3, 4);
                    using (var pen = new global::System.Drawing.Pen(color))
                    {
                        graph.DrawLine(pen, 13, 7, 13, 14);
                        graph.DrawLine(pen, 14, 8, 14, 13);
                        graph.DrawLine(pen, 18, 8, 18, 13);
                    }
                }
            }
        }
        #endregion

        #region Handlers
        private void ThisMouseUp(object sender, MouseEventArgs e)
        {
            // Repaints only if a press is still recorded, since MouseLeave may already have
            // cleared it.
            if (this.isPressed)
            {
                this.isPressed = false;
                this.Invalidate();
            }
        }

        private void ThisMouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button sets the pressed look because e.Button is not checked.
            this.isPressed = true;
            this.Invalidate();
        }

        private void ThisMouseLeave(object sender, global::System.EventArgs e)
        {
            // Dropping isPressed on leave cancels the pressed look when the pointer is dragged out
            // of the button.
            this.isEnter = false;
            this.isPressed = false;
            this.Invalidate();
        }

        private void ThisMouseEnter(object sender, global::System.EventArgs e)
        {
            this.isEnter = true;
            this.Invalidate();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Transient mouse state, independent of PressedState and read only by OnPaint.
        /// </summary>
        private bool isEnter, isPressed;
        #endregion

        #region Ctor
        public StiPinButton()
        {
            this.MouseEnter += this.ThisMouseEnter;
            this.MouseLeave += this.ThisMouseLeave;
            this.MouseDown += this.ThisMouseDown;
            this.MouseUp += this.ThisMouseUp;
        }
        #endregion
    }
}
