/*
 * Draws a boolean table cell as a small square checkbox centred in the cell: empty for false, a
 * check mark for true, and a filled inner square for null or non-bool values. The box and its
 * marks scale with the zoom. Each of the three colors follows the same fallback: the column's fore
 * color, then the table's data-cell fore color, then a fixed constant that depends on whether the
 * cell is selected.
 */
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.App;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    internal static class StiBoolCellWpfPainter
    {
        /// <summary>
        /// Convenience overload that takes the zoom from the table and draws the cell as not
        /// selected.
        /// </summary>
        internal static void Draw(System.Windows.Media.DrawingContext dc, RectangleD rectD, StiTableElement table, StiTableColumn column, object boolObj)
        {
            Draw(dc, rectD, table, column, boolObj, (float)table.Zoom);
        }

        internal static void Draw(System.Windows.Media.DrawingContext dc, RectangleD rectD, StiTableElement table, StiTableColumn column, object boolObj, float zoom = 1, bool isSelected = false)
        {
            var state = GetState(boolObj);

            // Box side is 14 pixels times zoom, centred in rectD. Converting it to an integer
            // rectangle keeps the inner marks on whole pixels.
            float scale = 14 * zoom;

            var rect = new RectangleD(
                rectD.X + (rectD.Width - scale) / 2,
                rectD.Y + (rectD.Height - scale) / 2,
                scale,
                scale).ToRectangle();

            dc.DrawRectangle(null, GetBorderColor(table, column, isSelected).ToWpfPen(1), new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));

            if (state == CheckState.Indeterminate)
            {
                // The inset is truncated to whole pixels, then the size is grown by one. At zoom 1
                // the 14-pixel box loses 3 pixels per side, giving 8, then becomes 9.
                rect.Inflate(-(int)(3f * zoom), -(int)(3f * zoom));
                rect.Width++;
                rect.Height++;
                dc.DrawRectangle(GetIndeterminateCheckColor(table, column, isSelected).ToWpfBrush(), null, rect.ToRect());
            }

            if (state == CheckState.Checked)
            {
                // At zoom 1 this leaves a 6x6 area for the check mark.
                rect.Inflate(-(int)(4f * zoom), -(int)(4f * zoom));

                // The check runs from 70% down the left edge to the bottom centre, then up to the
                // top-right corner. The box is square, so Width serves as the vertical measure.
                var point1 = new System.Windows.Point(rect.X, rect.Y + rect.Width * 0.7f);
                var point2 = new System.Windows.Point(rect.X + rect.Width * 0.5f, rect.Bottom);
                var point3 = new System.Windows.Point(rect.Right, rect.Y);

                var pen = GetCheckColor(table, column, isSelected).ToWpfPen(2);
                pen.StartLineCap = System.Windows.Media.PenLineCap.Triangle;
                pen.EndLineCap = System.Windows.Media.PenLineCap.Triangle;

                dc.DrawLine(pen, point1, point2);
                dc.DrawLine(pen, point2, point3);
            }
        }
        /// <summary>
        /// A Transparent color counts as "not set" at each fallback step. The same test is used by
        /// the two color getters below.
        /// </summary>
        private static System.Drawing.Color GetBorderColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            if (column.ForeColor != System.Drawing.Color.Transparent)
                return column.ForeColor;

            var foreColor = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor);
            if (foreColor != System.Drawing.Color.Transparent)
                return foreColor;

            return !isSelected ? StiElementConsts.Table.BorderColor : StiElementConsts.Table.CheckBoxCell.SelectedBorderColor;
        }
        private static System.Drawing.Color GetIndeterminateCheckColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            if (column.ForeColor != System.Drawing.Color.Transparent)
                return column.ForeColor;

            var foreColor = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor);
            if (foreColor != System.Drawing.Color.Transparent)
                return foreColor;

            return !isSelected ? StiElementConsts.Table.CheckBoxCell.IndeterminateCheckColor : StiElementConsts.Table.CheckBoxCell.SelectedIndeterminateCheckColor;
        }

        private static System.Drawing.Color GetCheckColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            if (column.ForeColor != System.Drawing.Color.Transparent)
                return column.ForeColor;

            var foreColor = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor);
            if (foreColor != System.Drawing.Color.Transparent)
                return foreColor;

            // A selected checkbox with no configured color gets a white check mark.
            return !isSelected ? StiElementConsts.Table.CheckBoxCell.CheckColor : System.Drawing.Color.White;
        }

        /// <summary>
        /// Anything that is not a boxed bool, including null, is shown as indeterminate.
        /// </summary>
        private static CheckState GetState(object boolObj)
        {
            if (boolObj == null || !(boolObj is bool))
                return CheckState.Indeterminate;

            return !(bool)boolObj ? CheckState.Unchecked : CheckState.Checked;
        }
    }
}
