/*
 * Supplies a style editor with previews and choices for dialog styles. FillStyles filters the
 * component's report styles down to StiDialogStyle entries. DrawStyleAsPaintValue paints a plain
 * back-color swatch. DrawStyleAsItem paints a fuller sample whose fill and text alignment change
 * when the edited component is a button.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design
{
    public class StiDialogStyleEditor : StiBaseStyleEditor
    {
        #region Methods.override
        protected override void DrawStyleAsPaintValue(System.Drawing.Graphics g, System.Drawing.Rectangle rect, StiBaseStyle style)
        {
            var dialogStyle = style as StiDialogStyle;

            // Styles of any other type leave the area unpainted.
            if (dialogStyle != null)
                StiDrawing.FillRectangle(g, dialogStyle.BackColor, rect);
        }

        protected override void DrawStyleAsItem(System.Drawing.Graphics g, System.Drawing.Rectangle rect, StiBaseStyle baseStyle)
        {
            var style = baseStyle as StiDialogStyle;

            // Shrinks the area by a scaled margin at top and bottom only, keeping its full width.
            rect.Inflate(0, -StiScaleUI.I5);

            var isButton = Component is Dialogs.StiButtonControl;

            StiDrawing.FillRectangle(g, isButton ? style.SelectedBackColor : style.BackColor, rect);
            StiDrawing.DrawRectangle(g, System.Drawing.Color.Gray, rect);

            var rect2 = rect;

            rect2.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            // Builds a square whose side is the inner height, flush with the right edge; an inner
            // rect at X=10, width 100, height 20 gives a square at X=90.
            rect2 = new System.Drawing.Rectangle(rect2.Right - rect2.Height, rect2.Y, rect2.Height, rect2.Height);

            StiDrawing.FillRectangle(g, style.SelectedBackColor, rect2);

            using (var brushes = new System.Drawing.SolidBrush(style.ForeColor))
            using (var font = new System.Drawing.Font("Arial", 7))
            using (var format = new System.Drawing.StringFormat())
            {
                // Button samples center the text; other components keep it left-aligned.
                format.Alignment = isButton ? System.Drawing.StringAlignment.Center : System.Drawing.StringAlignment.Near;
                format.LineAlignment = System.Drawing.StringAlignment.Center;
                g.DrawString("1", font, brushes, rect, format);
            }
        }

        protected override void FillStyles()
        {
            // A new list on each call keeps styles from an earlier fill from being kept.
            Styles = new System.Collections.Generic.List<StiBaseStyle>();

            foreach (StiBaseStyle style in Component.Report.Styles)
            {
                if (style is StiDialogStyle)
                    Styles.Add((style as StiDialogStyle));
            }
        }
        #endregion
    }
}
