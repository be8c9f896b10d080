/*
 * Paints a caption-style button by hand. Hover and press state choose the background and glyph
 * colour, and ButtonType chooses whether a close, minimize or maximize glyph is drawn. The
 * constructor subscribes four mouse handlers that update the private isEnter and isPressed flags
 * and call Invalidate, so each state change leads to a repaint through OnPaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Help
{
    [ToolboxItem(false)]
    internal sealed class StiHelpButton : Button
    {
        #region Enums
        /// <summary>
        /// Selects the glyph OnPaint draws; a new button shows Close because that is the enum's
        /// zero member.
        /// </summary>
        public enum StiHelpButtonType
        {
            Close,
            Minimize,
            Maximize
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by the owning code and never by the mouse handlers; only the Maximize branch reads
        /// it, drawing two overlapping outlines when true instead of one.
        /// </summary>
        public bool PressedState { get; set; }

        public StiHelpButtonType ButtonType { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// base.OnPaint is not called, so the Button's own face and text are never drawn. All
        /// drawing uses fixed pixel offsets, so the glyphs neither scale nor centre with the
        /// control's size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            var graph = pevent.Graphics;

            global::System.Drawing.Color color;
            // Pressed is checked before hover, so holding the mouse down inside the button shows
            // the pressed fill even though isEnter is also true.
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
                if (this.ButtonType == StiHelpButtonType.Close)
                {
                    using (global::System.Drawing.Pen pen = new global::System.Drawing.Pen(color, 2f))
                    {
                        // The two diagonals cross to form an X, and the 3x4 fill below fills out
                        // its centre.
                        graph.DrawLine(pen, 10, 6, 19, 15);
                        graph.DrawLine(pen, 10, 15, 19, 6);
                    }

                    graph.FillRectangle(brush, 14, 9, 3, 4);
                }
                else if (this.ButtonType == StiHelpButtonType.Maximize)
                {
                    using (global::System.Drawing.Pen pen = new global::System.Drawing.Pen(color))
                    {
                        if (this.PressedState)
                        {
                            graph.DrawLine(pen, 19, 13, 20, 13);
                            graph.DrawLine(pen, 20, 8, 20, 13);

                            graph.DrawLine(pen, 12, 8, 12, 9);
                            graph.FillRectangle(brush, 12, 6, 9, 2);

                            graph.DrawRectangle(pen, 10, 9, 8, 7);
                            graph.FillRectangle(brush, 10, 9, 8, 2);
                        }
                        else
                        {
                            graph.DrawRectangle(pen, 10, 6, 10, 10);
                            graph.FillRectangle(brush, 10, 6, 10, 3);
                        }
                    }
                }
                else
                {
                    // Any ButtonType other than Close or Maximize reaches this branch, so Minimize
                    // is drawn as a single 9x2 bar.
                    graph.FillRectangle(brush, 10, 12, 9, 2);
                }
            }
        }
        #endregion

        #region Handlers
        private void ThisMouseUp(object sender, MouseEventArgs e)
        {
            // Repaints only if a press is still recorded, because MouseLeave may already have
            // cleared it.
            if (this.isPressed)
            {
                this.isPressed = false;
                this.Invalidate();
            }
        }

        private void ThisMouseDown(object sender, MouseEventArgs e)
        {
            this.isPressed = true;
            this.Invalidate();
        }

        private void ThisMouseLeave(object sender, EventArgs e)
        {
            // Clearing isPressed here means dragging out of the button drops the pressed look, and
            // the later MouseUp then skips its repaint.
            this.isEnter = false;
            this.isPressed = false;
            this.Invalidate();
        }

        private void ThisMouseEnter(object sender, EventArgs e)
        {
            this.isEnter = true;
            this.Invalidate();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Transient mouse state, separate from PressedState; the handlers set these flags and
        /// OnPaint reads them.
        /// </summary>
        private bool isEnter, isPressed;
        #endregion

        #region Ctor
        public StiHelpButton()
        {
            this.MouseEnter += this.ThisMouseEnter;
            this.MouseLeave += this.ThisMouseLeave;
            this.MouseDown += this.ThisMouseDown;
            this.MouseUp += this.ThisMouseUp;
        }
        #endregion
    }
}
