/*
 * Lays out and paints a cards element, where each data row becomes one card and each cards column
 * becomes a cell inside that card. Draw hands off to PaintCards, which first filters the rows by
 * every column's top or bottom N. It then measures each card in parallel on a throwaway bitmap
 * context and arranges the cards in a grid according to the element's orientation. Per-column
 * minimum and maximum values are computed so that bar, color-scale and bubble cells can be drawn
 * relative to them. PaintCardItem fills each card, splits its columns into lines at WrapLine
 * columns, and hands every visible cell to a type-specific drawer or to image or text drawing.
 * Hover state is shared through the mouse-over helper, and formatted text is cached in a
 * concurrent dictionary that the parallel measuring loops also use.
 */
using Stimulsoft.Data.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard.Visuals;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Visuals.Cards
{
    public class StiCardsVisual : StiVisual
    {
        #region Fields
        /// <summary>
        /// Caches formatted cell text under the hash code of the (element, format, column, value)
        /// tuple. It is concurrent because GetTextValue runs inside Parallel.For measuring loops,
        /// and nothing in this class removes entries.
        /// </summary>
        private ConcurrentDictionary<int, string> keyTextDictionary = new ConcurrentDictionary<int, string>();
        #endregion

        #region Properties

        /// <summary>
        /// Resolved once in the constructor; GetColor reads its CellBackColor when cards are not
        /// colored individually.
        /// </summary>
        protected StiCardsElementStyle Style { get; set; }

        /// <summary>
        /// The concrete cards element, set once by the constructor and hiding the base property.
        /// </summary>
        public new StiCardsElement Element { get; }

        /// <summary>
        /// Source rows whose object[] values are indexed in step with the StiCardsColumn meters, so
        /// value i of a row belongs to column i.
        /// </summary>
        public new StiDataTable DataTable { get; }

        #endregion

        #region Methods

        public override void Draw(StiContext context, RectangleF rect)
        {
            this.PaintCards(context, rect);
        }

        /// <summary>
        /// Returns without drawing when the element implements IStiShowBlanks and ShowBlanks is
        /// off. The 14pt Arial font is used only if the style helper yields no font; it and the
        /// brush are disposed after the string is drawn.
        /// </summary>
        public void DrawEmptyData(System.Drawing.Graphics g, RectangleF rect)
        {
            var showBlanks = this.Element as IStiShowBlanks;
            if (showBlanks != null && !showBlanks.ShowBlanks)
                return;

            Color foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(this.Element);
            string text = StiLocalization.Get("Dashboard", "Blank");
            var font = StiDashboardStyleHelper.GetFont(this.Element);
            using (var defaultFont = new System.Drawing.Font("Arial", 14))
            using (var brush = new System.Drawing.SolidBrush(foreColor))
            {
                g.DrawString(text, font ?? defaultFont, brush, rect);
            }
        }

        /// <summary>
        /// Measures, arranges and paints every filtered row as a card, then handles hover reset and
        /// the more-items arrow.
        /// </summary>
        private void PaintCards(StiContext context, RectangleF rect)
        {
            var zoom = context.Options.Zoom;
            // In the designer the element's own zoom is multiplied in, so that measuring and
            // painting use the same scale.
            if (this.Element.IsDesigning)
            {
                zoom *= (float)this.Element.Zoom;
            }

            // Only StiCardsColumn meters take part, and a column's position in this list is the
            // index used into each row's values.
            var columns = this.DataTable.Meters.Where(c => c is StiCardsColumn).Cast<StiCardsColumn>().ToList();
            var style = StiDashboardStyleHelper.GetCardsStyle(this.Element);

            var rows = ProcessColumnsWithTopN(columns);

            List<RectangleD> cardRectangleList;
            List<List<RectangleD>> itemCardRectangleList;
            // Both out lists follow the order of rows: one outer card rectangle per row, plus a
            // list of cell rectangles relative to that card.
            CalculateCardRectanglesList(columns, rows, rect, zoom, out cardRectangleList, out itemCardRectangleList);

            var minList = new List<decimal>();
            var maxList = new List<decimal>();
            // Minimum and maximum are taken over the filtered rows, so data bars, color scales and
            // bubbles scale against what is actually shown.
            for (int index = 0; index < columns.Count; index++)
            {
                var column = columns[index];

                var minValue = StiCardsElementHelper.MinDataColumnValue(column, rows, index);
                var maxValue = StiCardsElementHelper.MaxDataColumnValue(column, rows, index);

                minList.Add(minValue);
                maxList.Add(maxValue);
            }

            // hasMoreItems marks cards cut off by rect. isMouseOver is set by PaintCardItem when
            // the pointer lies inside any cell.
            bool hasMoreItems = false;
            bool isMouseOver = false;

            // With exactly one card, the card is squeezed vertically to fit instead of showing the
            // more-items arrow.
            bool singleItem = itemCardRectangleList.Count == 1;

            for (var index = 0; index < rows.Count; index++)
            {
                object[] values = rows[index];
                RectangleD itemRect = cardRectangleList[index];
                List<RectangleD> itemCardRectList = itemCardRectangleList[index];

                if (!hasMoreItems && !singleItem)
                {
                    // A card that reaches more than one unit past the right or bottom edge counts
                    // as overflow, so a sub-unit overshoot from float grid arithmetic does not.
                    if (itemRect.Right - rect.Right > 1 || itemRect.Bottom - rect.Bottom > 1)
                    {
                        hasMoreItems = true;
                    }
                }

                // Cards are arranged in row order moving away from rect's origin, so the first
                // card that does not intersect rect ends painting.
                if (!rect.IntersectsWith(itemRect.ToRectangleF()))
                {
                    break;
                }

                var zoomHeight = 1.0f;
                if (singleItem)
                {
                    var boundingRect = UnionRectangles(itemCardRectList);
                    // Worked example: rect height 200 with margins of 5 at zoom 1 leaves 190; a
                    // bounding height of 380 gives kHeight 0.5. A kHeight of 1 or more means the
                    // card already fits, and nothing changes.
                    var kHeight = (float)((rect.Height - this.Element.Cards.Margin.Top * zoom - this.Element.Cards.Margin.Bottom * zoom) / boundingRect.Height); //This coefficient can be negative if elements are too small
                    if (kHeight > 0 && kHeight < 1)
                    {
                        zoomHeight = kHeight;
                        // Cell Y positions and heights shrink by the factor, and zoomHeight is
                        // also passed on as the font factor so that text shrinks with them. The
                        // card is then set to the full rect height.
                        itemCardRectList = ZoomAndMoveUp(itemCardRectList, zoomHeight);
                        itemRect = new RectangleD(itemRect.X, itemRect.Y, itemRect.Width, rect.Height);
                    }
                }

                PaintCardItem(context, itemRect, this.Element, index, itemCardRectList, columns, values, minList, maxList, style, zoom, zoomHeight, ref isMouseOver);
            }

            // Clears hover data left from an earlier paint when the pointer is over no cell in
            // this pass.
            if (!isMouseOver)
            {
                StiCardsElementMouseOverHelper.ResetMouseOver(this.Element);
            }

            if (hasMoreItems)
            {
                // The arrow is scaled by the element and global scale factors rather than by the
                // context zoom.
                float zoomF = (float)(StiElementScale.Factor(this.Element) * StiScale.Factor);

                this.DrawArrowMore(context, this.Element, rect, zoomF);
            }
        }

        /// <summary>
        /// Returns the bounding box of the list, which must not be empty because LINQ Min throws on
        /// an empty sequence. Example: (0,0,10,20) and (10,20,30,5) give (0,0,40,25).
        /// </summary>
        public static RectangleD UnionRectangles(List<RectangleD> rectangles)
        {
            var minX = rectangles.Min(r => r.X);
            var minY = rectangles.Min(r => r.Y);
            var maxRight = rectangles.Max(r => r.Right);
            var maxBottom = rectangles.Max(r => r.Bottom);
            var width = maxRight - minX;
            var height = maxBottom - minY;
            return new RectangleD(minX, minY, width, height);
        }

        /// <summary>
        /// Scales Y and height about a top edge at 0 and leaves X and width unchanged. Because cell
        /// rectangles from MeasureCard start at Y 0, stacked lines stay touching. Example: Y 40 and
        /// height 20 at 0.5 become Y 20 and height 10.
        /// </summary>
        public static List<RectangleD> ZoomAndMoveUp(List<RectangleD> rectangles, double zoomHeight)
        {
            var zoomedRectangles = new List<RectangleD>();

            foreach (var rect in rectangles)
            {
                var newHeight = rect.Height * zoomHeight;
                var newY = rect.Y * zoomHeight;

                var newRect = new RectangleD(rect.X, newY, rect.Width, newHeight);
                zoomedRectangles.Add(newRect);
            }

            return zoomedRectangles;
        }

        /// <summary>
        /// Orders rows by the decimal form of the given column's value and keeps the first
        /// topN.Count rows. Mode None returns the same list instance. List.Sort is not stable, so
        /// rows with equal values may change order.
        /// </summary>
        private List<object[]> ProcessTopNElements(List<object[]> rows, StiDataTopN topN, int columnIndex)
        {
            if (topN.Mode == StiDataTopNMode.None)
                return rows;

            var rowDataList = new List<KeyValuePair<decimal, object[]>>();
            foreach (var row in rows)
            {
                var value = StiValueHelper.TryToDecimal(row[columnIndex]);
                rowDataList.Add(new KeyValuePair<decimal, object[]>(value, row));
            }

            // Example with values 5, 1, 3 and Count 2: Top keeps 5 and 3, while Bottom keeps 1 and
            // 3.
            if (topN.Mode == StiDataTopNMode.Bottom)
            {
                rowDataList.Sort((a, b) => a.Key.CompareTo(b.Key));
            }
            else //Top
            {
                rowDataList.Sort((a, b) => b.Key.CompareTo(a.Key));
            }

            // Take returns every row when Count exceeds the row count, and no rows when Count is
            // zero or negative.
            var filteredRows = rowDataList.Take(topN.Count).Select(kvp => kvp.Value).ToList();
            return filteredRows;
        }

        /// <summary>
        /// Filters are applied one after another in column order: column 1's top-N works on the
        /// rows left by column 0's, and so on. When no column has a top-N mode, the table's own
        /// Rows list is returned.
        /// </summary>
        public List<object[]> ProcessColumnsWithTopN(List<StiCardsColumn> columns)
        {
            List<object[]> rows = this.DataTable.Rows;

            int indexData = 0;
            foreach (var column in columns)
            {
                rows = ProcessTopNElements(rows, column.TopN, indexData);
                indexData++;
            }
            return rows;
        }

        /// <summary>
        /// Produces grid-positioned card rectangles plus per-card cell rectangles. It measures
        /// natural sizes, picks a uniform cell size, optionally re-measures wrapped text to that
        /// width, and then arranges the cards.
        /// </summary>
        private void CalculateCardRectanglesList(List<StiCardsColumn> columns, List<object[]> rows, RectangleF rect, float zoom, out List<RectangleD> cardRectangleList, out List<List<RectangleD>> itemCardRectangleList)
        {
            int cardsCount = rows.Count;
            // The empty case returns early, which also keeps Max from running on an empty array
            // below.
            if (cardsCount == 0)
            {
                cardRectangleList = new();
                itemCardRectangleList = new();
                return;
            }

            var cardRectangleArray = new RectangleD[cardsCount];
            var itemCardRectangleArray = new List<RectangleD>[cardsCount];

            StiContext context;

            // The 1x1 bitmap only supplies a GDI+ Graphics for text measurement. One context built
            // from it is shared by all parallel iterations.
            using (var bmp = new System.Drawing.Bitmap(1, 1))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                var painter = new StiGdiContextPainter(g);
                context = new StiContext(painter, true, false, false, zoom);

                // Each iteration writes only its own array slot, so the results need no locking.
                System.Threading.Tasks.Parallel.For(0, cardsCount, i =>
                {
                    var itemCardRectList = new List<RectangleD>();

                    var itemSize = MeasureCard(context, this.Element, columns, rows[i], ref itemCardRectList, zoom);
                    cardRectangleArray[i] = new RectangleD(0, 0, itemSize.Width, itemSize.Height);
                    itemCardRectangleArray[i] = itemCardRectList;
                });

                // Every card gets the size of the largest card, so the grid is uniform.
                var cardMaxWidth = cardRectangleArray.Max(r => r.Width);
                var cardMaxHeight = cardRectangleArray.Max(r => r.Height);

                // A positive ColumnCount fixes the count across the width when horizontal, and
                // down the height when vertical. Example: width 600 with ColumnCount 3 gives width
                // 200. With ColumnCount 0 horizontally, 2 cards of natural width 120 in width 600
                // widen to 300 each. Vertical with ColumnCount 0 keeps the natural size.
                if (this.Element.ColumnCount > 0 && this.Element.Orientation == StiItemOrientation.Horizontal)
                {
                    cardMaxWidth = rect.Width / this.Element.ColumnCount;
                }
                else if (this.Element.ColumnCount > 0 && this.Element.Orientation == StiItemOrientation.Vertical)
                {
                    cardMaxHeight = rect.Height / this.Element.ColumnCount;
                }
                else if (this.Element.ColumnCount == 0 && this.Element.Orientation == StiItemOrientation.Horizontal)
                {
                    cardMaxWidth = Math.Max(cardMaxWidth, rect.Width / cardsCount);
                }

                // Second pass: wrapped text is re-measured with its width limited to the grid cell
                // width minus margins and padding, and only the resulting cell rectangles replace
                // those from the first pass.
                bool wordWrapCheck = columns.Any(c => c.WordWrap);
                if (wordWrapCheck)
                {
                    var itemCardRectangleArrayWW = new List<RectangleD>[cardsCount];
                    Parallel.For(0, cardsCount, i =>
                    {
                        var itemCardRectList = new List<RectangleD>();

                        var widthMax = cardMaxWidth
                                            - this.Element.Cards.Margin.Left * zoom - this.Element.Cards.Margin.Right * zoom
                                            - this.Element.Cards.Padding.Left * zoom - this.Element.Cards.Padding.Right * zoom;

                        var itemSize = MeasureCard(context, this.Element, columns, rows[i], ref itemCardRectList, zoom, (int)widthMax);
                        itemCardRectangleArrayWW[i] = itemCardRectList;
                    });
                    itemCardRectangleArray = itemCardRectangleArrayWW;
                }

                // The grid positions overwrite the measured origin-based rectangles one for one,
                // by row index.
                var cardRectangleArrayArrange = this.Element.Orientation == StiItemOrientation.Horizontal
                    ? GetRectanglesHorizontalOrientation(rows, rect, cardMaxWidth, cardMaxHeight)
                    : GetRectanglesVerticalOrientation(rows, rect, cardMaxWidth, cardMaxHeight);

                for (int index = 0; index < cardsCount; index++)
                {
                    cardRectangleArray[index] = cardRectangleArrayArrange[index];
                }
            }

            cardRectangleList = cardRectangleArray.ToList();
            itemCardRectangleList = itemCardRectangleArray.ToList();
        }

        /// <summary>
        /// Fills cards left to right and starts a new row once columnCount cards are placed.
        /// Example: width 650 and card width 200 give 3 columns, each widened to about 216.7.
        /// </summary>
        private List<RectangleD> GetRectanglesHorizontalOrientation(List<object[]> rows, RectangleF rect, double itemMaxWidth, double itemMaxHeight)
        {
            var rectangles = new List<RectangleD>();

            var columnCount = Math.Floor(rect.Width / itemMaxWidth);
            // A card wider than rect still gets one column, and its width becomes rect.Width.
            if (columnCount == 0)
                columnCount = 1;

            itemMaxWidth = rect.Width / columnCount; //100% width (увеличиваем если есть свободное место, и оно будет)

            float currentX = rect.X;
            float currentY = rect.Y;
            var currentColumn = 0;

            for (int i = 0; i < rows.Count; i++)
            {
                var newRect = new RectangleD(currentX, currentY, itemMaxWidth, itemMaxHeight);
                rectangles.Add(newRect);

                currentX += (float)newRect.Width;
                currentColumn++;

                if (currentColumn >= columnCount)
                {
                    currentX = rect.X;
                    currentY += (float)newRect.Height;
                    currentColumn = 0;
                }
            }
            return rectangles;
        }

        /// <summary>
        /// Fills cards top to bottom, then moves one card width to the right. Example: height 500
        /// and card height 150 give 3 rows, each stretched to about 166.7. A rowCount of 0 or 1
        /// leaves the height as is, and every card then starts its own column.
        /// </summary>
        private List<RectangleD> GetRectanglesVerticalOrientation(List<object[]> rows, RectangleF rect, double itemMaxWidth, double itemMaxHeight)
        {
            var rectangles = new List<RectangleD>();

            var rowCount = Math.Floor(rect.Height / itemMaxHeight);
            if (rowCount > 1)
            {
                itemMaxHeight = rect.Height / rowCount; //100% height (увеличиваем если есть свободное место, и оно будет)
            }

            float currentX = rect.X;
            float currentY = rect.Y;
            var currentColumn = 0;

            for (int i = 0; i < rows.Count; i++)
            {
                var newRect = new RectangleD(currentX, currentY, itemMaxWidth, itemMaxHeight);
                rectangles.Add(newRect);

                currentY += (float)newRect.Height;
                currentColumn++;

                if (currentColumn >= rowCount)
                {
                    currentY = rect.Y;
                    currentX += (float)newRect.Width;
                    currentColumn = 0;
                }
            }

            return rectangles;
        }

        /// <summary>
        /// Returns the bounding box of all arranged cards. When there is no table, or at most one
        /// row before or after filtering, rect is returned unchanged. It measures with
        /// StiScale.Factor as zoom rather than a context zoom.
        /// </summary>
        internal RectangleF GetContentRectangle(RectangleF rect)
        {
            if (this.DataTable == null || this.DataTable.Rows.Count <= 1)
            {
                return rect;
            }

            var columns = this.DataTable.Meters.Where(c => c is StiCardsColumn).Cast<StiCardsColumn>().ToList();
            var rows = ProcessColumnsWithTopN(columns);
            if (rows.Count <= 1)
            {
                return rect;
            }

            var zoom = (float)StiScale.Factor;
            CalculateCardRectanglesList(columns, rows, rect, zoom, out var cardRectangleList, out _);

            var boundingRect = RectangleD.Empty;
            foreach (var itemCardRect in cardRectangleList)
            {
                boundingRect = RectangleD.Union(itemCardRect, boundingRect);
            }

            return boundingRect.ToRectangleF();
        }

        /// <summary>
        /// Paints one card: background, each visible cell by column type, hover highlight and
        /// interaction geometry, then the outline.
        /// </summary>
        private void PaintCardItem(
            StiContext context,
            RectangleD cardRect,
            StiCardsElement cards,
            int indexItems,
            List<RectangleD> itemCardRectList,
            List<StiCardsColumn> columns,
            object[] values,
            List<decimal> minList,
            List<decimal> maxList,
            StiCardsElementStyle style,
            float zoom,
            float fontSizeZoom,
            ref bool isMouseOver)
        {
            // The card rectangle is inset by the zoomed margins; cell positions are built from
            // these same insets plus padding.
            var itemRect = new RectangleD(cardRect.X + cards.Cards.Margin.Left * zoom,
                cardRect.Y + cards.Cards.Margin.Top * zoom,
                cardRect.Width - cards.Cards.Margin.Left * zoom - cards.Cards.Margin.Right * zoom,
                cardRect.Height - cards.Cards.Margin.Top * zoom - cards.Cards.Margin.Bottom * zoom);

            // Clipping keeps cell content inside the card. It is popped before the outline is
            // drawn, so the outline is not clipped.
            context.PushClip(itemRect.ToRectangleF());

            bool isCornerRadius = cards.Cards.CornerRadius != null && !cards.Cards.CornerRadius.IsEmpty;
            if (!isCornerRadius)
            {
                context.FillRectangle(new StiSolidBrush(GetColor(indexItems)), itemRect.ToRectangle());
            }
            else
            {
                var shape = StiContextRoundedRectangleCreator.Create(itemRect.ToRectangleF(), cards.Cards.CornerRadius, zoom);
                context.FillPath(new StiSolidBrush(GetColor(indexItems)), shape, itemRect.ToRectangleF(), this);
            }

            // Groups column indices into lines the same way MeasureCard does: a WrapLine column
            // ends its line. Example: [A with WrapLine, B, C] gives [[0],[1,2]].
            var wrappedColumnList = new List<List<int>>();
            var line = new List<int>();
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                line.Add(i);
                if (column.WrapLine || i == columns.Count - 1)
                {
                    wrappedColumnList.Add(line);
                    line = new List<int>();
                }
            }

            // Each line splits the card's inner width equally among its columns, while Y and
            // height come from the measured rectangles. Example: inner width 300 with 3 columns
            // gives X 0, 100 and 200. The list is built in column order, so its index matches
            // columnIndex.
            var wrappedColumnRectList = new List<RectangleD>();
            foreach (var wrappedColumn in wrappedColumnList)
            {
                var wrappedWidth = (cardRect.Width - cards.Cards.Margin.Left * zoom - cards.Cards.Margin.Right * zoom
                    - cards.Cards.Padding.Left * zoom - cards.Cards.Padding.Right * zoom) / wrappedColumn.Count;
                for (int wi = 0; wi < wrappedColumn.Count; wi++)
                {
                    var itemIndex = wrappedColumn[wi];
                    var maxHeightInRow = itemCardRectList[itemIndex];
                    wrappedColumnRectList.Add(new RectangleD(wrappedWidth * wi, maxHeightInRow.Y, wrappedWidth, maxHeightInRow.Height));
                }
            }

            for (var columnIndex = 0; columnIndex < values.Length; columnIndex++)
            {
                var column = columns[columnIndex];

                // A hidden column skips drawing, but it still holds a share in the equal-width
                // split above.
                bool columnVisible = StiCardsColumnVisibilityHelper.GetVisible(column, cards.Report);
                if (!columnVisible)
                    continue;

                object rowValue = values[columnIndex];
                var minValue = minList[columnIndex];
                var maxValue = maxList[columnIndex];
                Color foreColor = GetForeColor(cards, columns[columnIndex], style);
                var font = StiDashboardStyleHelper.GetFont(cards);
                var newfont = font ?? column.Font;
                var valueRect = wrappedColumnRectList[columnIndex];

                // Offsets are card origin plus margin plus padding plus the cell's line-relative
                // position. Height subtracts vertical padding because MeasureCard included it in
                // the cell height.
                double left = cardRect.X + cards.Cards.Margin.Left * zoom + cards.Cards.Padding.Left * zoom + valueRect.X;
                double top = cardRect.Y + cards.Cards.Margin.Top * zoom + cards.Cards.Padding.Top * zoom + valueRect.Y;
                double width = valueRect.Width;
                double height = valueRect.Height - cards.Cards.Padding.Top * zoom - cards.Cards.Padding.Bottom * zoom;
                var colRect = new RectangleD(left, top, width, height);

                // Under the pointer, the cell is highlighted and outlined, and its column, row and
                // value are stored for GetConstants to use when building tooltip and hyperlink
                // text.
                var mouseOverPoint = StiCardsElementMouseOverHelper.GetMouseOverPoint(cards);
                if (mouseOverPoint != null && colRect.Contains(mouseOverPoint.Value))
                {
                    isMouseOver = true;

                    var hotBackColor = StiDashboardStyleHelper.GetHotBackColor(this.Element);
                    context.FillRectangle(new StiSolidBrush(hotBackColor), colRect.ToRectangle());

                    var linePen = new StiPenGeom(style.LineColor);
                    context.DrawRectangle(linePen, colRect.ToRectangle());

                    var mouseOverData = new StiCardsElementMouseOverData
                    {
                        ColumnIndex = columnIndex,
                        RowIndex = indexItems,
                        Value = rowValue,
                    };

                    StiCardsElementMouseOverHelper.SetMouseOverData(cards, mouseOverData);
                }

                // Outside the designer on the web, a transparent fill carries the hover color and
                // interaction geometry (tooltip, hyperlink, column index, value text).
                if (StiOptions.Configuration.IsWeb && !this.Element.IsDesigning)
                {
                    var backColor = Color.Transparent;
                    var hotBackColor = StiDashboardStyleHelper.GetHotBackColor(this.Element);
                    context.FillRectangle(new StiSolidBrush(backColor), new StiSolidBrush(hotBackColor), colRect.ToRectangle(), GetInteractionDataGeom(rowValue?.ToString(), column, columnIndex), -1);
                }

                // Data bars, color scales and bubbles scale against this column's min and max;
                // sparklines take the raw value, and indicators take a nullable decimal.
                if (column is StiDataBarsCardsColumn dataBarsCardsColumn)
                {
                    StiCardsCellDrawer.DataBarsDraw(context, colRect, cards, style, foreColor, dataBarsCardsColumn, zoom, StiValueHelper.TryToDecimal(rowValue), minValue, maxValue);
                }
                else if (column is StiColorScaleCardsColumn colorScaleCardsColumn)
                {
                    StiCardsCellDrawer.ColorScaleDraw(context, colRect, cards, style, foreColor, colorScaleCardsColumn, zoom, StiValueHelper.TryToDecimal(rowValue), minValue, maxValue);
                }
                else if (column is StiSparklinesCardsColumn sparklinesCardsColumn)
                {
                    StiCardsCellDrawer.SparklinesDraw(context, colRect, sparklinesCardsColumn, rowValue, zoom, style);
                }
                else if (column is StiBubbleCardsColumn bubbleCardsColumn)
                {
                    StiCardsCellDrawer.BubbleDraw(context, colRect, cards, style, foreColor, bubbleCardsColumn, zoom, StiValueHelper.TryToDecimal(rowValue), minValue, maxValue, true);
                }
                else if (column is StiIndicatorCardsColumn indicatorCardsColumn)
                {
                    StiCardsCellDrawer.IndicatorDraw(context, colRect, cards, style, indicatorCardsColumn, zoom, StiValueHelper.TryToNullableDecimal(rowValue));
                }
                else
                {
                    // A plain column first tries its value as an image, bounded to 200x200, and
                    // falls back to formatted text.
                    var image = StiImageHelper.GetImageFromObject(rowValue, 200, 200, multiFrame: true);
                    if (image != null)
                    {
                        // The image is scaled to the cell height, keeping its aspect ratio.
                        // Example: a 100x50 image in a cell 25 high has factor 0.5 and width 50;
                        // centered in width 120, it starts 35 from the cell's left edge.
                        double scaleFactor = colRect.Height / image.Height;
                        double width1 = image.Width * scaleFactor;
                        double x = 0;

                        switch (column.HorAlignment)
                        {
                            case StiHorAlignment.Left:
                                x = colRect.X;
                                break;
                            case StiHorAlignment.Center:
                                x = colRect.X + (colRect.Width - width1) / 2;
                                break;
                            case StiHorAlignment.Right:
                                x = colRect.X + colRect.Width - width1;
                                break;
                        }

                        var newRect = new RectangleD(x, colRect.Y, width1, colRect.Height);

                        StiCardsCellDrawer.ImageDraw(context, newRect, rowValue);
                    }
                    else
                    {
                        object simpleValue = ProcessRowValue(rowValue, column);
                        var text = GetTextValue(cards, column.TextFormat, column, simpleValue);

                        // The zoomed font is used for measuring. The drawer gets the unzoomed font
                        // plus the combined zoom and single-card shrink factor.
                        var fontZoomed = new System.Drawing.Font(newfont.FontFamily, newfont.Size * zoom * fontSizeZoom);
                        // Wrapped text is measured with the cell width as its limit, with no
                        // trimming and centered both ways.
                        if (column is IStiWordWrap wwColumn && wwColumn.WordWrap)
                        {
                            var rectInt = colRect.ToRectangle();
                            var stringFormat = context.GetGenericStringFormat();
                            stringFormat.Trimming = StringTrimming.None;
                            stringFormat.Alignment = StringAlignment.Center;
                            stringFormat.LineAlignment = StringAlignment.Center;
                            SizeF size = context.MeasureString(text, new StiFontGeom(fontZoomed), rectInt.Width, stringFormat);

                            StiCardsCellDrawer.DrawWordWrapText(context, text, newfont, foreColor, column.HorAlignment, column.VertAlignment, rectInt, size, zoom * fontSizeZoom);
                        }
                        else
                        {
                            SizeF size = context.MeasureString(text, new StiFontGeom(fontZoomed));
                            StiCardsCellDrawer.DrawText(context, text, newfont, foreColor, column.HorAlignment, column.VertAlignment, colRect.ToRectangle(), size, zoom * fontSizeZoom);
                        }
                    }
                }
            }

            context.PopClip();

            //Draw Outline
            var pen = new StiPenGeom(style.LineColor);
            // The outline follows the same square or rounded shape as the fill.
            if (!isCornerRadius)
            {
                context.DrawRectangle(pen, itemRect.ToRectangle());
            }
            else
            {
                var shape = StiContextRoundedRectangleCreator.Create(itemRect.ToRectangleF(), cards.Cards.CornerRadius, zoom);
                context.DrawPath(pen, shape, itemRect.ToRectangleF(), this);
            }
        }

        /// <summary>
        /// Formats a value after reducing lists to their first item, caching the result under the
        /// hash of all four inputs, so repeat requests skip formatting.
        /// </summary>
        private string GetTextValue(StiCardsElement cards, StiFormatService textFormat, StiCardsColumn column, object value)
        {
            //Simple Value (list to first item)
            object simpleValue = ProcessRowValue(value, column);

            var keyTuple = new Tuple<StiCardsElement, StiFormatService, StiCardsColumn, object>(cards, textFormat, column, simpleValue);
            int textKey = keyTuple.GetHashCode();
            return this.keyTextDictionary.GetOrAdd(textKey, _ => StiTextFormatHelper.FormatBasedOnColumnType(cards, textFormat, column, simpleValue));
        }

        /// <summary>
        /// A list value that is not an image becomes its first item, or null if the list is empty.
        /// Sparkline columns keep the whole list for the drawer.
        /// </summary>
        private static object ProcessRowValue(object rowValue, StiCardsColumn column)
        {
            bool isSparklines = column.Ident == StiMeterIdent.SparklinesCardsColumn;

            if (rowValue.IsList() && !StiImageHelper.IsImage(rowValue))
            {
                rowValue = !isSparklines
                    ? rowValue.ToList()?.FirstOrDefault()
                    : rowValue.ToList();
            }

            return rowValue;
        }

        /// <summary>
        /// Returns a cell's natural size according to its column type. The height is never below
        /// the column's Height times zoom.
        /// </summary>
        private SizeF MeasureItem(StiContext context, StiCardsElement cards, StiCardsColumn column, object value, float zoom, int widthMax)
        {
            SizeF size;

            if (column is StiDataBarsCardsColumn || column is StiColorScaleCardsColumn)
            {
                size = MeasureDataBarsCell(context, cards, column, value, zoom);
            }
            else if (column is StiSparklinesCardsColumn sparklinesCardsColumn)
            {
                size = MeasureSparklinesCell(sparklinesCardsColumn, zoom);
            }
            else if (column is StiIndicatorCardsColumn indicatorCardsColumn)
            {
                size = MeasureIndicatorCell(context, cards, indicatorCardsColumn, value, zoom);
            }
            else if (column is StiBubbleCardsColumn ellipseCardsColumn)
            {
                size = MeasureBubbleCell(context, cards, ellipseCardsColumn, value, zoom);
            }
            else if (StiImageHelper.IsImage(value))
            {
                var image = StiImageHelper.GetImageFromObject(value, 200, 200, multiFrame: true);
                // An image is measured at a fixed 50 units times zoom in height, with width
                // following its aspect ratio. Example: a 200x100 image at zoom 1 measures 100x50.
                float height = 50 * zoom;
                float kHeight = height / image.Height;
                float width = image.Width * kHeight;
                size = new SizeF(width, height);
            }
            else
            {
                var text = GetTextValue(cards, column.TextFormat, column, value);
                var font = StiDashboardStyleHelper.GetFont(cards);
                var newfont = font ?? column.Font;
                var stiFont = GetFontGeom(newfont, zoom);

                // Wrapped text takes widthMax as its width, so wrapped cells fill the width they
                // are given; the first layout pass passes 0.
                if (column is IStiWordWrap wwColumn && wwColumn.WordWrap)
                {
                    var stringFormat = context.GetGenericStringFormat();
                    size = context.MeasureString(text, stiFont, widthMax, stringFormat);
                    size = new SizeF((float)widthMax, size.Height);
                }
                else
                {
                    size = context.MeasureString(text, stiFont);
                }
            }

            var outHeight = Math.Max(size.Height, column.Height * zoom);
            return new SizeF(size.Width, outHeight);
        }

        /// <summary>
        /// First-pass overload: measures with widthMax 0, before the grid cell width is known.
        /// </summary>
        private SizeF MeasureCard(StiContext context, StiCardsElement cards, List<StiCardsColumn> columns, object[] objects, ref List<RectangleD> rectangles, float zoom)
        {
            return MeasureCard(context, cards, columns, objects, ref rectangles, zoom, 0);
        }

        /// <summary>
        /// Returns the card's outer size and adds one rectangle per column to rectangles, relative
        /// to the card's content origin. Callers pass a fresh list.
        /// </summary>
        private SizeF MeasureCard(StiContext context, StiCardsElement cards, List<StiCardsColumn> columns, object[] objects, ref List<RectangleD> rectangles, float zoom, int widthMax)
        {
            float width = 0;
            float currentY = 0;

            var wrappedColumnList = new List<List<int>>();
            var line = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                var column = columns[i];
                line.Add(i);
                if (column.WrapLine || i == objects.Length - 1)
                {
                    wrappedColumnList.Add(line);
                    line = new List<int>();
                }
            }

            var allSizeList = new SizeF[objects.Length];
            // Cells are measured in parallel, each into its own slot. Hidden columns get an empty
            // size and so add nothing to their line.
            Parallel.For(0, objects.Length, index =>
            {
                var column = columns[index];
                var rowValue = objects[index];
                var columnVisible = StiCardsColumnVisibilityHelper.GetVisible(column, cards.Report);

                allSizeList[index] = columnVisible ? MeasureItem(context, cards, column, rowValue, zoom, widthMax) : SizeF.Empty;
            });

            // For each line, the height is its tallest cell and the width is the sum of its cell
            // widths. Every cell rectangle gets the line height plus padding.
            for (int w = 0; w < wrappedColumnList.Count; w++)
            {
                var wrappedColumn = wrappedColumnList[w];
                var maxHeightInRow = 0f;
                var wrappedWidth = 0f;
                for (int wi = 0; wi < wrappedColumn.Count; wi++)
                {
                    var itemIndex = wrappedColumn[wi];
                    var itemSize = allSizeList[itemIndex];

                    maxHeightInRow = Math.Max(itemSize.Height, maxHeightInRow);
                    wrappedWidth += itemSize.Width;
                }

                var maxSize = new SizeF(wrappedWidth, maxHeightInRow);

                var wrappedX = 0f;
                for (int wi = 0; wi < wrappedColumn.Count; wi++)
                {
                    var itemIndex = wrappedColumn[wi];
                    var itemSize = allSizeList[itemIndex];

                    // Example: cell width 40 with padding 4 on each side gives a rectangle 48
                    // wide, while the next cell still starts 40 further on.
                    var itemWidth = itemSize.Width + cards.Cards.Padding.Left * zoom + cards.Cards.Padding.Right * zoom;
                    var itemHeight = maxSize.Height + cards.Cards.Padding.Top * zoom + cards.Cards.Padding.Bottom * zoom;

                    var cardRect = new RectangleD(wrappedX, currentY, itemWidth, itemHeight);
                    wrappedX += itemSize.Width;

                    rectangles.Add(cardRect);
                }

                // The card width is the widest line plus padding and both margins, matching the
                // insets used when painting.
                width = Math.Max(width, maxSize.Width + (float)cards.Cards.Padding.Left * zoom + (float)cards.Cards.Padding.Right * zoom + (float)cards.Cards.Margin.Left * zoom + (float)cards.Cards.Margin.Right * zoom);
                // The next line starts below this line's tallest cell; padding is not stacked per
                // line.
                currentY += maxSize.Height;
            }

            return new SizeF(width, currentY + (float)cards.Cards.Padding.Top * zoom + (float)cards.Cards.Padding.Bottom * zoom + (float)cards.Cards.Margin.Top * zoom + (float)cards.Cards.Margin.Bottom * zoom);
        }

        /// <summary>
        /// Also used for color-scale columns. The text width gets StiScale.I4 extra, and the height
        /// is 1.5 times the text height.
        /// </summary>
        public SizeF MeasureDataBarsCell(StiContext context, StiCardsElement cards, StiCardsColumn column, object rowValue, float zoom)
        {
            var text = GetTextValue(cards, column.TextFormat, column, rowValue);
            var dxFont = StiDashboardStyleHelper.GetFont(cards);
            var newfont = dxFont ?? column.Font;
            var cellFontSize = GetFontGeom(newfont, zoom);
            var size = context.MeasureString(text, cellFontSize);
            size.Width += StiScale.I4;
            size = new SizeF(size.Width, size.Height * 1.5f); //In client side
            return size;
        }

        /// <summary>
        /// Fixed width of 50, with the column's Height or 20 when it is 0. Example: zoom 2 with
        /// Height 0 gives 100x40.
        /// </summary>
        public static SizeF MeasureSparklinesCell(StiSparklinesCardsColumn sparklinesCardsColumn, float zoom)
        {
            int heightMeasureText = sparklinesCardsColumn.Height == 0 ? 20 : sparklinesCardsColumn.Height;
            return new SizeF(50f * zoom, heightMeasureText * zoom);
        }

        /// <summary>
        /// Measures the indicator's cell text, built from the nullable decimal value, with the same
        /// extra width and 1.5x height as data bars.
        /// </summary>
        public static SizeF MeasureIndicatorCell(StiContext context, StiCardsElement cards, StiCardsColumn column, object rowValue, float zoom)
        {
            var indicatorCardsColumn = column as StiIndicatorCardsColumn;
            var text = StiCardsCellDrawer.GetCellText(cards, indicatorCardsColumn, StiValueHelper.TryToNullableDecimal(rowValue));
            var dxFont = StiDashboardStyleHelper.GetFont(cards);
            var newfont = dxFont ?? column.Font;
            var cellFontSize = GetFontGeom(newfont, zoom);
            var size = context.MeasureString(text, cellFontSize);
            size.Width += StiScale.I4;
            size = new SizeF(size.Width, size.Height * 1.5f); //In client side
            return size;
        }

        /// <summary>
        /// Like the data-bars size, but it reserves an extra width equal to the text height for the
        /// bubble.
        /// </summary>
        public SizeF MeasureBubbleCell(StiContext context, StiCardsElement cards, StiCardsColumn column, object rowValue, float zoom)
        {
            var text = GetTextValue(cards, column.TextFormat, column, rowValue);
            var dxFont = StiDashboardStyleHelper.GetFont(cards);
            var newfont = dxFont ?? column.Font;
            var cellFontSize = GetFontGeom(newfont, zoom);
            var size = context.MeasureString(text, cellFontSize);
            size.Width += StiScale.I4;
            size = new SizeF(size.Width + size.Height, size.Height * 1.5f); //In client side
            return size;
        }

        /// <summary>
        /// Uses the first color that is set: the column's own color, the element's style fore
        /// color, the style's cell fore color, then the table font color. Transparent counts as not
        /// set.
        /// </summary>
        private static Color GetForeColor(StiCardsElement cards, StiCardsColumn column, StiCardsElementStyle style)
        {
            if (column.ForeColor != Color.Transparent)
                return column.ForeColor;

            var cardsForeColor = StiDashboardStyleHelper.GetForeColor(cards, null, true, true);
            if (cardsForeColor != Color.Transparent)
                return cardsForeColor;

            if (style != null)
                return style.CellForeColor;

            return StiElementConsts.Table.Font.Color;
        }

        /// <summary>
        /// Scales the font size by zoom without rounding, so measured sizes follow fractional zooms
        /// exactly.
        /// </summary>
        internal static StiFontGeom GetFontGeom(System.Drawing.Font font, float zoom)
        {
            return StiFontGeom.ChangeFontSize(font, font.Size * zoom); //without round
        }

        /// <summary>
        /// When ColorEach is off, every card shares the style's cell back color; otherwise the
        /// cards cycle through the series colors.
        /// </summary>
        public Color GetColor(int index)
        {
            if (!this.Element.Cards.ColorEach)
            {
                return this.Style.CellBackColor;
            }

            return GetStyleColor(index);
        }

        /// <summary>
        /// The element's own series colors win if any are set, otherwise the style's are used.
        /// Example: with 3 colors, index 4 picks colors[1]; with none, the result is Transparent.
        /// </summary>
        public Color GetStyleColor(int index)
        {
            Color[] colors = this.Element.SeriesColors != null && this.Element.SeriesColors.Length != 0
                ? this.Element.SeriesColors
                : StiDashboardStyleHelper.GetCardsStyle(this.Element).SeriesColors;

            if (colors.Length == 0)
            {
                return Color.Transparent;
            }

            index %= colors.Length;
            return colors[index];
        }

        /// <summary>
        /// Returns null while designing, so no interaction is attached in the designer.
        /// </summary>
        private StiInteractionDataGeom GetInteractionDataGeom(string valueText, StiCardsColumn column, int ColumnIndex)
        {
            if (this.Element.IsDesigning)
                return null;

            var interactionDataGeom = new StiInteractionDataGeom
            {
                InteractionToolTip = GetToolTip(column),
                InteractionHyperlink = GetHyperlink(column),
                ElementIndex = ColumnIndex.ToString(),
                InteractionData = new StiCardInteractionData
                {
                    ValueText = valueText,
                },
            };

            return interactionDataGeom;
        }

        /// <summary>
        /// Tooltip text is parsed with the hover constants, so it can refer to Value and
        /// Card.&lt;label&gt;.
        /// </summary>
        private string GetToolTip(StiCardsColumn column)
        {
            var interaction = GetInteraction(column);
            return StiReportParser.Parse(interaction?.ToolTip, this.Element, false, GetConstants(), true, false);
        }

        private string GetHyperlink(StiCardsColumn column)
        {
            var interaction = GetInteraction(column);
            return StiReportParser.Parse(interaction?.Hyperlink, this.Element, false, GetConstants(), true, false);
        }

        /// <summary>
        /// Null when the column is null or its interaction is of another type; the callers pass the
        /// possibly null ToolTip or Hyperlink on to the parser.
        /// </summary>
        private StiCardsColumnDashboardInteraction GetInteraction(StiCardsColumn column)
        {
            return (column?.DashboardInteraction) as StiCardsColumnDashboardInteraction;
        }

        /// <summary>
        /// Returns null with no hover data. Otherwise it holds the hovered Value plus a
        /// Card.&lt;label&gt; entry for each column. The rows are filtered again the same way, so
        /// the stored RowIndex points at the painted row.
        /// </summary>
        private Dictionary<string, object> GetConstants()
        {
            var mouseOverData = StiCardsElementMouseOverHelper.GetMouseOverData(this.Element);
            if (mouseOverData == null)
                return null;

            var res = new Dictionary<string, object>();
            res.Add("Value", mouseOverData.Value);

            var dataTable = this.DataTable;
            var cols = dataTable.Meters.Where(c => c is StiCardsColumn).Cast<StiCardsColumn>().ToList();
            var row = ProcessColumnsWithTopN(cols)[mouseOverData.RowIndex];
            for (int i = 0; i < cols.Count; i++)
            {
                var column = cols[i];
                var value = row[i];

                var label = Stimulsoft.Data.Helpers.StiLabelHelper.GetLabel(column);
                // ReplaceSymbols turns the column label into the key suffix, so the constant name
                // is built from the label rather than from its raw text.
                var key = $"Card.{StiCodeDomSerializator.ReplaceSymbols(label)}";
                res.Add(key, value?.ToString());
            }

            return res;
        }

        /// <summary>
        /// The style is resolved here once, so GetColor depends on the element's style as it is at
        /// construction.
        /// </summary>
        public StiCardsVisual(StiCardsElement element, StiDataTable dataTable)
        {
            this.Element = element;
            this.DataTable = dataTable;
            this.Style = StiDashboardStyleHelper.GetCardsStyle(this.Element);
        }
        #endregion
    }
}
