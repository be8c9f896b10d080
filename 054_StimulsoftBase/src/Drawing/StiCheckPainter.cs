using System;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Contains methods for creation checkboxes and radiobuttons.
    /// </summary>
    public static class StiCheckPainter
    {
        private static int checkSize = 16;
        /// <summary>
        /// Kept within 10..20 pixels at a scale of 1; for example, 25 is stored as 20 and 4 is
        /// stored as 10.
        /// </summary>
        public static int CheckSize
        {
            get
            {
                return checkSize;
            }
            set
            {
                if (value == checkSize)
                    return;

                if (value < 10)
                    value = 10;

                if (value > 20)
                    value = 20;

                checkSize = value;
            }
        }

        /// <summary>
        /// Draws the checkbox in the center of the specified rectangle. 
        /// </summary>
        /// <param name="g">Graphics to drawing.</param>
        /// <param name="rect">Rectangle to writing. </param>
        /// <param name="checkState">CheckState for drawing</param>
        /// <param name="color">Color of a check.</param>
        /// <param name="focused">Indicates that the checkbox is focused. </param>
        public static void PaintCheckBox(Graphics g, Rectangle rect, StiCheckState checkState, Color color, bool focused = false, float cornerRadius = 0f)
        {
            PaintCheckBox(g, RectangleD.CreateFromRectangle(rect), checkState, color, focused, (float)StiScale.Factor, cornerRadius);
        }

        /// <summary>
        /// Draws the checkbox in the center of the specified rectangle. 
        /// </summary>
        /// <param name="g">Graphics to drawing.</param>
        /// <param name="rect">Rectangle to writing. </param>
        /// <param name="checkState">CheckState for drawing</param>
        /// <param name="color">Color of a check.</param>
        /// <param name="focused">Indicates that the checkbox is focused. </param>
        public static void PaintCheckBox(Graphics g, Rectangle rect, bool checkState, Color color, bool focused = false)
        {
            PaintCheckBox(g, RectangleD.CreateFromRectangle(rect), checkState ? StiCheckState.Checked : StiCheckState.Unchecked, color, focused, (float)StiScale.Factor);
        }

        public static void PaintCheckBox(Graphics g, RectangleD rectD, StiCheckState checkState, Color color, bool focused, float scale, float cornerRadius = 0f)
        {
            var checkSize = GetCheckSize(scale);
            PaintCheckBox(g, rectD, checkState, checkSize, color, Color.Transparent, focused, scale, cornerRadius);
        }

        /// <summary>
        /// Draws a box of checkSize pixels centered in rectD, then an indeterminate square or a
        /// check mark inside it. With cornerRadius above 0, the box is rounded and antialiased.
        /// </summary>
        public static void PaintCheckBox(
            Graphics g, RectangleD rectD, StiCheckState checkState, int checkSize,
            Color checkColor, Color fillColor, bool focused, float scale, float cornerRadius = 0f)
        {
            // Centering example: a 30-wide rectangle at X = 10 with checkSize 16 gives a box
            // starting at 10 + (30 - 16) / 2 = 17.
            var rect = new RectangleD(
                rectD.X + (rectD.Width - checkSize) / 2,
                rectD.Y + (rectD.Height - checkSize) / 2,
                checkSize,
                checkSize).ToRectangle();

            if (cornerRadius > 0f)
            {
                StiDrawing.FillRoundedRactangle(g, rect, fillColor, cornerRadius, true);

                // Antialiasing applies only while the rounded outline is drawn; the caller's mode
                // is restored afterwards.
                var prevSm = g.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                using (var pen = new Pen(checkColor, focused ? StiScale.I2 : StiScale.I1))
                using (var path = StiRoundedRectangleCreator.Create(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), cornerRadius, 1))
                {
                    g.DrawPath(pen, path);
                }

                g.SmoothingMode = prevSm;
            }
            else
            {
                StiDrawing.FillRectangle(g, fillColor, rect.X, rect.Y, rect.Width, rect.Height);

                using (var pen = new Pen(checkColor, focused ? StiScale.I2 : StiScale.I1))
                {
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }

            // The enabled states (UncheckedEnable...) draw as their state.
            checkState &= StiCheckState.Indeterminate;

            if (checkState == StiCheckState.Indeterminate)
            {
                using (var brush = new SolidBrush(checkColor))
                {
                    // At a scale of 1 the inset is 3 pixels and the fill is 1 pixel larger, to
                    // line up with the 1-pixel border. At other scales a 2-unit scaled inset is
                    // used.
                    if (StiScale.Factor == 1)
                        g.FillRectangle(brush, rect.X + StiScale.I3, rect.Y + StiScale.I3, rect.Width - StiScale.I6 + 1, rect.Height - StiScale.I6 + 1);
                    else
                        g.FillRectangle(brush, rect.X + StiScale.I2, rect.Y + StiScale.I2, rect.Width - StiScale.I2 * 2, rect.Height - StiScale.I2 * 2);
                }
            }
            else if (checkState == StiCheckState.Checked)
            {
                // The check mark is drawn inside the box with a 4-pixel margin, scaled; for 16
                // pixels at a scale of 1 this leaves an 8x8 area.
                rect.Inflate((int)(-4 * scale), (int)(-4 * scale));

                // The mark runs from 70% down the left edge, to the bottom center, to the top
                // right corner.
                var pf1 = new PointF(rect.X, rect.Y + rect.Height * 0.7f);
                var pf2 = new PointF(rect.X + rect.Width * 0.5f, rect.Bottom);
                var pf3 = new PointF(rect.Right, rect.Y);

                var prevSm = g.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                using (var pen = new Pen(checkColor))
                {
                    // The stroke width follows the scale, and the round caps soften the corner
                    // where the two lines meet.
                    pen.Width = 2 * scale;
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    g.DrawLine(pen, pf1, pf2);
                    g.DrawLine(pen, pf2, pf3);
                }

                g.SmoothingMode = prevSm;
            }
        }

        /// <summary>
        /// Draws the radiobutton in the center of the specified rectangle.
        /// </summary>
        /// <param name="g">Graphics to drawing.</param>
        /// <param name="rect">Rectangle to writing.</param>
        /// <param name="isChecked">Indicates that the point is checked.</param>
        /// <param name="checkColor">Color of the check.</param>
        public static void PaintRadioButton(Graphics g, RectangleD rect, bool isChecked, Color checkColor, float scale = 1f)
        {
            PaintRadioButton(g, rect, isChecked, checkColor, Color.Transparent, scale);
        }

        /// <summary>
        /// Draws the radiobutton in the center of the specified rectangle.
        /// </summary>
        /// <param name="g">Graphics to drawing.</param>
        /// <param name="rect">Rectangle to writing.</param>
        /// <param name="isChecked">Indicates that the point is checked.</param>
        /// <param name="checkColor">Color of the check.</param>
        public static void PaintRadioButton(Graphics g, RectangleD rect, bool isChecked, Color checkColor, Color fillColor, float scale = 1f)
        {
            // The smoothing mode is saved and restored in finally, so the caller's Graphics is
            // unchanged even if drawing throws.
            var prevSm = g.SmoothingMode;

            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                using (var pen = new Pen(checkColor, StiScale.I1))
                using (var brush = new SolidBrush(checkColor))
                using (var brushFill = new SolidBrush(fillColor))
                {
                    // A transparent fill is skipped, so the default overload draws only the
                    // outline.
                    if (fillColor != Color.Transparent)
                        g.FillEllipse(brushFill, rect.ToRectangleF());

                    g.DrawEllipse(pen, rect.ToRectangleF());

                    if (isChecked)
                    {
                        // The dot is inset by 3 scaled units from the outline on each side. rect
                        // is a copy passed by value, so the caller's rectangle is not changed.
                        rect.Inflate(-StiScale.I3 * scale, -StiScale.I3 * scale);
                        g.FillEllipse(brush, rect.ToRectangleF());
                    }
                }
            }
            finally
            {
                g.SmoothingMode = prevSm;
            }
        }

        /// <summary>
        /// Calculates the size of the checkbox.
        /// </summary>
        /// <returns>The size of the checkbox.</returns>
        public static int GetCheckSize(float scale)
        {
            // Example: CheckSize 16 at a scale of 2 gives 32, which the 26 * scale cap (52) leaves
            // unchanged.
            var ret = (int)(CheckSize * scale);
            return (int)System.Math.Min(26 * scale, ret);
        }

        /// <summary>
        /// Calculates the size of the checkbox.
        /// </summary>
        /// <returns>The size of the checkbox.</returns>
        public static int GetCheckSize()
        {
            return GetCheckSize((float)StiScale.Factor);
        }
    }
}
