/*
 * Draws a table cell's text with GDI+, taking its color, font style and alignment from the column,
 * the table, the style and any matching conditions. The public Draw shrinks the cell and places a
 * condition icon. It then either draws an underlined hyperlink or resolves the fore color through
 * GetForeColor, the negative-in-red rule and conditions. The lower-level Draw builds a string
 * format from ToAlignment and draws trimmed, vertically centered text.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System.Drawing;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using StringFormat = System.Drawing.StringFormat;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiTextCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, object value, double zoom, string text, StiTableElementStyle style, bool isSelected = false, bool? isInterlaced = null)
        {
            // Negative inflation shrinks the cell by 2*zoom on every side, so at zoom 1.5 a
            // 100-wide cell leaves 94 for content.
            rect.Inflate(-2 * zoom, -2 * zoom);

            var condition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);

            if (condition != null && condition.IconAlignment != StiIconAlignment.None)
            {
                StiConditionIconPainter.DrawIcon(g, condition, rect, zoom);
                rect = StiConditionIconPainter.AdjustCellContentRectWithIcon(rect, condition);
            }

            var baseFont = table.GetDataFont();

            var showHyperlink = column is StiDimensionColumn dimension && dimension.ShowHyperlink;
            // Hyperlink cells return early: the negative-in-red rule and the condition font style
            // are not applied to them, only the condition fore color.
            if (showHyperlink)
            {
                // A transparent column color means unset, so a fixed default link color is used
                // instead.
                var foreColorHyperlink = column.ForeColor != Color.Transparent ? column.ForeColor : StiColor.Get("165dc8");
                foreColorHyperlink = StiTableElementConditionHelper.ProcessForeColor(foreColorHyperlink, column.Key, table, rowValues, columnKeys);
                DrawHyperlink(g, rect, zoom, column, text, baseFont, foreColorHyperlink, StiTableColumnSizeHelper.IsWordWrap(column));
                return;
            }

            var foreColor = GetForeColor(table, column, style, isSelected, isInterlaced);

            decimal numValue = StiValueHelper.TryToDecimal(value);
            // The red negative color is set before condition processing, so a matching condition's
            // fore color still overrides it.
            if (numValue < 0 && StiNegativeColorChecker.IsNegativeInRed(column.TextFormat))
                foreColor = Stimulsoft.Report.StiOptions.Engine.NegativeColor;
            foreColor = StiTableElementConditionHelper.ProcessForeColor(foreColor, column.Key, table, rowValues, columnKeys);

            var fontStyle = StiTableElementConditionHelper.ProcessFontStyle(baseFont, column.Key, table, rowValues, columnKeys);

            // The styled font is a new GDI+ object and is disposed as soon as the text is drawn.
            using (var font = new Font(baseFont, fontStyle))
            {
                Draw(g, rect, zoom, column, text, font, foreColor, StiTableColumnSizeHelper.IsWordWrap(column));
            }
        }

        private static void DrawHyperlink(Graphics g, RectangleD rect, double zoom, object textObj, string text, Font baseFont, Color foreColor, bool wordWrap)
        {
            // The font is built from name and size only, so bold or italic in the base font is
            // dropped and only underline is kept.
            using (var font = new Font(baseFont.Name, baseFont.SizeInPoints, FontStyle.Underline))
            {
                Draw(g, rect, zoom, textObj, text, font, foreColor, wordWrap);
            }
        }

        internal static void Draw(Graphics g, RectangleD rect, double zoom, object textObj, string text, Font baseFont, Color color, bool wordWrap)
        {
            // Blank or whitespace-only text draws nothing.
            if (string.IsNullOrWhiteSpace(text))
                return;

            using (var stringFormat = new StringFormat(StringFormat.GenericTypographic))
            {
                // The zoomed font returned here is disposed in finally, even if drawing throws.
                Font font = StiElementConsts.Table.Font.GetGdiFont(zoom, null, baseFont);
                try
                {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Alignment = ToAlignment(textObj);
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    // LineLimit shows only whole lines that fit when wrapping; NoWrap keeps one
                    // line, and ellipsis trimming marks cut text in both cases.
                    stringFormat.FormatFlags = wordWrap ? StringFormatFlags.LineLimit : StringFormatFlags.NoWrap;

                    StiTextDrawing.DrawString(g, text, font, color, rect, stringFormat);
                }
                finally
                {
                    font?.Dispose();
                }
            }
        }

        public static Color GetForeColor(StiTableElement table, StiTableColumn column, StiTableElementStyle style, bool isSelected, bool? isInterlaced = null)
        {
            // Selected cells skip the column color: the table's data color wins, then the style's
            // selected color, then the default. At every step, Transparent counts as unset.
            if (isSelected)
            {
                if (table.Cells.Data.ForeColor != Color.Transparent)
                    return table.Cells.Data.ForeColor;

                return style != null ? style.SelectedCellForeColor : StiElementConsts.Table.Font.SelectedColor;
            }
            else
            {
                if (column.ForeColor != Color.Transparent)
                    return column.ForeColor;

                if (table.Cells.Data.ForeColor != Color.Transparent)
                    return table.Cells.Data.ForeColor;

                if (style != null)
                {
                    // Unselected cells try the column color, then the table data color, then the
                    // style; isInterlaced true picks the alternating color, while false or null
                    // gives the plain cell color.
                    if (isInterlaced != null)
                    {
                        return isInterlaced.Value ? style.AlternatingCellForeColor : style.CellForeColor;
                    }
                    else
                    {
                        return style.CellForeColor;
                    }
                }

                return StiElementConsts.Table.Font.Color;
            }
        }

        internal static StringAlignment ToAlignment(object textObj)
        {
            // An object that is neither a StringAlignment nor horizontally alignable is centered.
            if (textObj is StringAlignment stringAlignment)
                return stringAlignment;

            if (!(textObj is IStiHorAlignment alignmentObj))
                return StringAlignment.Center;

            return ToAlignment(alignmentObj.HorAlignment);
        }

        /// <summary>
        /// Left maps to Near and Right to Far; any value other than the three listed throws.
        /// </summary>
        internal static StringAlignment ToAlignment(StiHorAlignment value)
        {
            switch (value)
            {
                case StiHorAlignment.Left:
                    return StringAlignment.Near;

                case StiHorAlignment.Center:
                    return StringAlignment.Center;

                case StiHorAlignment.Right:
                    return StringAlignment.Far;

                default:
                    throw new StiTypeNotRecognizedException(value);
            }
        }
        #endregion
    }
}
