/*
 * Sizes and paints StiComboBox drop-downs whose StiDialogInfoValue items carry several labels,
 * showing each label in its own column. GetMaxColumnCount finds the largest label count.
 * CalculateColumnWidths measures one width per column, fits the drop-down to those widths and
 * returns the array for the caller to keep, or null for a single column. DrawItem receives that
 * cached array on each paint. It draws cells with separators when the array matches the column
 * count and a single line of text otherwise. Sizes go through StiScaleUI or StiScale so they
 * follow the display scale.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using StiDrawing = Stimulsoft.Base.Drawing.StiDrawing;

namespace Stimulsoft.Report.Win.Parameters
{
    internal static class StiVariableGridHelper
    {
        #region Fields

        internal static int MaxPopupHeight => StiScaleUI.I(400);

        /// <summary>
        /// The drop-down may grow to at most this many times the combo box width.
        /// </summary>
        internal static int MaxWidthMultiplier => 3;

        internal static int MaxColumnWidth => StiScaleUI.I(300);

        /// <summary>
        /// Added to every measured width, whether per column or in the single-column case.
        /// </summary>
        internal static int ColumnPadding => StiScaleUI.I20;

        /// <summary>
        /// Added once to the sum of the column widths.
        /// </summary>
        internal static int AdditionalWidth => StiScaleUI.I10;

        internal static int AdditionalHeight => StiScaleUI.I6;

        #endregion

        #region Methods.MultiColumn
 
        public static int[] CalculateColumnWidths(
            StiComboBox comboBox)
        {
            var columnCount = GetMaxColumnCount(comboBox);

            // A single column needs no per-column widths; returning null tells DrawItem to draw
            // plain text.
            if (columnCount == 1)
            {
                CalculateSingleColumnWidth(comboBox);
                return null;
            }

            var columnWidths = CalculateMultiColumnWidths(comboBox.Items, comboBox.Font, columnCount, item => 
                (item as StiDialogInfoValue)?.GetString(null, false));

            var totalWidth = CalculateTotalWidth(columnWidths);

            // When a fixed drop-down width is configured, the widths are still computed and
            // returned, but the drop-down width is not changed.
            if (!StiOptions.Viewer.RequestFromUserDropDownWidth.HasValue)
            {
                // For example, a 200-pixel combo allows 600; a total of 900 scales every column by
                // 600/900, and the total becomes 600.
                var maxWidth = comboBox.Width * MaxWidthMultiplier;
                if (totalWidth > maxWidth)
                {
                    ScaleColumnWidths(columnWidths, maxWidth, totalWidth);
                    totalWidth = maxWidth;
                }

                // The larger of the total and the combo width is divided by StiScale.Factor before
                // it is assigned.
                comboBox.DropDownWidth = (int)(System.Math.Max(totalWidth, comboBox.Width) / StiScale.Factor);
            }

            return columnWidths;
        }

        public static void CalculateSingleColumnWidth(StiComboBox comboBox)
        {
            if (!StiOptions.Viewer.RequestFromUserDropDownWidth.HasValue)
            {
                var maxWidth = CalculateMaxWidth(comboBox.Items, comboBox.Font,
                    item => (item as StiDialogInfoValue)?.GetString(null, false));
                maxWidth += ColumnPadding;

                // The drop-down is widened only when the longest item plus padding exceeds the
                // combo width; otherwise it is left as it is.
                if (maxWidth > comboBox.Width)
                    comboBox.DropDownWidth = (int)(System.Math.Max(maxWidth, comboBox.Width) / StiScale.Factor);
            }
        }

        public static int GetMaxColumnCount(StiComboBox comboBox)
        {
            // Items that are not StiDialogInfoValue are ignored. No items, or none of that type,
            // give 1, and every item counts as at least one column.
            if (comboBox?.Items == null) return 1;

            return comboBox.Items.Cast<object>()
                .Where(i => i is StiDialogInfoValue)
                .Cast<StiDialogInfoValue>()
                .Select(i => System.Math.Max(1, StiVariableLabelsHelper.GetLabelsCount(i.GetString(null, false))))
                .DefaultIfEmpty(1)
                .Max();
        }

        // DrawItem
        public static void DrawItem(Graphics graphics, string value, Font font, Color foreColor, RectangleF rectF)
        {
            using (var alignment = new StringFormat())
            using (var fontBrush = new SolidBrush(foreColor))
            {
                // Text is vertically centered on one line and cut with an ellipsis when it is
                // wider than the rectangle.
                alignment.LineAlignment = StringAlignment.Center;
                alignment.FormatFlags = StringFormatFlags.NoWrap;
                alignment.Trimming = StringTrimming.EllipsisCharacter;

                graphics.DrawString(value, font, fontBrush, rectF, alignment);
            }
        }

        public static void DrawItem(StiComboBox comboBox, DrawItemEventArgs e, int[] cachedColumnWidths)
        {
            // Index -1 has no item behind it, so nothing is painted.
            if (e.Index == -1) return;

            var state = e.State;
            // The item under the mouse is drawn as selected
            if (comboBox.HotTrackingItemIndex == e.Index)
                state |= DrawItemState.Selected;

            var backColor = ((state & DrawItemState.Selected) > 0)
                ? StiUX.GetItemBackgroundSelected(comboBox.ControlTheme)
                : StiUX.GetItemBackground(comboBox.ControlTheme);

            // The background is filled before the type check, so items of other types still get a
            // background but no text.
            StiDrawing.FillRectangle(e.Graphics, backColor, e.Bounds);

            if (!(comboBox.Items[e.Index] is StiDialogInfoValue item)) return;

            var foreColor = (state & DrawItemState.Selected) == DrawItemState.Selected 
                ? StiUX.GetItemForegroundSelected(comboBox.ControlTheme) 
                : StiUX.GetItemForeground(comboBox.ControlTheme);

            // ComboBoxEdit marks the edit area of the closed box, which shows only the first
            // label.
            var noPopup = (state & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
            var multiLine = GetMaxColumnCount(comboBox);
            var value = item.GetString(null, false);

            // Plain text is drawn when the cached widths are missing or no longer match the
            // current column count, for example after items changed without a new
            // CalculateColumnWidths call.
            if (noPopup || multiLine <= 1 || cachedColumnWidths == null || cachedColumnWidths.Length != multiLine)
            {
                var textRect = e.Bounds;
                textRect.Inflate(-StiScaleUI.I2, 0);

                var displayValue = noPopup ? StiVariableLabelsHelper.GetFirstLabel(value) : value;
                DrawItem(e.Graphics, displayValue, comboBox.Font, foreColor, textRect);
            }
            else
            {
                // The parts are padded with empty strings so that every column gets a cell.
                var parts = PrepareGridParts(value, multiLine);

                DrawGridColumns(
                    e.Graphics,
                    e.Bounds,
                    parts,
                    cachedColumnWidths,
                    comboBox.Font,
                    foreColor,
                    comboBox.ControlTheme
                );
            }
        }

        #endregion

        #region Methods.MultiColumn.Helpers

        // CalculateMultiColumnWidths
        private static int[] CalculateMultiColumnWidths(IEnumerable items, Font font,
            int columnCount, System.Func<object, string> getText)
        {
            var columnWidths = new int[columnCount];

            foreach (var comboBoxItem in items.Cast<object>().Where(item => item != null))
            {
                var value = getText(comboBoxItem);
                if (string.IsNullOrEmpty(value)) continue;

                var parts = StiVariableLabelsHelper.SplitLabels(value);
                // Labels beyond columnCount are ignored, and items with fewer labels widen only
                // their leading columns.
                var lastIndex = System.Math.Min(parts.Length, columnCount) - 1;

                for (var i = 0; i <= lastIndex; i++)
                {
                    var textSize = TextRenderer.MeasureText(parts[i], font);
                    columnWidths[i] = System.Math.Max(columnWidths[i], textSize.Width);
                }
            }

            // Padding is added after the loop, so a column that no item reaches still ends up
            // ColumnPadding wide.
            for (var i = 0; i < columnCount; i++)
                columnWidths[i] += ColumnPadding;

            return columnWidths;
        }

        // CalculateMaxWidth
        private static int CalculateMaxWidth(IEnumerable items, Font font, System.Func<object, string> getText)
        {
            var maxWidth = 0;

            foreach (var comboBoxItem in items.Cast<object>().Where(item => item != null))
            {
                var value = getText(comboBoxItem);
                if (string.IsNullOrEmpty(value)) continue;

                var textSize = TextRenderer.MeasureText(value, font);
                maxWidth = System.Math.Max(maxWidth, textSize.Width);
            }

            return maxWidth;
        }

        // CalculateTotalWidth
        public static int CalculateTotalWidth(int[] columnWidths)
        {
            var padding = StiScale.I2;
            // One StiScale.I2 gap sits between neighbouring columns. For example, widths 100, 80
            // and 60 with a gap of 2 and an AdditionalWidth of 10 give 240 + 4 + 10 = 254.
            var totalPadding = (columnWidths.Length - 1) * padding;

            return columnWidths.Sum() + totalPadding + AdditionalWidth;
        }

        // ScaleColumnWidths
        public static void ScaleColumnWidths(int[] columnWidths,
            int targetWidth, int currentWidth)
        {
            // Each width is multiplied by target over current and truncated, so the sum can end a
            // few pixels below the target. CalculateColumnWidths calls this only when the current
            // total exceeds the target.
            var scale = (double)targetWidth / currentWidth;
            for (var i = 0; i < columnWidths.Length; i++)
                columnWidths[i] = (int)(columnWidths[i] * scale);
        }

        // PrepareGridParts
        public static string[] PrepareGridParts(string value, int maxColumnCount)
        {
            var parts = StiVariableLabelsHelper.GetLabels(value);

            // Longer arrays are returned unchanged; DrawGridColumns reads only as many parts as
            // there are widths.
            if (parts.Length >= maxColumnCount)
                return parts;

            // Pad parts array to match column count
            var paddedParts = new string[maxColumnCount];
            System.Array.Copy(parts, paddedParts, parts.Length);

            for (var i = parts.Length; i < maxColumnCount; i++)
                paddedParts[i] = "";

            return paddedParts;
        }

        // DrawGridColumns
        public static void DrawGridColumns(
            Graphics graphics,
            Rectangle rect,
            string[] parts,
            int[] cachedColumnWidths,
            Font font,
            Color foreColor,
            StiControlTheme? theme)
        {
            var padding = StiScale.I2;
            var columnCount = cachedColumnWidths.Length;
            var currentX = rect.Left;

            // Columns are laid out left to right. For widths 100 and 80 starting at x 0 with a gap
            // of 2, the first cell spans 0 to 100 with a separator at 100. The second cell starts
            // at 102 and draws its text from 104, 78 pixels wide.
            for (var i = 0; i < columnCount; i++)
            {
                var columnWidth = cachedColumnWidths[i];
                var textRect = new RectangleF(
                    currentX + (i > 0 ? padding : 0),
                    rect.Top,
                    columnWidth - (i > 0 ? padding : 0),
                    rect.Height
                );

                var columnText = i < parts.Length ? parts[i] : "";
                DrawItem(graphics, columnText, font, foreColor, textRect);

                // Draw column separator
                if (i < columnCount - 1)
                {
                    // The separator sits on the column's right edge; the last column gets none.
                    var separatorX = currentX + columnWidth;
                    var itemSeparator = StiUX.GetItemSeparator(theme);

                    StiDrawing.DrawLine(graphics, itemSeparator,
                        separatorX, rect.Top, separatorX, rect.Bottom);
                }

                currentX += columnWidth + (i < columnCount - 1 ? padding : 0);
            }
        }

        // GetItemColors
        public static Color[] GetItemColors(DrawItemState state, StiControlTheme? theme, int itemIndex, int focusIndex)
        {
            // Selected and focused items both get the selected colors; the array holds the
            // background first, then the foreground.
            var isSelected = (state & DrawItemState.Selected) == DrawItemState.Selected;
            var isFocused = itemIndex == focusIndex;
            var backColor = isSelected || isFocused
                ? StiUX.GetItemBackgroundSelected(theme)
                : StiUX.GetItemBackground(theme);

            // Use focus color when not selected but focused
            if (!isSelected && isFocused)
                backColor = StiUX.GetItemBackgroundSelected(theme);
            
            var foreColor = isSelected || isFocused
                ? StiUX.GetItemForegroundSelected(theme)
                : StiUX.GetItemForeground(theme);

            return [backColor, foreColor];
        }

        #endregion
    }
}
