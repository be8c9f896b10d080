#region Using directives
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The matrix of a page: the edges of its components (in hundredths of an inch inside the
    /// margins) divide the page into rows and columns; each component is a cell over the rows and
    /// columns it covers. Components painted later cover those under them; what stays of a
    /// covered component is cut into rectangular cells.
    /// </summary>
    public class StiMatrix
    {
        #region Properties
        /// <summary>
        /// Gets the lines between the columns, from the left edge of the page to its right edge.
        /// </summary>
        public List<double> CoordX { get; } = new List<double>();

        /// <summary>
        /// Gets the lines between the rows, from the top edge of the page to its bottom edge.
        /// </summary>
        public List<double> CoordY { get; } = new List<double>();

        /// <summary>
        /// Gets the cells by their first row and column.
        /// </summary>
        public StiCell[,] Cells { get; private set; }

        /// <summary>
        /// Gets the cell that covers each row and column.
        /// </summary>
        public StiCell[,] CellsMap { get; private set; }
        #endregion

        #region Methods
        private double Round(double value, double step)
        {
            return Math.Round(value / step) * step;
        }

        private static int Index(List<double> coords, double value)
        {
            var index = coords.BinarySearch(value);
            return index >= 0 ? index : ~index;
        }

        /// <summary>
        /// Returns the largest rectangle (in lines relative to the cell) that the cell still owns,
        /// starting at the first owned place of the row y; empty when the row owns nothing.
        /// </summary>
        private System.Drawing.Rectangle GetOwnedRectangle(StiCell cell, int y)
        {
            var x1 = 0;
            while (x1 <= cell.Width && CellsMap[cell.Top + y, cell.Left + x1] != cell) x1++;
            if (x1 > cell.Width) return System.Drawing.Rectangle.Empty;

            var x2 = x1;
            while (x2 <= cell.Width && CellsMap[cell.Top + y, cell.Left + x2] == cell) x2++;

            var y2 = y + 1;
            while (y2 <= cell.Height)
            {
                var whole = true;
                for (var x = x1; x < x2 && whole; x++)
                    whole = CellsMap[cell.Top + y2, cell.Left + x] == cell;
                if (!whole) break;
                y2++;
            }
            return new System.Drawing.Rectangle(x1, y, x2 - x1, y2 - y);
        }
        #endregion

        /// <summary>
        /// Makes the matrix of the components (in the order of painting) inside the area of the
        /// width and height; the edges are rounded to the step (in hundredths of an inch).
        /// </summary>
        public StiMatrix(List<StiComponent> components, double width, double height, double step)
            : this(components, components.Select(StiExportHelper.GetRect).ToList(), width, height, step, null)
        {
        }

        /// <summary>
        /// Makes the matrix of the components at the rectangles (one a component) inside the area
        /// of the width and height, with lines between the rows at the rowLines as well.
        /// </summary>
        public StiMatrix(List<StiComponent> components, List<RectangleD> places, double width, double height, double step, IEnumerable<double> rowLines)
        {
            var xs = new SortedSet<double> { 0, Round(width, step) };
            var ys = new SortedSet<double> { 0, Round(height, step) };
            if (rowLines != null)
                foreach (var row in rowLines) ys.Add(Math.Min(Round(height, step), Round(row, step)));
            var rects = new List<RectangleD>();
            for (var place = 0; place < components.Count; place++)
            {
                var rect = places[place];
                var left = Math.Max(0, Round(rect.Left, step));
                var top = Math.Max(0, Round(rect.Top, step));
                var right = Math.Min(Round(width, step), Round(rect.Right, step));
                var bottom = Math.Min(Round(height, step), Round(rect.Bottom, step));
                rects.Add(new RectangleD(left, top, right - left, bottom - top));
                if (right <= left || bottom <= top) continue;

                xs.Add(left);
                xs.Add(right);
                ys.Add(top);
                ys.Add(bottom);
            }
            CoordX.AddRange(xs);
            CoordY.AddRange(ys);

            var columns = Math.Max(1, CoordX.Count - 1);
            var rows = Math.Max(1, CoordY.Count - 1);
            Cells = new StiCell[rows, columns];
            CellsMap = new StiCell[rows, columns];

            var created = new List<StiCell>();
            for (var index = 0; index < components.Count; index++)
            {
                var rect = rects[index];
                if (rect.Width <= 0 || rect.Height <= 0) continue;

                var x1 = Index(CoordX, rect.Left);
                var x2 = Index(CoordX, rect.Right);
                var y1 = Index(CoordY, rect.Top);
                var y2 = Index(CoordY, rect.Bottom);

                var cell = new StiCell { Component = components[index], Left = x1, Top = y1, Width = x2 - x1 - 1, Height = y2 - y1 - 1 };
                created.Add(cell);
                for (var y = y1; y < y2; y++)
                    for (var x = x1; x < x2; x++)
                        CellsMap[y, x] = cell;
            }

            // Each cell keeps what the cells above it leave of it, in rectangles.
            foreach (var cell in created)
            {
                var first = true;
                for (var y = 0; y <= cell.Height; y++)
                {
                    while (true)
                    {
                        var owned = GetOwnedRectangle(cell, y);
                        if (owned.IsEmpty) break;

                        var piece = first && owned.X == 0 && owned.Y == 0 && owned.Width == cell.Width + 1 && owned.Height == cell.Height + 1
                            ? cell
                            : (StiCell)cell.Clone();
                        first = false;

                        piece.Left = cell.Left + owned.X;
                        piece.Top = cell.Top + owned.Y;
                        piece.Width = owned.Width - 1;
                        piece.Height = owned.Height - 1;
                        piece.Sides = StiBorderSides.None;
                        if (owned.X == 0) piece.Sides |= StiBorderSides.Left;
                        if (owned.Y == 0) piece.Sides |= StiBorderSides.Top;
                        if (owned.Right == cell.Width + 1) piece.Sides |= StiBorderSides.Right;
                        if (owned.Bottom == cell.Height + 1) piece.Sides |= StiBorderSides.Bottom;

                        // The places of the piece are taken, so the next search finds the rest.
                        for (var py = piece.Top; py <= piece.Top + piece.Height; py++)
                            for (var px = piece.Left; px <= piece.Left + piece.Width; px++)
                                CellsMap[py, px] = piece == cell ? null : piece;

                        Cells[piece.Top, piece.Left] = piece;
                    }
                }
            }

            // The map points at the cells again.
            for (var y = 0; y < rows; y++)
                for (var x = 0; x < columns; x++)
                    CellsMap[y, x] = null;
            foreach (var cell in Cells)
            {
                if (cell == null) continue;
                for (var y = cell.Top; y <= cell.Top + cell.Height; y++)
                    for (var x = cell.Left; x <= cell.Left + cell.Width; x++)
                        CellsMap[y, x] = cell;
            }
        }
    }
}
