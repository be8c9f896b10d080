/*
 * Provides a borderless, focusable panel that can paint a one-pixel separator along its bottom or
 * right edge. IsHorizontal picks the edge and DrawLine turns the line on or off. Changing either
 * one invalidates the panel so that OnPaint redraws it. The separator color comes from the current
 * ControlTheme through StiUX.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer
{
    [ToolboxItem(false)]
    public class StiParametersPanel : Panel, IStiControlTheme, IStiVisualThemeControl
    {
        #region IStiControlTheme
        private StiControlTheme? controlTheme;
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
                // Only a different value is stored and refreshed, so assigning the current theme
                // again does nothing.
                if (controlTheme != value)
                {
                    controlTheme = value;

                    RefreshThemeColors();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor { get; set; }

        public void RefreshThemeColors()
        {

        }
        #endregion

        #region Properties
        private bool isHorizontal = false;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHorizontal
        {
            get
            {
                return isHorizontal;
            }
            set
            {
                // Invalidating repaints the panel so the separator moves to the edge that matches
                // the new orientation.
                if (isHorizontal != value)
                {
                    isHorizontal = value;
                    this.Invalidate();
                }
            }
        }

        private bool drawLine = true;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DrawLine
        {
            get
            {
                return drawLine;
            }
            set
            {
                // Invalidating lets OnPaint add or remove the separator right away.
                if (drawLine != value)
                {
                    drawLine = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The color is looked up from ControlTheme on every paint, and the theme may be null
            // when none is assigned.
            var clr = StiUX.GetSeparator(this.ControlTheme);

            if (this.drawLine)
            {
                if (this.IsHorizontal)
                {
                    // The line runs along the bottom pixel row. With Height 40 and Width 200, it
                    // goes from (0,39) to (199,39), inside the client area.
                    StiDrawing.DrawLine(e.Graphics, clr, 0d, (double)(this.Height - 1), (double)(this.Width - 1), (double)(this.Height - 1));
                }
                else
                {
                    // The line runs down the rightmost pixel column, at x = Width - 1, from top to
                    // bottom.
                    StiDrawing.DrawLine(e.Graphics, clr, (double)(this.Width - 1), 0d, (double)(this.Width - 1), (double)(this.Height - 1));
                }
            }
        }

        public StiParametersPanel()
            : base()
        {
            this.BorderStyle = BorderStyle.None;
            // Selectable lets the panel take focus, and the two paint styles double-buffer drawing
            // so the separator does not flicker on redraw.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
