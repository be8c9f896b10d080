using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using SWM = System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    /// <summary>
    /// One cell of the pivot grid (the WPF side of 016's); a cell with a Parent forwards painting and
    /// mouse events to that parent, so a collapsed total is drawn and handled as part of its owning header.
    /// </summary>
    public class StiPivotTableCell
    {
        #region Fields
        private StiPivotTableContainer container;
        private bool isSelected;

        private const double ArrowMargin = 4;
        private const double ArrowSize = 6;
        #endregion

        #region Properties
        public int Height { get; set; }
        public int Width { get; set; }
        public int ColSpan { get; set; }
        public int RowSpan { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int Level { get; set; }
        public StiPivotTableCell Parent { get; set; }
        public List<StiPivotTableCell> DependedCells { get; set; }
        public StiPivotTableCell TotalCell { get; set; }
        public bool Opened { get; set; }
        public bool IsTotal { get; set; }
        public bool IsColumn { get; set; }
        public bool IsHeader { get; set; }
        public StiCrossField Field { get; set; }
        public System.Drawing.Size MinimalTextSize { get; set; }
        public string ParentGuid { get; set; }
        public bool MouseEntered { get; set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Only one cell is selected per container: selecting this one first clears the
                // flag on the previous selection.
                if (container.SelectedCell != null && container.SelectedCell.IsSelected && container.SelectedCell != this)
                    container.SelectedCell.IsSelected = false;

                container.SelectedCell = value ? this : null;

                this.isSelected = value;
                container.Control?.InvalidateVisual();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the field's bounds, brushes and colors, and draws it with the container's WPF text
        /// painter into the cell control, then the expand arrow. Any exception is traced rather than
        /// thrown, so one bad cell cannot break painting of the rest.
        /// </summary>
        internal void Paint(StiWpfPivotTableCellControl ctrl, Rectangle cellBounds, bool isDesigner, StiPivotElementStyle style)
        {
            try
            {
                if (Parent != null)
                {
                    Parent.Paint(ctrl, cellBounds, isDesigner, style);
                    return;
                }

                if (Field == null)
                    return;

                // The control stands at the cell's place on the canvas, so the field is drawn at its
                // origin; the cell sizes are hundredths of an inch at zoom 1.
                var clientRect = new RectangleD(0, 0, cellBounds.Width, cellBounds.Height);
                var rect = !ReferenceEquals(container.Report.Unit, StiUnit.HundredthsOfInch)
                    ? container.Report.Unit.ConvertFromHInches(clientRect)
                    : clientRect;

                // MaxSize is only ever widened, so a narrow cell never clips a field sized for a
                // wider one.
                if (Field.MaxSize.Width < rect.Width)
                    Field.MaxSize = new SizeD(rect.Width, Field.MaxSize.Height);

                Field.SetDirectDisplayRectangle(rect);

                var pivot = container.PivotTable;
                var isEven = container.Rows[Row].IsEven;

                #region Cell Style
                if (!this.IsHeader)
                {
                    Field.Brush = GetNonHeaderBackgroundBrush(pivot, style, isEven);

                    // A Transparent colour from the pivot settings means unset and falls back to
                    // the style's cell colour.
                    var foreColor = GetFieldForeColor(pivot);
                    foreColor = foreColor != Color.Transparent ? foreColor : GetStyleForeColor(style, isEven);

                    Field.TextBrush = Field.ConditionTextBrush ?? new StiSolidBrush(CheckNegativeColor(foreColor));
                }
                else
                {
                    // A header is a row header when it lies left of the header width and below the
                    // header rows; everything else is treated as a column header.
                    var isRow = this.Column < container.HeaderWidth && this.Row > container.HeaderHeight - 1;

                    var backColor = GetFieldBackColor(pivot);
                    var foreColor = GetFieldForeColor(pivot);

                    if (isRow)
                    {
                        foreColor = foreColor != Color.Transparent ? foreColor : style.RowHeaderForeColor;
                        backColor = backColor != Color.Transparent
                            ? (this.MouseEntered ? StiColorUtils.Light(backColor, 25) : backColor)
                            : this.MouseEntered ? style.HotRowHeaderBackColor : style.RowHeaderBackColor;
                    }
                    else
                    {
                        foreColor = foreColor != Color.Transparent ? foreColor : style.ColumnHeaderForeColor;
                        backColor = backColor != Color.Transparent
                            ? (this.MouseEntered ? StiColorUtils.Light(backColor, 25) : backColor)
                            : this.MouseEntered ? style.HotColumnHeaderBackColor : style.ColumnHeaderBackColor;
                    }

                    // While hovered, the hover colour replaces any condition brush.
                    Field.Brush = MouseEntered
                        ? new StiSolidBrush(backColor)
                        : Field.ConditionBrush ?? new StiSolidBrush(backColor);

                    Field.TextBrush = Field.ConditionTextBrush ?? new StiSolidBrush(foreColor);
                }
                #endregion

                using (var dc = ctrl.Drawing.Open())
                {
                    container.Painter.Paint(Field, new StiPaintEventArgs(dc, RectangleD.Empty));

                    if (this.DependedCells != null)
                        DrawArrow(dc, cellBounds.Height, style);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Opened draws a corner triangle; closed draws a right-pointing triangle, both at the
        /// vertical centre of the cell.
        /// </summary>
        private void DrawArrow(SWM.DrawingContext dc, double height, StiPivotElementStyle style)
        {
            var y = height / 2;
            var figure = Opened
                ? new[] { new System.Windows.Point(ArrowMargin + ArrowSize, y - 4), new System.Windows.Point(ArrowMargin + ArrowSize, y + 3), new System.Windows.Point(ArrowMargin, y + 3) }
                : new[] { new System.Windows.Point(ArrowMargin + 1, y - 4), new System.Windows.Point(ArrowMargin + ArrowSize, y), new System.Windows.Point(ArrowMargin + 1, y + 4) };

            var geometry = new SWM.StreamGeometry();
            using (var context = geometry.Open())
            {
                context.BeginFigure(figure[0], true, true);
                context.LineTo(figure[1], false, false);
                context.LineTo(figure[2], false, false);
            }

            var color = style.ColumnHeaderForeColor;
            dc.DrawGeometry(new SWM.SolidColorBrush(SWM.Color.FromArgb(color.A, color.R, color.G, color.B)), null, geometry);
        }

        private Color GetFieldForeColor(StiPivotTableElement pivot)
        {
            // Column titles, columns and column-total headers take the column colours; a total
            // only counts as a header when IsHeader is set, otherwise it falls to the totals branch.
            if (this.Field is StiCrossTitle || this.Field is StiCrossColumn || (this.Field is StiCrossColumnTotal && this.IsHeader))
                return pivot.Cells.Columns.ForeColor;

            if (this.Field is StiCrossRow || (this.Field is StiCrossRowTotal && this.IsHeader))
                return pivot.Cells.Rows.ForeColor;

            if (this.Field is StiCrossTotal)
                return pivot.Cells.Totals.ForeColor;

            return pivot.Cells.Data.ForeColor;
        }

        private Color GetFieldBackColor(StiPivotTableElement pivot)
        {
            if (this.Field is StiCrossTitle || this.Field is StiCrossColumn || (this.Field is StiCrossColumnTotal && this.IsHeader))
                return pivot.Cells.Columns.BackColor;

            if (this.Field is StiCrossRow || (this.Field is StiCrossRowTotal && this.IsHeader))
                return pivot.Cells.Rows.BackColor;

            if (this.Field is StiCrossTotal)
                return pivot.Cells.Totals.BackColor;

            return pivot.Cells.Data.BackColor;
        }

        /// <summary>
        /// Returns the engine's negative colour only when the text format asks for negatives in red
        /// and the original value parses as a decimal below zero.
        /// </summary>
        private Color CheckNegativeColor(Color color)
        {
            if (!StiNegativeColorChecker.IsNegativeInRed(Field.TextFormat))
                return color;

            var value = StiValueHelper.TryToNullableDecimal(Field.OriginalValue);
            return value is decimal decimalValue && decimalValue < 0 ? StiOptions.Engine.NegativeColor : color;
        }

        private StiBrush GetNonHeaderBackgroundBrush(StiPivotTableElement pivot, StiPivotElementStyle style, bool isEven)
        {
            Color color;
            // The selection colour overrides custom, alternating and condition colours, but hover
            // still applies on top.
            if (this == container.SelectedCell)
                color = style.SelectedCellBackColor;
            else
            {
                color = GetFieldBackColor(pivot);
                // Even rows with a custom colour are lightened by 15 to keep striping visible.
                color = color != Color.Transparent
                    ? (isEven ? StiColorUtils.Light(color, 15) : color)
                    : isEven ? style.AlternatingCellBackColor : style.CellBackColor;

                if (Field.ConditionBrush != null)
                {
                    // Non-solid condition brushes are returned as is, skipping the hover highlight.
                    if (!(Field.ConditionBrush is StiSolidBrush brush))
                        return Field.ConditionBrush;

                    // A solid condition colour is blended with the base, weighted by its alpha.
                    color = StiColorUtils.MixingColors(color, brush.Color, brush.Color.A);
                }
            }

            // Bright colours are darkened and dark colours lightened on hover, so it shows on either.
            if (this.MouseEntered)
                color = color.GetBrightness() > 0.5
                    ? StiColorUtils.ChangeDarkness(color, 0.2f)
                    : StiColorUtils.ChangeLightness(color, 0.2f);

            return new StiSolidBrush(color);
        }

        private Color GetStyleForeColor(StiPivotElementStyle style, bool isEven)
        {
            if (this != container.SelectedCell)
                return isEven ? style.AlternatingCellForeColor : style.CellForeColor;

            return style.SelectedCellForeColor;
        }

        /// <summary>
        /// Expands or collapses this header: shows or hides the dependent rows or columns and
        /// resizes the span. DependedCells must not be null. When collapsed, the total cell takes
        /// this cell as its Parent.
        /// </summary>
        internal void ChangeTotal(bool open, bool updateSize = true)
        {
            // Selection is cleared because the selected cell may become hidden.
            container.SelectedCell = null;
            this.Opened = open;

            foreach (var cell in this.DependedCells)
            {
                if (IsColumn)
                    container.Columns[cell.Column].Visible = Opened;
                else
                    container.Rows[cell.Row].Visible = Opened;
            }

            // When collapsed the cell spans the remaining levels down to the deepest one.
            if (IsColumn)
                RowSpan = Opened ? 1 : container.MaxColLevel - Level + 1;
            else
                ColSpan = Opened ? 1 : container.MaxRowLevel - Level + 1;

            if (this.TotalCell != null)
                TotalCell.Parent = Opened ? null : this;

            // On reopening, nested headers reapply their own state; the size is updated once by
            // the outermost call.
            if (open)
            {
                foreach (var item in DependedCells)
                {
                    if (item.DependedCells != null)
                        item.ChangeTotal(item.Opened, false);
                }
            }

            if (updateSize)
                container.UpdateSize();
        }

        /// <summary>
        /// The cell's rectangle on the grid, over its span. Hidden rows and columns add zero size,
        /// so a span over hidden tracks shrinks; the first row uses this cell's Height.
        /// </summary>
        internal Rectangle GetCellRect()
        {
            var rect = new Rectangle(
                container.Columns[Column].Left,
                container.Rows[Row].Top,
                container.Columns[Column].Visible ? container.Columns[Column].Width : 0,
                container.Rows[Row].Visible ? this.Height : 0);

            for (var i = 1; i < ColSpan; i++)
            {
                if (container.Columns[Column + i].Visible)
                    rect.Width += container.Columns[Column + i].Width;
            }

            for (var i = 1; i < RowSpan; i++)
            {
                if (container.Rows[Row + i].Visible)
                    rect.Height += container.Rows[Row + i].Height;
            }

            return rect;
        }

        internal void OnMouseMove(MouseEventArgs e)
        {
            Parent?.OnMouseMove(e);
        }

        internal void OnMouseEnter(MouseEventArgs e)
        {
            if (Parent != null)
            {
                Parent.OnMouseEnter(e);
                return;
            }

            MouseEntered = true;

            if (container.Control != null)
            {
                // The hand cursor marks the headers that open or close their group.
                if (DependedCells != null)
                    container.Control.Cursor = Cursors.Hand;

                container.Control.InvalidateVisual();
            }
        }

        internal void OnMouseLeave()
        {
            if (Parent != null)
            {
                Parent.OnMouseLeave();
                return;
            }

            MouseEntered = false;

            if (container.Control != null)
            {
                container.Control.Cursor = null;
                container.Control.InvalidateVisual();
            }
        }
        #endregion

        public StiPivotTableCell(StiPivotTableContainer container)
        {
            this.container = container;
            // New cells start expanded.
            Opened = true;
        }
    }
}
