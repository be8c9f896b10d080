/*
 * Wraps a layout item placed in the grid and records its starting row and column, its spans, and
 * the last row and column it covers. Measure forwards to the wrapped item and caches two sizes:
 * the item's own size and a margin-inclusive size that the grid uses for row and column sizing.
 * Alignment and margin are read through from the wrapped item.
 */
using Stimulsoft.Form.Properties;
using System.Diagnostics;

namespace Stimulsoft.Form.Layout.Grid
{
    [DebuggerDisplay("Position = [{Row}..{RowSpanEnd}, {Column}..{ColumnSpanEnd}], MeasuredSize = ({MeasuredSize.Width}, {MeasuredSize.Height})")]
    internal class StiGridLayoutItem : IStiLayoutItem
    {
        private readonly IStiLayoutItem value;

        private StiSizeD requiredSize;

        private StiSizeD measuredSize;

        public StiLayoutVerticalAlignment VerticalAlignment
        {
            get
            {
                return value.VerticalAlignment;
            }
        }

        public StiLayoutHorizontalAlignment HorizontalAlignment
        {
            get
            {
                return value.HorizontalAlignment;
            }
        }

        public StiPadding Margin
        {
            get
            {
                return value.Margin;
            }
        }

        public StiSizeD Measure()
        {
            measuredSize = value.Measure();

            // RequiredSize adds the margins on both sides, so measured 80 x 20 with margins of 5
            // on every side gives 90 x 30; it stays zero until Measure runs.
            requiredSize = new StiSizeD(MeasuredSize.Width + Margin.Left + Margin.Right, MeasuredSize.Height + Margin.Top + Margin.Bottom);

            return MeasuredSize;
        }

        /// <summary>
        /// The rectangle is passed on unchanged because the grid has already removed margins and
        /// applied alignment.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            value.Arrange(availableSpace);
        }

        internal int Row { get; }

        internal int Column { get; }

        internal int RowSpan { get; }

        internal int ColumnSpan { get; }

        internal int RowSpanEnd { get; }

        internal int ColumnSpanEnd { get; }

        internal StiSizeD RequiredSize
        {
            get
            {
                return requiredSize;
            }
        }

        internal StiSizeD MeasuredSize
        {
            get
            {
                return measuredSize;
            }
        }

        public StiGridLayoutItem(IStiLayoutItem value, int row, int column, int rowSpan, int columnSpan)
        {
            this.value = value;

            Row = row;

            Column = column;

            RowSpan = rowSpan;
            
            ColumnSpan = columnSpan;

            // Ends are inclusive: row 2 with span 3 covers rows 2, 3 and 4, so RowSpanEnd is 4.
            RowSpanEnd = row + rowSpan - 1;

            ColumnSpanEnd = column + columnSpan - 1;
        }
    }
}
