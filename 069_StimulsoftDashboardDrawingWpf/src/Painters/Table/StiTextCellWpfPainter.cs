using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    /// <summary>
    /// Draws plain text cells of a table on a WPF DrawingContext (the WPF side of 016's StiTextCellPainter):
    /// condition icon, colour choice, negative-in-red, conditional font style and hyperlinks.
    /// </summary>
    internal class StiTextCellWpfPainter
    {
        #region Methods
        internal static void Draw(DrawingContext dc, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, object value, double zoom, string text, StiTableElementStyle style, bool isSelected = false, bool? isInterlaced = null)
        {
            // A 2-pixel margin on every side, scaled by zoom, keeps text off the cell borders.
            rect.Inflate(-2 * zoom, -2 * zoom);

            var condition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);
            if (condition != null && condition.IconAlignment != StiIconAlignment.None)
            {
                DrawIcon(dc, condition, rect, zoom);
                rect = AdjustCellContentRectWithIcon(rect, condition);
            }

            var baseFont = table.GetDataFont();
            var wordWrap = IsWordWrap(column);

            // Hyperlink cells: a fixed blue unless the column sets its own fore colour, underlined.
            if (column is StiDimensionColumn dimension && dimension.ShowHyperlink)
            {
                var foreColorHyperlink = column.ForeColor != Color.Transparent ? column.ForeColor : StiColor.Get("165dc8");
                foreColorHyperlink = StiTableElementConditionHelper.ProcessForeColor(foreColorHyperlink, column.Key, table, rowValues, columnKeys);
                using (var font = new Font(baseFont.Name, baseFont.SizeInPoints, FontStyle.Underline))
                {
                    Draw(dc, rect, zoom, column, text, font, foreColorHyperlink, wordWrap);
                }
                return;
            }

            var foreColor = GetForeColor(table, column, style, isSelected, isInterlaced);

            // Non-numeric values are treated as 0 here, so they never turn red.
            var numValue = StiValueHelper.TryToDecimal(value);
            if (numValue < 0 && StiNegativeColorChecker.IsNegativeInRed(column.TextFormat))
                foreColor = Stimulsoft.Report.StiOptions.Engine.NegativeColor;

            // Conditional formatting runs last, so it can override both the style colour and the negative red.
            foreColor = StiTableElementConditionHelper.ProcessForeColor(foreColor, column.Key, table, rowValues, columnKeys);
            var fontStyle = StiTableElementConditionHelper.ProcessFontStyle(baseFont, column.Key, table, rowValues, columnKeys);

            using (var font = new Font(baseFont, fontStyle))
            {
                Draw(dc, rect, zoom, column, text, font, foreColor, wordWrap);
            }
        }

        /// <summary>
        /// Draws the text in the rectangle, vertically centred, aligned as the text object says (a StringAlignment or the
        /// horizontal alignment of an IStiHorAlignment, else centred), wrapped in whole lines or on one line, with an
        /// ellipsis where it does not fit.
        /// </summary>
        internal static void Draw(DrawingContext dc, RectangleD rect, double zoom, object textObj, string text, Font baseFont, Color color, bool wordWrap)
        {
            if (string.IsNullOrWhiteSpace(text) || baseFont == null || rect.Width <= 0 || rect.Height <= 0)
                return;

            var typeface = new Typeface(new System.Windows.Media.FontFamily(baseFont.FontFamily.Name),
                baseFont.Italic ? FontStyles.Italic : FontStyles.Normal,
                baseFont.Bold ? FontWeights.Bold : FontWeights.Normal,
                FontStretches.Normal);

            var emSize = Math.Max(baseFont.SizeInPoints * zoom * 96d / 72d, 0.1);
            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                emSize, new SolidColorBrush(color.ToWpfColor()))
            {
                MaxTextWidth = rect.Width,
                Trimming = TextTrimming.CharacterEllipsis,
                TextAlignment = ToTextAlignment(textObj)
            };

            // Wrapped text shows the whole lines that fit; unwrapped text stays on one line.
            var lineHeight = typeface.FontFamily.LineSpacing * emSize;
            formatted.MaxLineCount = wordWrap && lineHeight > 0 ? Math.Max(1, (int)(rect.Height / lineHeight)) : 1;

            if (baseFont.Underline)
                formatted.SetTextDecorations(TextDecorations.Underline);

            if (baseFont.Strikeout)
                formatted.SetTextDecorations(TextDecorations.Strikethrough);

            dc.PushClip(new RectangleGeometry(rect.ToRect()));
            dc.DrawText(formatted, new System.Windows.Point(rect.Left, rect.Top + (rect.Height - formatted.Height) / 2));
            dc.Pop();
        }

        /// <summary>
        /// Priority when selected: the table's data colour, then the style's selected colour. When not selected: the
        /// column colour, then the table's data colour, then the style, then the built-in default.
        /// </summary>
        public static Color GetForeColor(StiTableElement table, StiTableColumn column, StiTableElementStyle style, bool isSelected, bool? isInterlaced = null)
        {
            if (isSelected)
            {
                if (table.Cells.Data.ForeColor != Color.Transparent)
                    return table.Cells.Data.ForeColor;

                return style != null ? style.SelectedCellForeColor : StiElementConsts.Table.Font.SelectedColor;
            }

            if (column.ForeColor != Color.Transparent)
                return column.ForeColor;

            if (table.Cells.Data.ForeColor != Color.Transparent)
                return table.Cells.Data.ForeColor;

            if (style != null)
                return isInterlaced == true ? style.AlternatingCellForeColor : style.CellForeColor;

            return StiElementConsts.Table.Font.Color;
        }

        private static TextAlignment ToTextAlignment(object textObj)
        {
            if (textObj is StringAlignment stringAlignment)
                return stringAlignment == StringAlignment.Near ? TextAlignment.Left :
                    stringAlignment == StringAlignment.Far ? TextAlignment.Right : TextAlignment.Center;

            if (!(textObj is IStiHorAlignment alignmentObj))
                return TextAlignment.Center;

            switch (alignmentObj.HorAlignment)
            {
                case StiHorAlignment.Left:
                    return TextAlignment.Left;

                case StiHorAlignment.Right:
                    return TextAlignment.Right;

                default:
                    return TextAlignment.Center;
            }
        }

        private static bool IsWordWrap(StiTableColumn column)
        {
            return (column as IStiTableColumnSize)?.Size?.WordWrap ?? false;
        }

        /// <summary>
        /// Draws the condition's custom picture if it has one, else its font glyph, in a square as high as the rectangle
        /// at its left or right edge.
        /// </summary>
        private static void DrawIcon(DrawingContext dc, IStiTableElementCondition condition, RectangleD rect, double zoom)
        {
            var iconRect = condition.IconAlignment == StiIconAlignment.Left
                ? new RectangleD(rect.Left, rect.Top, rect.Height, rect.Height)
                : new RectangleD(rect.Right - rect.Height, rect.Top, rect.Height, rect.Height);

            if (condition.CustomIcon != null)
            {
                using (var image = condition.CustomIcon.GetImageFromObject(200, 200, true, false))
                {
                    if (image == null || image.Width == 0 || image.Height == 0) return;

                    // The smaller ratio keeps the aspect ratio and fits the picture inside the square; the offsets centre it.
                    var scaleFactor = Math.Min(iconRect.Width / image.Width, iconRect.Height / image.Height);
                    var width = image.Width * scaleFactor;
                    var height = image.Height * scaleFactor;
                    var ratioRect = new RectangleD(iconRect.X + (iconRect.Width - width) / 2, iconRect.Y + (iconRect.Height - height) / 2, width, height);
                    ratioRect.Inflate(-2 * zoom, -2 * zoom);
                    if (ratioRect.Width <= 0 || ratioRect.Height <= 0) return;

                    dc.DrawImage(StiWpfImageHelper.GetWpfBitmapImageFromImage(image), ratioRect.ToRect());
                }
                return;
            }

            var content = StiFontIconsHelper.GetContent(condition.Icon);
            if (string.IsNullOrEmpty(content)) return;

            var glyphRect = new RectangleD(iconRect.X, iconRect.Y + 2 * zoom, iconRect.Width - 2 * zoom, rect.Height - 4 * zoom);
            if (glyphRect.Width <= 0 || glyphRect.Height <= 0) return;

            var typeface = new Typeface(StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily(), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            var brush = new SolidColorBrush(condition.IconColor.ToWpfColor());

            // The size is measured at 1 unit and scaled to fit the square.
            var measured = new FormattedText(content, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 1, brush);
            if (measured.Width == 0 || measured.Height == 0) return;
            var size = Math.Min(iconRect.Width / measured.Width, iconRect.Height / measured.Height);
            if (size <= 0) return;

            var glyph = new FormattedText(content, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, brush);
            dc.DrawText(glyph, new System.Windows.Point(glyphRect.X + (glyphRect.Width - glyph.Width) / 2, glyphRect.Y + (glyphRect.Height - glyph.Height) / 2));
        }

        /// <summary>
        /// Removes a square as high as the rectangle from the icon side.
        /// </summary>
        private static RectangleD AdjustCellContentRectWithIcon(RectangleD rect, IStiTableElementCondition condition)
        {
            if (condition.IconAlignment == StiIconAlignment.Left)
                return new RectangleD(rect.Left + rect.Height, rect.Top, rect.Width - rect.Height, rect.Height);

            if (condition.IconAlignment == StiIconAlignment.Right)
                return new RectangleD(rect.Left, rect.Top, rect.Width - rect.Height, rect.Height);

            return rect;
        }
        #endregion
    }
}
