/*
 * An owner-drawn three-state check box that paints its own background, check glyph and text from a
 * color collection. It switches to the hot colors whenever the cursor is inside its bounds. Every
 * mouse move, enter and leave only invalidates the control, and the hot state is read again from
 * the cursor position on each paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    #region StiTreeStateCheckBox

    [ToolboxItem(false)]
    public class StiTreeStateCheckBox : CheckBox
    {
        #region Fields

        /// <summary>
        /// Backing field for Colors; it is created in the constructor, so it is set before the
        /// first paint.
        /// </summary>
        private StiControlColorCollection colors;

        #endregion

        #region Properties
        /// <summary>
        /// The setter links the collection back to this control and repaints. The value must not be
        /// null, because its Control is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => colors;
            set
            {
                if (value != colors)
                {
                    colors = value;
                    colors.Control = this;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Computed from the real cursor position on each call rather than tracked from events, so
        /// it stays right during any repaint.
        /// </summary>
        private bool IsHot =>
            new Rectangle(0, 0, Width, Height).Contains(PointToClient(Cursor.Position));

        #endregion

        #region Methods.Paint

        protected override void OnPaint(PaintEventArgs e)
        {
            // This calls the base background painting directly, because this class overrides
            // OnPaintBackground to do nothing. The background, glyph and text are then drawn in
            // that order, each on top of the last.
            base.OnPaintBackground(e);

            var g = e.Graphics;

            DrawBackground(g);
            DrawCheck(g);
            DrawText(g);
        }

        /// <summary>
        /// Left empty so the separate background erase does nothing. Together with
        /// AllPaintingInWmPaint and double buffering, all drawing happens in OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion        

        #region Methods.Events

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            // Every move repaints, because the hot colors depend on where the cursor is right now.
            base.OnMouseMove(mevent);

            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            Invalidate();
        }

        #endregion

        private void DrawText(Graphics g)
        {
            var color = IsHot ? Colors.HotForeColor : Colors.ForeColor;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            var rect = GetTextRect();
            TextRenderer.DrawText(g, Text, Font, rect, color, flags);
        }

        private void DrawBackground(Graphics g)
        {
            var rect = new Rectangle(0, 0, Width, Height);
            StiDrawing.FillRectangle(g, IsHot ? Colors.HotBackColor : Colors.BackColor, rect);
        }

        private void DrawCheck(Graphics g)
        {
            var color = IsHot ? Colors.HotGlyphColor : Colors.GlyphColor;
            var checkRect = GetCheckedRect();
            StiCheckPainter.PaintCheckBox(g, checkRect, GetCheckState(), color, false);
        }

        #region Methods

        private StiCheckState GetCheckState()
        {
            // Both Unchecked and Checked map directly; any other CheckState is drawn as
            // Indeterminate.
            switch (CheckState)
            {
                case CheckState.Unchecked:
                    return StiCheckState.Unchecked;

                case CheckState.Checked:
                    return StiCheckState.Checked;

                default:
                    return StiCheckState.Indeterminate;
            }
        }

        private Rectangle GetCheckedRect()
        {
            // Gives a square of the painter's check size, placed I4 from the left, centred
            // vertically and raised by StiScaleUI.Y. For example, height 24 and size 14 give a top
            // of 5 - Y.
            var size = StiCheckPainter.GetCheckSize();
            return new Rectangle(StiScaleUI.I4, (Height - size) / 2 - (int)StiScaleUI.Y, size, size);
        }

        private Rectangle GetTextRect()
        {
            // The text starts I4 to the right of the glyph. For example, if I4 and I6 were 4 and
            // 6, a 200-wide control with a 14 glyph gives x = 22 and a width of 180.
            var checkRect = GetCheckedRect();
            return new Rectangle(checkRect.Right + StiScaleUI.I4, 0, Width - checkRect.Width - StiScaleUI.I6, Height);
        }

        #endregion

        public StiTreeStateCheckBox()
        {
            // User painting with double buffering, and a redraw on resize so the centred glyph and
            // the text rectangle are recalculated.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            Colors = new StiControlColorCollection(this);
        }
    }

    #endregion
}
