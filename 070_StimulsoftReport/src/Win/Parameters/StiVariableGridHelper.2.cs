/*
 * Sizes and paints the drop-down of a StiComboBox whose StiDialogInfoValue items may carry several
 * labels, showing them as a grid of columns. CalculateColumnWidths measures each label position
 * across all items and returns the per-column widths. Unless a fixed drop-down width is
 * configured, it caps the total at three times the combo width. A single-column list only widens
 * the drop-down and returns null. DrawItem runs per item with those cached widths and paints
 * either one text line or one cell per column, with separator lines between cells. The column
 * count is recomputed on each draw, so a stale width array falls back to single-column painting.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters
{
    internal static class StiVariableGridHelper
    {
        #region Properties
        /// <summary>
        /// Scaled layout sizes. MaxWidthMultiplier alone is a plain factor applied to the combo box
        /// width.
        /// </summary>
        internal static int MaxPopupHeight => StiScaleUI.I(400);
        internal static int MaxWidthMultiplier => 3;
        internal static int MaxColumnWidth => StiScaleUI.I(300);
        internal static int ColumnPadding => StiScaleUI.I20;
        internal static int AdditionalWidth => StiScaleUI.I10;
        internal static int AdditionalHeight => StiScaleUI.I6;
        #endregion
        #region Widths
        public static int[] CalculateColumnWidths(StiComboBox comboBox)
        {
            int columnCount = GetMaxColumnCount(comboBox);
            if (columnCount == 1)
            {
                CalculateSingleColumnWidth(comboBox);
                // Null tells DrawItem to paint single-column text.
                return null;
            }

            var columnWidths = CalculateMultiColumnWidths(
                comboBox.Items,
                comboBox.Font,
                columnCount,
                item => (item as StiDialogInfoValue)?.GetString());

            var totalWidth = CalculateTotalWidth(columnWidths);

            // When a fixed drop-down width is configured, the widths are still measured and
            // returned, but the drop-down width is not touched.
            if (!StiOptions.Viewer.RequestFromUserDropDownWidth.HasValue)
            {
                var maxWidth = comboBox.Width * MaxWidthMultiplier;
                if (totalWidth > maxWidth)
                {
                    // For example, a combo width of 100 caps the grid at 300. A total of 450
                    // scales each column by 300/450, so a column of 120 becomes 80.
                    ScaleColumnWidths(columnWidths, maxWidth, totalWidth);

                    totalWidth = maxWidth;
                }

                // The drop-down is never narrower than the combo box. The pixel width is divided
                // by StiScale.Factor before it is assigned.
                comboBox.DropDownWidth = (int)(Math.Max(totalWidth, comboBox.Width) / Stimulsoft.Base.StiScale.Factor);
            }

            return columnWidths;
        }

        public static void CalculateSingleColumnWidth(StiComboBox comboBox)
        {
            if (!StiOptions.Viewer.RequestFromUserDropDownWidth.HasValue)
            {
                var maxWidth = CalculateMaxWidth(
                    comboBox.Items,
                    comboBox.Font,
                    item => (item as StiDialogInfoValue)?.GetString());

                maxWidth = maxWidth + ColumnPadding;

                // The drop-down only grows: it changes only when the widest text plus padding
                // exceeds the combo width.
                if (maxWidth > comboBox.Width)
                {
                    comboBox.DropDownWidth = (int)(Math.Max(maxWidth, comboBox.Width) / Stimulsoft.Base.StiScale.Factor);
                }
            }
        }
        #endregion
        #region Multicolumn
        public static int GetMaxColumnCount(StiComboBox comboBox)
        {
            // Items of other types are ignored, and each value counts as at least one column. A
            // null combo, null items or no values give 1; otherwise the largest label count wins.
            return comboBox?.Items == null ? 1 : comboBox.Items.Cast<object>().Where(i => i is StiDialogInfoValue).Cast<StiDialogInfoValue>().Select(i => Math.Max(1, Stimulsoft.Report.Dictionary.StiVariableLabelsHelper.GetLabelsCount(i.GetString()))).DefaultIfEmpty(1).Max();
        }

        public static void DrawItem(Graphics g, string value, Font font, Color foreColor, System.Drawing.RectangleF rectF)
        {
            using (var stringFormat = new StringFormat())
            using (var foreBrush = new SolidBrush(foreColor))
            {
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(value, font, foreBrush, rectF, stringFormat);
            }
        }

        public static void DrawItem(StiComboBox comboBox, DrawItemEventArgs e, int[] cachedColumnWidths)
        {
            // An index of -1 means there is no item, for example an empty edit area, so nothing is
            // painted.
            if (e.Index == -1) return;

            DrawItemState state = e.State;
            // The hot-tracked item is painted like a selected one.
            if (comboBox.HotTrackingItemIndex == e.Index)
                state |= DrawItemState.Selected;

            bool isSelected = (state & DrawItemState.Selected) > 0;
            var backColor = isSelected
                ? StiUX.GetItemBackgroundSelected(comboBox.ControlTheme)
                : StiUX.GetItemBackground(comboBox.ControlTheme);

            // The background is filled for every item, even one that is not a StiDialogInfoValue;
            // such an item then shows no text.
            Stimulsoft.Base.Drawing.StiDrawing.FillRectangle(e.Graphics, backColor, e.Bounds);
            
            if (comboBox.Items[e.Index] is StiDialogInfoValue item)
            {
                var foreColor = (state & DrawItemState.Selected) == DrawItemState.Selected
                    ? StiUX.GetItemForegroundSelected(comboBox.ControlTheme)
                    : StiUX.GetItemForeground(comboBox.ControlTheme);

                bool isEdit = (state & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;

                int columnCount = GetMaxColumnCount(comboBox);
                var value = item.GetString();

                // Single column 
                if (isEdit || columnCount <= 1 || cachedColumnWidths == null || cachedColumnWidths.Length != columnCount)
                {
                    // The single-column path is used for the edit box, for single-label lists, or
                    // when the cached widths are missing or no longer match the column count. The
                    // edit box shows only the first label.
                    var rect = e.Bounds;
                    rect.Inflate(-StiScaleUI.I2, 0); // small indentation
                    var text = isEdit ? Stimulsoft.Report.Dictionary.StiVariableLabelsHelper.GetFirstLabel(value) : value;
                    DrawItem(e.Graphics, text, comboBox.Font, foreColor, rect);
                }
                else // Multi column
                {
                    // Labels are padded to the column count, so every column cell gets text, even
                    // if it is empty.
                    var gridParts = PrepareGridParts(value, columnCount);

                    DrawGridColumns(e.Graphics, e.Bounds, gridParts, cachedColumnWidths,
                        comboBox.Font, foreColor, comboBox.ControlTheme);
                }
            }
        }

        /// <summary>
        /// Вычисляет оптимальную ширину для каждой колонки
        /// </summary>
        private static int[] CalculateMultiColumnWidths(
            IEnumerable items,
            Font font,
            int columnCount,
            Func<object, string> getText)
        {
            var maxWidthPerColumn = new int[columnCount];

            foreach (var rowItem in items)
            {
                if (rowItem != null)
                {
                    string value = getText(rowItem);
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Labels beyond columnCount are ignored. Each column's width is the widest
                        // of its labels across all items.
                        var columns = Stimulsoft.Report.Dictionary.StiVariableLabelsHelper.SplitLabels(value);

                        for (int i = 0; i < Math.Min(columns.Length, columnCount); i++)
                        {
                            var size = TextRenderer.MeasureText(columns[i], font);
                            maxWidthPerColumn[i] = Math.Max(maxWidthPerColumn[i], size.Width);
                        }
                    }
                }
            }

            // Padding is added to every column, including columns no item filled, so each column
            // is at least ColumnPadding wide.
            for (int i = 0; i < columnCount; i++)
            {
                // Multi-column is always wide
                maxWidthPerColumn[i] += ColumnPadding;
            }

            return maxWidthPerColumn;
        }

        private static int CalculateMaxWidth(
            IEnumerable items,
            Font font,
            Func<object, string> getText)
        {
            // Used by the single-column path. It measures each whole value string rather than
            // split labels, and skips items whose text is null or empty.
            int maxWidth = 0;

            foreach (var item in items)
            {
                if (item != null)
                {
                    string text = getText(item);
                    if (!string.IsNullOrEmpty(text))
                    {
                        var size = TextRenderer.MeasureText(text, font);
                        maxWidth = Math.Max(maxWidth, size.Width);
                    }
                }
            }

            return maxWidth;
        }

        public static int CalculateTotalWidth(int[] columnWidths)
        {
            int borderWidth = StiScale.I2; // Толщина разделителей
            // Adds one separator per gap between columns, plus AdditionalWidth. Columns of 100, 80
            // and 60 give 240, plus two separator widths, plus AdditionalWidth.
            int totalSeparators = (columnWidths.Length - 1) * borderWidth;
            return columnWidths.Sum() + totalSeparators + AdditionalWidth;
        }

        public static void ScaleColumnWidths(int[] columnWidths, int targetWidth, int currentWidth)
        {
            // Called here only when currentWidth exceeds targetWidth, so the scale is below 1. The
            // int cast truncates, so the scaled sum may fall a few pixels under the target.
            double scale = (double)targetWidth / currentWidth;
            for (int i = 0; i < columnWidths.Length; i++)
            {
                columnWidths[i] = (int)(columnWidths[i] * scale);
            }
        }

        /// <summary>
        /// Разбивает текст на части для колонок
        /// </summary>
        public static string[] PrepareGridParts(string value, int maxColumnCount)
        {
            var parts = Stimulsoft.Report.Dictionary.StiVariableLabelsHelper.GetLabels(value);

            // When there are at least as many labels as columns, the array is returned as it is.
            // One label with three columns gives that label followed by two empty strings.
            if (parts.Length >= maxColumnCount)
                return parts;

            var paddedParts = new string[maxColumnCount];
            Array.Copy(parts, paddedParts, parts.Length);

            for (int i = parts.Length; i < maxColumnCount; i++)
            {
                paddedParts[i] = "";
            }

            return paddedParts;
        }

        /// <summary>
        /// Отрисовывает колонки элемента
        /// </summary>
        public static void DrawGridColumns(
            Graphics g,
            Rectangle rect,
            string[] parts,
            int[] cachedColumnWidths,
            Font font,
            Color foreColor,
            StiControlTheme? theme)
        {
            int borderWidth = StiScale.I2;
            int currentX = rect.Left;

            // The column count comes from the cached widths, so extra parts are not drawn and
            // missing parts are drawn as empty.
            int columnCount = cachedColumnWidths.Length;
            for (int i = 0; i < columnCount; i++)
            {
                int columnWidth = cachedColumnWidths[i];

                // Trace with widths 100 and 80, a separator of 2 and a left edge of 0. Column 0
                // text spans 0 to 100 and the separator is drawn at x 100. currentX then moves to
                // 102, and column 1 text starts at 104 with a width of 78.
                var columnRect = new RectangleF(
                    currentX + (i > 0 ? borderWidth : 0),
                    rect.Top,
                    columnWidth - (i > 0 ? borderWidth : 0),
                    rect.Height);

                string text = i < parts.Length ? parts[i] : "";
                DrawItem(g, text, font, foreColor, columnRect);

                if (i < columnCount - 1)
                {
                    int separatorX = currentX + columnWidth;
                    Stimulsoft.Base.Drawing.StiDrawing.DrawLine(
                        g,
                        StiUX.GetItemSeparator(theme),
                        separatorX, rect.Top,
                        separatorX, rect.Bottom);
                }

                currentX += columnWidth + (i < columnCount - 1 ? borderWidth : 0);
            }
        }
        #endregion

        #region Colors
        /// <summary>
        /// Возвращает цвета для элемента в зависимости от состояния
        /// </summary>
        public static Color[] GetItemColors(DrawItemState state, StiControlTheme? theme, int itemIndex, int focusIndex)
        {
            bool isSelected = (state & DrawItemState.Selected) == DrawItemState.Selected;
            bool isCurrentItem = itemIndex == focusIndex;

            // The item at focusIndex gets the selected colours even when it is not selected. The
            // returned array holds the background first, then the foreground.
            var backColor = isSelected || isCurrentItem
                ? StiUX.GetItemBackgroundSelected(theme)
                : StiUX.GetItemBackground(theme);

            if (!isSelected && isCurrentItem)
                backColor = StiUX.GetItemBackgroundSelected(theme);

            var foreColor = isSelected || isCurrentItem
                ? StiUX.GetItemForegroundSelected(theme)
                : StiUX.GetItemForeground(theme);

            return new[] { backColor, foreColor };
        }
        #endregion
    }
}
