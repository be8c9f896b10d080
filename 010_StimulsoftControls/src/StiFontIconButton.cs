/*
 * A radio button whose whole look comes from its own OnPaint. It fills the client area with the
 * theme's item background, then DrawButton adds a hover or selected fill and centres the text. The
 * mouse-enter, mouse-leave and press overrides update flags and call Invalidate, and focus changes
 * also call Invalidate, so each repaint reads the current flags together with Checked. A change of
 * ControlTheme also schedules a repaint, and the constructor takes the text colour from the theme
 * once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiFontIconButton : RadioButton,
        IStiControlTheme
    {
        #region Fields
        protected bool isMouseOver = false;
        protected bool isPressed = false;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                // Repaints only when the value actually changes, so assigning the same theme again
                // does nothing.
                if (controlTheme != value)
                {
                    controlTheme = value;
                    Invalidate();
                }
            }
        }
        private StiControlTheme? controlTheme = null;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return controlAccentColor;
            }
            set
            {
                if (controlAccentColor != value)
                {
                    controlAccentColor = value;
                    Invalidate();
                }
            }
        }
        private Color? controlAccentColor = null;
        #endregion

        #region Methods
        /// <summary>
        /// Hover takes precedence over checked, so a checked button under the mouse gets the
        /// mouse-over fill, not the selected one. With neither state, no extra fill is drawn and
        /// the background from OnPaint shows through. The text is centred both ways in a rectangle
        /// of rect's size placed at the origin.
        /// </summary>
        public void DrawButton(Graphics g, Rectangle rect, string text, Font font, Color foreColor, bool isMouseOver, bool isChecked)
        {
            if (isMouseOver)
                StiDrawing.FillRectangle(g, StiUX.GetItemBackgroundMouseOver(ControlTheme), rect);

            else if (isChecked)
                StiDrawing.FillRectangle(g, StiUX.GetItemBackgroundSelected(ControlTheme), rect);

            using (var sb = new SolidBrush(foreColor))
            using (var stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                g.DrawString(text, font, sb, new Rectangle(0, 0, rect.Width, rect.Height), stringFormat);
            }
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs p)
        {
            // The paint rectangle covers the full control from (0,0), so it matches the
            // origin-based text box that DrawButton uses.
            var rect = new Rectangle(0, 0, this.Width, this.Height);
            var g = p.Graphics;

            // Background
            StiDrawing.FillRectangle(g, StiUX.GetItemBackground(ControlTheme), rect);

            // Content
            DrawButton(g, rect, Text, Font, ForeColor, isMouseOver, Checked);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        #region Mouse events
        /// <summary>
        /// isMouseOver is the flag that OnPaint passes to DrawButton, and Invalidate schedules the
        /// repaint that reads it.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // HasFlag accepts any button set that includes the left button, so right or middle
            // clicks alone leave isPressed unchanged.
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                isPressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button.HasFlag(MouseButtons.Left))
            {
                isPressed = false;
                Invalidate();
            }
        }
        #endregion

        #region Event Handlers
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            // Re-initialises the StiColors palette once the base handler has processed the system
            // colour change.
            StiColors.InitColors();
        }
        #endregion

        #region Constructors
        public StiFontIconButton()
        {
            // The theme is still null here, so the fore colour is StiUX's value for a null theme.
            // Setting ControlTheme later does not update ForeColor.
            ForeColor = StiUX.GetInputForeground(ControlTheme);
        }
        #endregion
    }
}
