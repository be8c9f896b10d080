using System;
using System.Collections;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// The grid of the cells of a cross-tab in the designer: each field of the cross-tab stands in a cell (Fields maps the
    /// field to the Point of its cell: column, row) and may span several columns and rows; the widths of the columns and
    /// the heights of the rows are in the units of the report.
    /// </summary>
    public class StiCross
    {
        #region Fields
        private readonly string[,] texts;
        private readonly Size[,] spans;
        private readonly Font[,] fonts;
        private readonly StiUnit unit;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the cells of the fields: the field is the key, the Point of its cell (column, row) the value.
        /// </summary>
        public Hashtable Fields { get; } = new Hashtable();

        /// <summary>
        /// Gets the widths of the columns of the grid, in the units of the report.
        /// </summary>
        public decimal[] Widths { get; }

        /// <summary>
        /// Gets the heights of the rows of the grid, in the units of the report.
        /// </summary>
        public decimal[] Heights { get; }

        /// <summary>
        /// Gets or sets the widest a column may grow when the grid sizes itself, in the units of the report.
        /// </summary>
        public decimal MaxWidth { get; set; }

        /// <summary>
        /// Gets or sets the highest a row may grow when the grid sizes itself, in the units of the report.
        /// </summary>
        public decimal MaxHeight { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Puts the field in the cell at the column x and the row y, spanning the given columns and rows.
        /// </summary>
        public void AddField(StiCrossField field, int x, int y, int spanX, int spanY)
        {
            Fields[field] = new Point(x, y);
            spans[x, y] = new Size(Math.Max(1, spanX), Math.Max(1, spanY));
            fonts[x, y] = field.Font;
            texts[x, y] = field.CellText;
        }

        /// <summary>
        /// Sets the text that the cell at the column x and the row y shows.
        /// </summary>
        public void SetTextOfCell(int x, int y, string text)
        {
            texts[x, y] = text;
        }

        /// <summary>
        /// Returns the rectangle of the cell at the column x and the row y (with its span), in the units of the report.
        /// </summary>
        public RectangleM GetCellRect(int x, int y)
        {
            var span = spans[x, y].IsEmpty ? new Size(1, 1) : spans[x, y];
            decimal left = 0, top = 0, width = 0, height = 0;
            for (var index = 0; index < x; index++) left += Widths[index];
            for (var index = 0; index < y; index++) top += Heights[index];
            for (var index = x; index < x + span.Width; index++) width += Widths[index];
            for (var index = y; index < y + span.Height; index++) height += Heights[index];
            return new RectangleM(left, top, width, height);
        }

        /// <summary>
        /// Sizes the columns and rows of the grid to the texts of their cells (in the fonts of their fields), no more
        /// than MaxWidth and MaxHeight; a cell that spans several columns or rows widens the last of them when the
        /// others leave its text too little room.
        /// </summary>
        public void DoAutoSize()
        {
            var colCount = Widths.Length;
            var rowCount = Heights.Length;
            var sizes = new SizeF[colCount, rowCount];

            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                for (var x = 0; x < colCount; x++)
                for (var y = 0; y < rowCount; y++)
                {
                    if (spans[x, y].IsEmpty) continue;

                    var font = fonts[x, y] ?? SystemFonts.DefaultFont;
                    var text = string.IsNullOrEmpty(texts[x, y]) ? " " : texts[x, y];
                    var size = g.MeasureString(text, font);

                    // Pixels to hundredths of inch, with a margin of four hundredths each side, then to report units.
                    sizes[x, y] = new SizeF(
                        (float)unit.ConvertFromHInches(size.Width * 100 / g.DpiX + 8),
                        (float)unit.ConvertFromHInches(size.Height * 100 / g.DpiY + 4));
                }
            }

            for (var x = 0; x < colCount; x++) Widths[x] = 0;
            for (var y = 0; y < rowCount; y++) Heights[y] = 0;

            // Single cells first, then the spanning ones.
            for (var pass = 0; pass < 2; pass++)
            {
                for (var x = 0; x < colCount; x++)
                for (var y = 0; y < rowCount; y++)
                {
                    var span = spans[x, y];
                    if (span.IsEmpty) continue;

                    if ((span.Width == 1) == (pass == 0))
                    {
                        decimal width = 0;
                        for (var index = x; index < x + span.Width - 1; index++) width += Widths[index];
                        var last = x + span.Width - 1;
                        Widths[last] = Math.Max(Widths[last], (decimal)sizes[x, y].Width - width);
                    }
                    if ((span.Height == 1) == (pass == 0))
                    {
                        decimal height = 0;
                        for (var index = y; index < y + span.Height - 1; index++) height += Heights[index];
                        var last = y + span.Height - 1;
                        Heights[last] = Math.Max(Heights[last], (decimal)sizes[x, y].Height - height);
                    }
                }
            }

            for (var x = 0; x < colCount; x++)
                if (MaxWidth > 0) Widths[x] = Math.Min(Widths[x], MaxWidth);

            for (var y = 0; y < rowCount; y++)
                if (MaxHeight > 0) Heights[y] = Math.Min(Heights[y], MaxHeight);
        }
        #endregion

        /// <summary>
        /// Makes an empty grid of the given columns and rows; the unit is that of the report, in which the grid sizes itself.
        /// </summary>
        public StiCross(int colCount, int rowCount, StiUnit unit)
        {
            this.unit = unit;
            Widths = new decimal[colCount];
            Heights = new decimal[rowCount];
            texts = new string[colCount, rowCount];
            spans = new Size[colCount, rowCount];
            fonts = new Font[colCount, rowCount];
        }
    }
}
