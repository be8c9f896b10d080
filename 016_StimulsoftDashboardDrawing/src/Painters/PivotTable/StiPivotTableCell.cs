/*
 * Represents one cell of a pivot table grid: it holds the cell's layout, paints it through its
 * crosstab field, and handles selection, hover, expanding and collapsing, drill-down and hyperlink
 * clicks. Everything is shared through the owning container: its row and column lists (positions,
 * heights, visibility), the selected cell, the hosting control and the painter. A cell whose
 * Parent is set forwards painting and mouse events to that parent. Parent is assigned to a total
 * cell when its header collapses, so the merged area acts as one cell. ChangeTotal changes row or
 * column visibility and spans, then asks the container to recompute sizes once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Painters.PivotTable;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System.Windows.Forms;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    public class StiPivotTableCell
    {
        #region Fields
        /// <summary>
        /// Owning container, set only by the constructor; nearly every member reads rows, columns,
        /// selection or the control from it.
        /// </summary>
        private StiPivotTableContainer container;
        private bool isSelected;

        /// <summary>
        /// Arrow geometry in device pixels, computed once from StiScale.Factor when the type is
        /// initialised.
        /// </summary>
        public static float ARROW_MARGIN = 4 * (float)StiScale.Factor;
        public static int ARROW_MARGIN_INT = (int)Math.Round(4 * StiScale.Factor);
        public static float ARROW_SIZE = 6 * (float)StiScale.Factor;
        #endregion

        #region Properties
        /// <summary>
        /// Height of the cell's first row; GetCellRectD uses this, not Rows[Row].Height, for that
        /// row, and adds the container row heights for further spanned rows.
        /// </summary>
        public double Height { get; set; }
        public double Width { get; set; }
        /// <summary>
        /// Numbers of grid columns and rows covered; values of 1 or less add nothing beyond the
        /// first column or row.
        /// </summary>
        public int ColSpan { get; set; }
        public int RowSpan { get; set; }
        public int Row { get; set; }
        public int Column { get; set; }
        public int Level { get; set; }
        public StiPivotTableCell Parent { get; set; }
        public Dictionary<string, object> DrillDownParameters { get; set; }
        public string DrillDownPageKey { get; set; }
        /// <summary>
        /// A non-null list marks an expandable header: its cells' rows or columns are hidden on
        /// collapse, and an arrow is drawn.
        /// </summary>
        public List<StiPivotTableCell> DependedCells { get; set; }
        public StiPivotTableCell TotalCell { get; set; }
        public bool Opened { get; set; }
        public bool IsTotal { get; set; }
        public bool IsColumn { get; set; }
        public bool IsHeader { get; set; }
        public StiCrossField Field { get; set; }
        public Size MinimalTextSize { get; set; }
        public string ParentGuid { get; set; }
        public string Text { get; set; }
        public bool MouseEntered { get; set; }
        public string Hyperlink { get; set; }
        public string Tooltip { get; set; }
        public bool TooltipAsHyperlink { get; set; }

        /// <summary>
        /// Deselects a different previously selected cell first, which nulls the container's
        /// selection in that nested call; then records this cell or null. Assigning false on any
        /// cell therefore also clears another cell's selection.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (container.SelectedCell != null && container.SelectedCell.IsSelected && container.SelectedCell != this)
                    container.SelectedCell.IsSelected = false;

                container.SelectedCell = value ? this : null;

                this.isSelected = value;
                // Inflated by 2 pixels so the edges of the selection highlight are repainted too.
                var rect = GetCellRect(2);
                InvalidateContainerConrol(rect);
            }
        }

        #endregion

        /// <summary>
        /// Body cells are invalidated on the control, with the rectangle shifted by its parent's
        /// offset. Header cells are invalidated on the grandparent, along with the whole strip
        /// above and the strip to the left of the parent. For example, a parent at Left 50 also
        /// repaints x 0–50 at full height.
        /// </summary>
        internal void InvalidateContainerConrol(Rectangle cellRect)
        {
            if (container.Control != null)
            {
                if (!IsHeader)
                {
                    cellRect.X -= container.Control.Parent.Left;
                    cellRect.Y -= container.Control.Parent.Top;

                    container.Control.Invalidate(cellRect);
                }
                else
                {
                    var parent = container.Control.Parent.Parent;

                    parent.Invalidate(cellRect);

                    parent.Invalidate(new Rectangle(0, 0, parent.Width, container.Control.Parent.Top));
                    parent.Invalidate(new Rectangle(0, 0, container.Control.Parent.Left, parent.Height));
                }
            }
        }

        /// <summary>
        /// Any exception is written to Trace and swallowed, so one failing cell does not stop the
        /// rest of the grid from painting.
        /// </summary>
        internal void Paint(System.Windows.Forms.PaintEventArgs e, Rectangle cellBounds, bool isDesigner, StiPivotElementStyle style, bool content, int scrollLeft, int scrollTop)
        {
            try
            {
                if (Parent != null)
                {
                    Parent.Paint(e, cellBounds, isDesigner, style, content, scrollLeft, scrollTop);
                    return;
                }

                if (Field == null)
                    return;

                // The pixel rectangle is turned back into unscaled units, then scroll is removed.
                // For example, with Factor 2, X 200 becomes 100, and scrollLeft 40 subtracts 20,
                // giving 80.
                var clientRect = GetCellRectD()
                    .Multiply(1d / StiScale.Factor);

                clientRect.X -= scrollLeft / StiScale.Factor;
                clientRect.Y -= scrollTop / StiScale.Factor;

                // Page zoom applies only while designing; at runtime the cell is drawn at zoom 1.
                var zoom = container.PivotTable.Page.Report.IsDesigning ? container.PivotTable.Page.Zoom : 1;

                Field.Page.Report.Info.Zoom = zoom;

                // The field expects its display rectangle in report units, so it is converted from
                // hundredths of an inch unless the page already uses them.
                var rect = !ReferenceEquals(Field.Page.Unit, StiUnit.HundredthsOfInch)
                    ? container.Report.Unit.ConvertFromHInches(clientRect.Divide(zoom))
                    : clientRect.Divide(zoom);

                // The field's maximum width is widened to the cell width so the field is not
                // limited to a narrower width than its cell.
                if (Field.MaxSize.Width < rect.Width)
                    Field.MaxSize = new SizeD(rect.Width, Field.MaxSize.Height);

                Field.SetDirectDisplayRectangle(rect);

                var pivot = container.PivotTable;

                #region Cell Style
                if (!this.IsHeader)
                {
                    Field.Brush = GetNonHeaderBackgroundBrush(pivot, style, container.Rows[Row].IsEven);

                    var foreColor = GetFieldForeColor(pivot);

                    // Transparent from the element settings means no color was set, so the style
                    // color is used.
                    foreColor = foreColor != Color.Transparent 
                        ? foreColor 
                        : GetStyleForeColor(style, container.Rows[Row].IsEven);

                    // The negative-value color replaces the normal color, and a hyperlink color
                    // then overrides even that.
                    foreColor = CheckNegativeColor(foreColor);

                    if (this.Hyperlink != null)
                    {
                        foreColor = StiColor.Get("165dc8");
                        Field.Font = StiFontUtils.ChangeFontStyleUnderline(Field.Font, true);
                    }

                    // A conditional text brush takes precedence over every color computed above.
                    Field.TextBrush = Field.ConditionTextBrush ?? new StiSolidBrush(foreColor);
                }
                else
                {
                    // A header counts as a row header when it lies in the left header columns and
                    // below the header rows. For example, with HeaderWidth 2 and HeaderHeight 3,
                    // the cell at column 1 and row 3 qualifies, but row 2 does not.
                    bool isRow = this.Column < container.HeaderWidth && this.Row > container.HeaderHeight - 1;

                    var backColor = GetFieldBackColor(pivot);
                    var foreColor = GetFieldForeColor(pivot);

                    if (isRow)
                    {
                        foreColor = foreColor != Color.Transparent ? foreColor : style.RowHeaderForeColor;
                        // On hover, a custom color is lightened by 25; otherwise the style's hot
                        // color is used.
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

                    // While hovered, the conditional brush is ignored so the hover color shows.
                    Field.Brush = MouseEntered 
                        ? new StiSolidBrush(backColor) 
                        : Field.ConditionBrush ?? new StiSolidBrush(backColor);

                    Field.TextBrush = Field.ConditionTextBrush ?? new StiSolidBrush(foreColor);
                }
                #endregion

                Field.SetTextInternal(this.Text);

                // The clip rectangle of the paint event is passed as the painting area.
                container.Painter.Paint(Field, new StiPaintEventArgs(e.Graphics, ToRectangleD(e.ClipRectangle)));

                // draw arrow
                if (this.DependedCells != null)
                {
                    using (var path = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        // Back to scaled pixels, still scroll-adjusted. y is the vertical middle
                        // before zoom, because the transform below multiplies by zoom.
                        var rectD = clientRect.Multiply(StiScale.Factor);

                        float y = (float)rectD.Height / (float)zoom / 2;

                        // Expanded cells get a right triangle with its right angle at the lower
                        // right. Collapsed cells get a triangle pointing right.
                        if (Opened)
                        {
                            path.AddLine(ARROW_MARGIN + ARROW_SIZE, y - 4 * (float)StiScale.Factor, ARROW_MARGIN + ARROW_SIZE, y + 3 * (float)StiScale.Factor);
                            path.AddLine(ARROW_MARGIN + ARROW_SIZE, y + 3 * (float)StiScale.Factor, ARROW_MARGIN, y + 3 * (float)StiScale.Factor);
                            path.CloseFigure();
                        }
                        else
                        {
                            path.AddLine(ARROW_MARGIN + 1, y - 4 * (float)StiScale.Factor, ARROW_MARGIN + ARROW_SIZE, y);
                            path.AddLine(ARROW_MARGIN + ARROW_SIZE, y, ARROW_MARGIN + 1, y + 4 * (float)StiScale.Factor);
                            path.CloseFigure();
                        }

                        var g = e.Graphics;
                        // Saving and restoring the graphics state keeps this clip, transform and
                        // smoothing from affecting later drawing.
                        var state = g.Save();
                        try
                        {
                            g.SetClip((RectangleF)rectD.ToRectangle());
                            g.TranslateTransform((float)rectD.X, (float)rectD.Y);
                            g.ScaleTransform((float)zoom, (float)zoom);
                            g.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                            // The arrow always uses the style's column-header fore color, whatever
                            // the cell type.
                            using (var fillBrush = new System.Drawing.SolidBrush(style.ColumnHeaderForeColor))
                                g.FillPath(fillBrush, path);
                        }
                        finally { g.Restore(state); }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Maps the field type to a settings group. Column and row totals count as headers only
        /// when IsHeader is set; otherwise they fall through to the later checks. The order of the
        /// tests decides which group wins.
        /// </summary>
        private Color GetFieldForeColor(StiPivotTableElement pivot)
        {
            if (this.Field is StiCrossTitle || this.Field is StiCrossColumn || (this.Field is StiCrossColumnTotal && this.IsHeader))
            {
                return pivot.Cells.Columns.ForeColor;
            }
            else if (this.Field is StiCrossRow || (this.Field is StiCrossRowTotal && this.IsHeader))
            {
                return pivot.Cells.Rows.ForeColor;
            }
            else if (this.Field is StiCrossTotal)
            {
                return pivot.Cells.Totals.ForeColor;
            }
            else
            {
                return pivot.Cells.Data.ForeColor;
            }
        }

        /// <summary>
        /// Same mapping as GetFieldForeColor, but for background colors.
        /// </summary>
        private Color GetFieldBackColor(StiPivotTableElement pivot)
        {
            if (this.Field is StiCrossTitle || this.Field is StiCrossColumn || (this.Field is StiCrossColumnTotal && this.IsHeader))
            {
                return pivot.Cells.Columns.BackColor;
            }
            else if (this.Field is StiCrossRow || (this.Field is StiCrossRowTotal && this.IsHeader))
            {
                return pivot.Cells.Rows.BackColor;
            }
            else if (this.Field is StiCrossTotal)
            {
                return pivot.Cells.Totals.BackColor;
            }
            else
            {
                return pivot.Cells.Data.BackColor;
            }
        }

        /// <summary>
        /// Applies only when the text format asks for negatives in red. If the original value is
        /// null or not numeric, the given color is kept.
        /// </summary>
        private Color CheckNegativeColor(Color color)
        {
            if (StiNegativeColorChecker.IsNegativeInRed(Field.TextFormat))
            {
                var value = StiValueHelper.TryToNullableDecimal(Field.OriginalValue);

                return value is decimal decimalValue && decimalValue < 0
                    ? StiOptions.Engine.NegativeColor
                    : color;
            }
            else
                return color;
        }

        /// <summary>
        /// Precedence: the selected-cell style color ignores element and conditional colors.
        /// Otherwise the element color is used, lightened by 15 on even rows, or the style's
        /// alternating or normal color. A solid conditional brush is mixed in using its alpha. Any
        /// other conditional brush is returned directly, which also skips the hover highlight.
        /// </summary>
        private StiBrush GetNonHeaderBackgroundBrush(StiPivotTableElement pivot, StiPivotElementStyle style, bool isEven)
        {
            Color color;
            if (this == container.SelectedCell)
                color = style.SelectedCellBackColor;
            else
            {
                color = GetFieldBackColor(pivot);
                color = color != Color.Transparent
                    ? (isEven ? StiColorUtils.Light(color, 15) : color)
                    : isEven ? style.AlternatingCellBackColor : style.CellBackColor;

                if (Field.ConditionBrush != null)
                {
                    if (!(Field.ConditionBrush is StiSolidBrush brush))
                        return Field.ConditionBrush;

                    color = StiColorUtils.MixingColors(color, brush.Color, brush.Color.A);
                }
            }

            if (this.MouseEntered)
                color = GetHighlightedColor(color);

            return new StiSolidBrush(color);
        }

        /// <summary>
        /// Bright colors (brightness over 0.5) are darkened and dark ones are lightened, by 0.2, so
        /// the highlight stays visible.
        /// </summary>
        private static Color GetHighlightedColor(Color originalColor)
        {
            if (originalColor.GetBrightness() > 0.5)
                return StiColorUtils.ChangeDarkness(originalColor, 0.2f);
            else
                return StiColorUtils.ChangeLightness(originalColor, 0.2f);
        }

        /// <summary>
        /// The selected cell's style color wins over the alternating and normal colors.
        /// </summary>
        internal Color GetStyleForeColor(StiPivotElementStyle style, bool isEven)
        {
            if (this != container.SelectedCell)
            {
                return isEven ? style.AlternatingCellForeColor : style.CellForeColor;
            }

            return style.SelectedCellForeColor;
        }

        /// <summary>
        /// Requires DependedCells to be non-null. The selection is cleared because hiding rows or
        /// columns can remove the selected cell from view.
        /// </summary>
        internal void ChangeTotal(bool open, bool updateSize = true)
        {
            container.SelectedCell = null;
            this.Opened = open;

            foreach (StiPivotTableCell cell in this.DependedCells)
            {
                if (IsColumn)
                    container.Columns[cell.Column].Visible = Opened;
                else
                    container.Rows[cell.Row].Visible = Opened;
            }

            // A collapsed header spans every deeper level. For example, with MaxRowLevel 3 and
            // Level 1, ColSpan becomes 3; when opened, it returns to 1.
            if (IsColumn)
                RowSpan = Opened ? 1 : container.MaxColLevel - Level + 1;
            else
                ColSpan = Opened ? 1 : container.MaxRowLevel - Level + 1;

            if (this.TotalCell != null)
            {
                // While collapsed, the total cell forwards painting and mouse events to this
                // header.
                TotalCell.Parent = Opened ? null : this;
            }

            // Opening made every dependent row or column visible, so each nested expandable header
            // reapplies its own state. updateSize is false so sizes are recomputed only once,
            // below.
            if (open)
            {
                foreach (StiPivotTableCell item in DependedCells)
                {
                    if (item.DependedCells != null)
                    {
                        item.ChangeTotal(item.Opened, false);
                    }
                }
            }

            if (updateSize)
            {
                container.UpdateSize();
            }
        }

        /// <summary>
        /// Pixel rectangle grown on each side. For example, 10×20 at (5,5) with inflate 2 becomes
        /// 14×24 at (3,3).
        /// </summary>
        internal Rectangle GetCellRect(int inflate = 1)
        {
            var rect = GetCellRectD().ToRectangle();
            rect.Inflate(inflate, inflate);

            return rect;
        }

        /// <summary>
        /// Position comes from the column's Left and the row's Top. A hidden first column or row
        /// gives zero width or height, and spanned columns or rows add only their visible sizes.
        /// For example, span 3 with widths 50, 40 (hidden) and 30 at zoom 1 gives width 80.
        /// Column+ColSpan and Row+RowSpan must stay within the container lists.
        /// </summary>
        internal RectangleD GetCellRectD()
        {
            double zoom = container.PivotTable?.Page != null && container.PivotTable.Page.Report.IsDesigning
                ? container.PivotTable.Page.Zoom
                : 1;

            var x = container.Columns[Column].Left * zoom;
            var y = container.Rows[Row].Top * zoom;

            var rect = new RectangleD(
                x,
                y,
                container.Columns[Column].Visible
                    ? container.Columns[Column].Width * zoom
                    : 0,
                container.Rows[Row].Visible
                    ? this.Height * zoom
                    : 0);

            for (int i = 1; i < ColSpan; i++)
            {
                if (container.Columns[Column + i].Visible)
                    rect.Width += container.Columns[Column + i].Width * zoom;
            }

            for (int i = 1; i < RowSpan; i++)
            {
                if (container.Rows[Row + i].Visible)
                    rect.Height += container.Rows[Row + i].Height * zoom;
            }

            return rect;
        }

        private RectangleD ToRectangleD(Rectangle rect)
        {
            return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Packs the target page key and the drill-down parameters into a hashtable; the parameters
        /// list is empty when none are set. The container then opens it in a new tab.
        /// </summary>
        private void ShowDashboard()
        {
            var parameters = this.DrillDownParameters?
                .Select(d => new DictionaryEntry(d.Key, d.Value)).ToList() ?? new List<DictionaryEntry>();

            Hashtable info = new Hashtable
            {
                { "pageGuid", this.DrillDownPageKey },
                { "parameters", parameters }
            };

            container.OpenNewTab(new StiValueEventArgs(info));
        }

        /// <summary>
        /// Only forwards to Parent; a cell without a parent does nothing on move.
        /// </summary>
        internal void OnMouseMove(MouseEventArgs e)
        {
            Parent?.OnMouseMove(e);
        }

        /// <summary>
        /// Priority order: toggling a collapsible header, then drill-down, then hyperlink. Only the
        /// first matching action runs.
        /// </summary>
        internal void OnMouseClick()
        {
            if (Parent != null)
            {
                Parent.OnMouseClick();
                return;
            }

            if (this.DependedCells != null && this.TotalCell != null)
            {
                ChangeTotal(!this.Opened);
            }
            else if (!string.IsNullOrWhiteSpace(DrillDownPageKey))
            {
                ShowDashboard();
            }
            else if (this.Hyperlink != null
                && !StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(container, this.Hyperlink)
                && !string.IsNullOrWhiteSpace(this.Hyperlink))
            {
                Hashtable info = new Hashtable
                {
                    { "hyperlink", this.Hyperlink }
                };

                container.OpenLink(new StiValueEventArgs(info));
            }

            // Body cells are selected after any click action, including drill-down or hyperlink.
            if (!this.IsHeader)
                IsSelected = true;
        }

        internal void OnMouseEnter(EventArgs e)
        {
            if (Parent != null)
            {
                Parent.OnMouseEnter(e);
                return;
            }

            MouseEntered = true;

            // The hand cursor marks only cells that react to clicks. The 4-pixel inflation covers
            // the hover highlight's edges.
            if ((DependedCells != null || !string.IsNullOrWhiteSpace(DrillDownPageKey) || this.Hyperlink != null) && container.Control != null)
                container.Control.Cursor = System.Windows.Forms.Cursors.Hand;

            InvalidateContainerConrol(GetCellRect(4));
        }

        internal void OnMouseLeave(EventArgs e)
        {
            if (Parent != null)
            {
                Parent.OnMouseLeave(e);
                return;
            }

            MouseEntered = false;

            // Without a control there is nothing to repaint, so the cursor is left unchanged.
            if (container.Control != null)
            {
                InvalidateContainerConrol(GetCellRect(4));
                container.Control.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        public StiPivotTableCell(StiPivotTableContainer container)
        {
            this.container = container;
            // Cells start expanded, matching the columns and rows, which start visible.
            Opened = true;
        }
    }
}
