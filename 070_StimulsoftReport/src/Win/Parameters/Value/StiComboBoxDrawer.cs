/*
 * Owner-draws one combo box entry whose items are StiDialogInfoValue objects, filling its bounds
 * and drawing its string on one line, vertically centered and trimmed with an ellipsis, in the
 * theme's selected or normal colors.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    public static class StiComboBoxDrawer
    {
        #region Methods
        public static void DrawItem(StiComboBox comboBox, DrawItemEventArgs e)
        {
            // Index -1 means there is no item to draw, so returning here keeps Items from being
            // indexed out of range.
            if (e.Index == -1)
                return;

            var theme = comboBox.ControlTheme;
            var itemState = e.State;
            // The item under the mouse is painted as selected even when it is not the actual
            // selection.
            if (comboBox.HotTrackingItemIndex == e.Index)
                itemState |= DrawItemState.Selected;

            var graphics = e.Graphics;
            // Throws if an item is not a StiDialogInfoValue.
            var item = ((StiDialogInfoValue)comboBox.Items[e.Index]).GetString();
            StiDrawing.FillRectangle(graphics, (itemState & DrawItemState.Selected) > 0 ? StiUX.GetItemBackgroundSelected(theme) : StiUX.GetItemBackground(theme), e.Bounds);

            var rect = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            // Shrinks the text area by StiScaleUI.I2 on the left and right so the text does not
            // touch the item edges.
            rect.Inflate(-Base.StiScaleUI.I2, 0);

            using (var string_format = new StringFormat())
            {
                string_format.FormatFlags = StringFormatFlags.NoWrap;
                string_format.Trimming = StringTrimming.EllipsisCharacter;
                string_format.LineAlignment = StringAlignment.Center;
                var textColor = (itemState & DrawItemState.Selected) == DrawItemState.Selected ?
                    StiUX.GetItemForegroundSelected(theme) : StiUX.GetItemForeground(theme);

                if (e.Index >= 0)
                    using (var brush = new SolidBrush(textColor))
                        graphics.DrawString(item, comboBox.Font, brush, rect, string_format);
            }
        }
        #endregion
    }
}
