/*
 * Builds a grid for a report container by collecting every distinct component edge, truncated to
 * whole hundredths of an inch, into sorted X and Y coordinate lists. It then maps each component
 * onto the span of grid slots between its edges. Cells holds a cell at each component's top-left
 * slot, while CellsMap records which cell owns every covered slot, so a later component that
 * overlaps an earlier one takes over the shared slots. After all components are placed, each cell
 * whose slots were partly taken is split into rectangular clones covering only the slots it still
 * owns. The constructor runs the whole process, and GetRange relies on totalHeight having the
 * value it had when coordinates were added.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Report;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;

#endregion

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Provides the matrix of cells for the page.
    /// </summary>
    public class DorlaRelMatrix
    {
        #region Fields
        #region Creator
        ArrayList styles = new ArrayList();
        public ArrayList Styles
        {
            get
            {
                return this.styles;
            }
        }
        #endregion

        #region Coords
        /// <summary>
        /// Distinct X edges, keyed and valued by the same truncated number, so a value's sorted
        /// position is its grid column index; coordY does the same for rows.
        /// </summary>
        private SortedList coordX = new SortedList();
        public SortedList CoordX
        {
            get
            {
                return this.coordX;
            }
        }

        private SortedList coordY = new SortedList();
        public SortedList CoordY
        {
            get
            {
                return this.coordY;
            }
        }
        #endregion

        #region CreatedCells
        /// <summary>
        /// Every cell made by RenderComponent, in component order; the constructor revisits them
        /// afterwards to split cells whose slots were overwritten.
        /// </summary>
        private ArrayList createdCells = new ArrayList();
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Indexed [row, column]; holds a cell only at the top-left slot of each component or split
        /// piece.
        /// </summary>
        private StiCell[,] cells;
        public StiCell[,] Cells
        {
            get
            {
                return this.cells;
            }
        }

        /// <summary>
        /// Indexed [row, column] like Cells, but every slot a component spans points to its cell;
        /// slots are cleared as the constructor consumes them.
        /// </summary>
        private StiCell[,] cellsMap;
        public StiCell[,] CellsMap
        {
            get
            {
                return this.cellsMap;
            }
        }

        /// <summary>
        /// Offset added to Y coordinates; it is zero while coordinates are collected and looked up,
        /// and ends as the container height rounded to hundredths of an inch.
        /// </summary>
        private double totalHeight;
        public double TotalHeight
        {
            get
            {
                return this.totalHeight;
            }
        }

        private double totalWidth;
        public double TotalWidth
        {
            get
            {
                return this.totalWidth;
            }
        }
        #endregion

		#region Key To Render
        /// <summary>
        /// Truncates toward zero rather than rounding, e.g. 12.9 becomes 12, so edges within the
        /// same whole unit collapse to one coordinate.
        /// </summary>
        private double Round(double value)
        {
            return (int)value;
        }
        #endregion

        #region Coord Methods
        /// <summary>
        /// Records both corners so each edge of the rectangle becomes a grid line, with Y values
        /// shifted by totalHeight.
        /// </summary>
        private void AddCoord(RectangleD rect)
        {
            this.AddCoord(rect.Left, rect.Top + this.totalHeight);
            this.AddCoord(rect.Right, rect.Bottom + this.totalHeight);
        }

        private void AddCoord(double x, double y)
        {
            x = this.Round(x);
            y = this.Round(y);

            // Assigning through the indexer rather than Add lets a repeated coordinate overwrite
            // itself instead of throwing.
            this.coordX[x] = x;
            this.coordY[y] = y;
        }

        public void PrepareTable()
        {
            for (int i = 1; i < this.coordY.Count; i++)
            {
                double height = (double)this.coordY.GetByIndex(i) - (double)this.coordY.GetByIndex(i - 1);
                height = this.Round(height * 1.25);

                if (height > 300)
                {
                    double add = (double)this.coordY.GetByIndex(i - 1) + 300;
                    this.AddCoord(0, add);
                }
            }
        }
        #endregion

		#region Render
        /// <summary>
        /// Converts a rectangle in hundredths of an inch into grid indices: X and Y are the column
        /// and row of the left and top edges, and the size is the number of slots between edges.
        /// IndexOfValue gives -1 for an edge not in the lists. Example: with coordX 0, 50, 120, a
        /// rectangle from 50.7 to 120.3 becomes column 1 with width 1.
        /// </summary>
        public Rectangle GetRange(RectangleD rect)
        {
            double left = this.Round(rect.Left);
            double top = this.Round(rect.Top + this.TotalHeight);
            double right = this.Round(rect.Right);
            double bottom = this.Round(rect.Bottom + this.TotalHeight);

            int x1 = this.coordX.IndexOfValue(left);
            int y1 = this.coordY.IndexOfValue(top);
            int x2 = this.coordX.IndexOfValue(right);
            int y2 = this.coordY.IndexOfValue(bottom);

            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        private void RenderComponent(StiComponent component)
        {
            Rectangle rect = this.GetRange(component.Page.Unit.ConvertToHInches(component.DisplayRectangle));

            // A left edge missing from coordX gives -1, and the component is then left out of the
            // grid.
            if (rect.Left != -1)
            {
                StiCell cell = new StiCell();
                createdCells.Add(cell);
                cell.Component = component;

                this.Cells[rect.Top, rect.Left] = cell;
                cell.Left = rect.Left;
                cell.Top = rect.Top;
                // Width and Height store the last slot offset, one less than the slot count, so a
                // one-slot cell has 0 and 0.
                cell.Width = rect.Width - 1;
                cell.Height = rect.Height - 1;

                // Later components overwrite earlier ones here, which the split step in the
                // constructor detects.
                for (int x = rect.X; x < rect.Right; x++)
                {
                    for (int y = rect.Y; y < rect.Bottom; y++)
                    {
                        this.CellsMap[y, x] = cell;
                    }
                }
            }
        }

        /// <summary>
        /// Works in the cell's local slot coordinates, 0 to Width and 0 to Height inclusive. It
        /// finds the first run in row startY, at or after startX, of slots CellsMap still gives to
        /// this cell, then grows the run downward while each next row holds the same run. Returns
        /// Rectangle.Empty when the row has no such slot.
        /// </summary>
        private Rectangle GetCellRectangle(int startX, int startY, StiCell cell)
        {
            int x1 = startX;
            int y1 = startY;
            int x2 = startX;
            int y2 = startY;

            while (x1 <= cell.Width)
            {
                if (this.CellsMap[y1 + cell.Top, x1 + cell.Left] == cell)
                    break;

                x1++;
            }
            if (x1 > cell.Width)
            {
                return Rectangle.Empty;
            }

            x2 = x1;
            while (x2 <= cell.Width)
            {
                if (this.CellsMap[y1 + cell.Top, x2 + cell.Left] != cell)
                    break;

                x2++;
            }
            if (x1 == x2)
            {
                return Rectangle.Empty;
            }

            bool flag = false;
            y2 = y1 + 1;

            // A row ends the growth if the slot just left of x1 or just right of x2 still belongs
            // to the cell, or any slot in the run does not, so the rectangle holds only owned
            // slots.
            while ((y2 <= cell.Height) && !flag)
            {
                if ((x1 > 0) && (this.CellsMap[cell.Top + y2, cell.Left + x1 - 1] == cell))
                {
                    flag = true;
                    break;
                }

                if ((x2 <= cell.Width) && (this.CellsMap[y2 + cell.Top, cell.Left + x2] == cell))
                {
                    flag = true;
                    break;
                }

                for (int i = x1; i < x2; i++)
                {
                    if (this.CellsMap[y2 + cell.Top, i + cell.Left] != cell)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    y2++;
                }
            }

            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// Nulls a local rectangle's slots in CellsMap so later GetCellRectangle calls for the same
        /// cell skip them.
        /// </summary>
        private void CutRectangleFromCellsMap(Rectangle cellRect, StiCell cell)
        {
            for (int x = cellRect.Left; x < cellRect.Right; x++)
            {
                for (int y = cellRect.Top; y < cellRect.Bottom; y++)
                {
                    this.CellsMap[cell.Top + y, cell.Left + x] = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Coordinates are gathered first because the arrays can only be sized once every edge is
        /// known; rendering then repeats the same conversions.
        /// </summary>
        public DorlaRelMatrix(StiContainer cont)
        {
            StiPage page = cont.Page;

            #region Obtain Coordinates
            // The container's client area adds 0 and its full width and height as grid lines.
            this.AddCoord(page.Unit.ConvertToHInches(new RectangleD(0, 0, cont.ClientRectangle.Width, cont.ClientRectangle.Height)));

            foreach (StiComponent comp in cont.Components)
            {
                RectangleD rect = page.Unit.ConvertToHInches(comp.DisplayRectangle);
                this.AddCoord(rect);
            }

            this.totalHeight += Math.Round(page.Unit.ConvertToHInches(cont.Height), 0);
            this.totalWidth = Math.Max(this.totalWidth, page.Unit.ConvertToHInches(cont.Width));
            #endregion

            cells = new StiCell[this.coordY.Count, this.coordX.Count];
            cellsMap = new StiCell[this.coordY.Count, this.coordX.Count];
            // Reset so GetRange adds the same zero offset AddCoord used; the height is added back
            // after rendering.
            totalHeight = 0;

            #region Render All Cells
            foreach (StiComponent comp in cont.Components)
            {
                this.RenderComponent(comp);
            }
            this.totalHeight += Math.Round(page.Unit.ConvertToHInches(cont.Height), 0);
            #endregion

            IList ic1 = this.coordX.GetValueList();
            IList ic2 = this.coordY.GetValueList();

            #region Form XHTML Tables
            foreach (StiCell cell in this.createdCells)
            {
                // A cell spanning a single slot is left as placed and its slot is not cleared.
                if ((cell.Width == 0) && (cell.Height == 0)) 
                    continue;

                int startX = 0;
                int startY = 0;

                Rectangle cellRect = this.GetCellRectangle(startX, startY, cell);
                // A rectangle as large as the cell means no later component took any of its slots,
                // so clearing them finishes the cell.
                if ((cellRect.Width == cell.Width + 1) && (cellRect.Height == cell.Height + 1))
                {
                    this.CutRectangleFromCellsMap(cellRect, cell);
                    continue;
                }

                ArrayList cells = new ArrayList();
                // Walks every local row and each run of still-owned slots in it, turning each
                // rectangle found into a clone. Example: a 3-by-2 cell that lost its top middle
                // slot yields pieces (0,0,1,1), (2,0,1,1) and (0,1,3,1).
                for (int i = 0; i <= cell.Height; i++)
                {
                    int x = 0;
                    while (x <= cell.Width)
                    {
                        cellRect = this.GetCellRectangle(x, i, cell);
                        if (cellRect.Width == 0)
                        {
                            x = cell.Width + 1;
                        }
                        else
                        {
                            this.CutRectangleFromCellsMap(cellRect, cell);

                            // Each clone keeps the component but gets its own position, size and
                            // entry in Cells at its top-left slot.
                            StiCell newCell = cell.Clone() as StiCell;
                            newCell.Left = cell.Left + cellRect.X;
                            newCell.Top = cell.Top + cellRect.Y;
                            newCell.Width = cellRect.Width - 1;
                            newCell.Height = cellRect.Height - 1;

                            this.Cells[newCell.Top, newCell.Left] = newCell;
                            cells.Add(newCell);

                            x += cellRect.Width;
                        }
                    }
                }
            }
            #endregion
        }
    }
}
