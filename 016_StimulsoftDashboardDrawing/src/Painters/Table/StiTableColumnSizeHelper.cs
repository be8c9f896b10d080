/*
 * Holds the sizing rules of one table column, read from its Size settings when the column provides
 * them, and applies them to measured widths and heights. The constructor decides IsMeasurable;
 * without a Size object both Get methods return their input unchanged. GetUniqueCode folds the
 * width settings and wrap flag into one key.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using System.Drawing;
using Stimulsoft.Report.Dashboard;
using System;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal class StiTableColumnSizeHelper
    {
        #region Properties
        public int Width { get; set; }

        public int MinWidth { get; set; } = 30;

        public int MaxWidth { get; set; } = 300;

        public int MaxHeight { get; set; }

        public bool WordWrap { get; set; }

        public int FontUniqueCode { get; set; }

        public StiTableColumn Column { get; set; }

        public bool IsMeasurable { get; set; }
        #endregion

        #region Methods
        public int GetUniqueCode()
        {
            // Starting from zero, the first step yields Width itself; MaxHeight, FontUniqueCode
            // and IsMeasurable are not mixed in.
            int hashCode = 0;
            hashCode = (hashCode * 397) ^ Width;
            hashCode = (hashCode * 397) ^ MinWidth;
            hashCode = (hashCode * 397) ^ MaxWidth;
            hashCode = (hashCode * 397) ^ WordWrap.GetHashCode();
            return hashCode;
        }

        public double GetColumnWidth(double width, bool skipDefaultWidth = false)
        {
            // A nonzero fixed Width wins unless skipDefaultWidth is set, and is returned scaled
            // without any clamping.
            if (Width != 0 && !skipDefaultWidth)
                return StiScale.I(Width);

            if (!IsMeasurable)
                return width;

            var minWidth = StiScale.I(MinWidth);
            var maxWidth = StiScale.I(MaxWidth);

            // The minimum is applied before the maximum, so if the scaled minimum exceeds a
            // nonzero maximum the maximum wins; a MaxWidth of zero means no upper bound. With the
            // defaults, a measured 20 rises to the scaled 30.
            if (width < minWidth)
                width = minWidth;

            if (MaxWidth != 0 && width > maxWidth)
                width = maxWidth;

            return width;
        }

        public double GetColumnHeight(double height)
        {
            if (!IsMeasurable)
                return height;

            // MaxHeight is compared unscaled; with word wrap it is int.MaxValue so nothing is
            // clipped, otherwise a font height of 13.4 gives a limit of 14.
            if (MaxHeight < height)
                return MaxHeight;

            return height;
        }

        public static bool IsWordWrap(StiTableColumn column)
        {
            // A null column, or one without size settings, counts as not wrapping.
            var columnSize = column as IStiTableColumnSize;
            return columnSize?.Size?.WordWrap ?? false;
        }
        #endregion

        #region Constructors
        public StiTableColumnSizeHelper(Font font, StiTableColumn column)
        {
            Column = column;

            var columnSize = column as IStiTableColumnSize;
            // Returning here leaves IsMeasurable false, MinWidth and MaxWidth at their defaults,
            // and the font unread.
            if (columnSize?.Size == null)
                return;

            IsMeasurable = true;

            FontUniqueCode = font.GetHashCode();

            var size = columnSize.Size;

            Width = size.Width;
            MinWidth = size.MinWidth;
            MaxWidth = size.MaxWidth;
            MaxHeight = size.WordWrap ? int.MaxValue : (int)Math.Round(StiElementConsts.GetFontHeight(font), 0) + 1;
            WordWrap = size.WordWrap;
        }
        #endregion
    }
}
