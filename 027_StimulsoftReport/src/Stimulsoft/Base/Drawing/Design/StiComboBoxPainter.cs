/*
 * Owner-draws one combo box list item: it fills the item's bounds with the theme's normal or
 * selected background, then draws the item's text in the matching foreground colour on a single
 * line that is vertically centred and trimmed with an ellipsis.
 */
using Stimulsoft.Controls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Base.Drawing.Design
{
    public static class StiComboBoxPainter
    {
        #region Methods
        public static void DrawItem(StiComboBox comboBox, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to paint, so nothing is drawn.
            if (e.Index == -1)
                return;

            var controlTheme = comboBox.ControlTheme;
            var state = e.State;
            // The item under hot tracking gets the selected look even when it is not actually
            // selected.
            if (comboBox.HotTrackingItemIndex == e.Index)
                state |= DrawItemState.Selected;

            var g = e.Graphics;
            var text = comboBox.Items[e.Index].ToString();

            StiDrawing.FillRectangle(
                g, (state & DrawItemState.Selected) > 0 ? StiUX.GetItemBackgroundSelected(controlTheme) : StiUX.GetItemBackground(controlTheme), e.Bounds);

            var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            // A negative inflate narrows the text area by StiScaleUI.I2 on both the left and the
            // right.
            bounds.Inflate(-StiScaleUI.I2, 0f);

            using (var style = new StringFormat())    
            {           

                style.FormatFlags = StringFormatFlags.NoWrap;
                style.Trimming = StringTrimming.EllipsisCharacter;
                style.LineAlignment = StringAlignment.Center;

                var color = (state & DrawItemState.Selected) == DrawItemState.Selected ? StiUX.GetItemForegroundSelected(controlTheme) : StiUX.GetItemForeground(controlTheme);
                if (e.Index >= 0)
                    using (var brush = new SolidBrush(color))
                        g.DrawString(text, comboBox.Font, brush, bounds, style);
            }
        }
        #endregion
    }
}
