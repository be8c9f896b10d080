/*
 * Draws a checkbox inside a dashboard table cell from the cell's value. Draw first lets an icon
 * condition for the column draw its icon and narrow the cell. It then centres a square box in what
 * remains and strokes its border. A missing or non-boolean value adds a filled inner square, and
 * true adds an antialiased check mark. Each colour uses the same fallback order: column fore
 * colour, then the table's data-cell fore colour, then a fixed constant for the selected or
 * unselected state.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.App;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
    internal static class StiBoolCellPainter
    {
        internal static void Draw(System.Drawing.Graphics g, RectangleD rectD, StiTableElement table, object[] rowValues, string[] columnKeys, StiTableColumn column, object boolObj)
        {
            // Convenience overload that takes the zoom from the table and draws in the unselected
            // style.
            Draw(g, rectD, table, rowValues, columnKeys, column, boolObj, (float)table.Zoom);
        }

        internal static void Draw(System.Drawing.Graphics g, RectangleD rectD, StiTableElement table, object[] rowValues, string[] columnKeys,
            StiTableColumn column, object boolObj, float zoom = 1f, bool isSelected = false)
        {
            // When an icon condition applies, the icon is drawn first and the content rectangle
            // shrinks, so the checkbox centres in the space left over.
            var iconCondition = StiTableElementConditionHelper.getIconCondition(column.Key, table, rowValues, columnKeys);
            if (iconCondition != null && iconCondition.IconAlignment != StiIconAlignment.None)
            {
                StiConditionIconPainter.DrawIcon(g, iconCondition, rectD, zoom);
                rectD = StiConditionIconPainter.AdjustCellContentRectWithIcon(rectD, iconCondition);
            }

            var state = GetState(boolObj);

            // The box side scales with zoom and the global scale factor; e.g. a 100 by 30 cell at
            // zoom 1 and factor 1 gives a 14-unit square offset 43 across and 8 down.
            var square = 14 * zoom * Base.StiScale.Factor;
            var sqRect = new RectangleD(rectD.X + ((rectD.Width - square) / 2), rectD.Y + ((rectD.Height - square) / 2), square, square).ToRectangle();

            using (var borderPen = new System.Drawing.Pen(GetBorderColor(table, column, isSelected)))
                g.DrawRectangle(borderPen, sqRect.X, sqRect.Y, sqRect.Width, sqRect.Height);

            if (state == CheckState.Indeterminate)
            {
                // The inset is truncated to whole pixels, so zoom 0.5 insets by 1; at zoom 1 the
                // 14-pixel box becomes 8 by 8, then 9 by 9 after the two increments.
                sqRect.Inflate(-(int)(3 * zoom), -(int)(3 * zoom));
                sqRect.Width++;
                sqRect.Height++;

                using (var brush = new System.Drawing.SolidBrush(GetIndeterminateCheckColor(table, column, isSelected)))
                    g.FillRectangle(brush, sqRect);
            }

            if (state == CheckState.Checked)
            {
                // At zoom 1 the 14-pixel box shrinks to 6 by 6. The mark runs from the left edge
                // at 70% of the height, down to the bottom middle and up to the top-right corner.
                // Width serves as the vertical offset because the box is square.
                sqRect.Inflate(-(int)(4 * zoom), -(int)(4 * zoom));

                var startPoint = new PointF(sqRect.X, sqRect.Y + (sqRect.Width * 0.7f));
                var middlePoint = new PointF(sqRect.X + (sqRect.Width * 0.5f), sqRect.Bottom);
                var endPoint = new PointF(sqRect.Right, sqRect.Y);

                // The previous smoothing mode is put back after the mark, so antialiasing does not
                // carry into later drawing on the same Graphics.
                var saveSmoothingMode = g.SmoothingMode;
                g.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                var checkColor = GetCheckColor(table, column, isSelected);
                // Only the check mark colour passes through the table's conditions for this row;
                // the border and fill colours do not.
                checkColor = StiTableElementConditionHelper.ProcessForeColor(checkColor, column.Key, table, rowValues, columnKeys);

                using (var pen = new System.Drawing.Pen(checkColor))
                {
                    // The stroke stays 2 units wide at any zoom, while the box itself scales.
                    pen.Width = 2f;
                    pen.StartCap = global::System.Drawing.Drawing2D.LineCap.Round;
                    pen.EndCap = global::System.Drawing.Drawing2D.LineCap.Round;

                    g.DrawLine(pen, startPoint, middlePoint);
                    g.DrawLine(pen, middlePoint, endPoint);
                }

                g.SmoothingMode = saveSmoothingMode;
            }
        }

        private static global::System.Drawing.Color GetBorderColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            // Transparent counts as unset at each step and falls through to the next source.
            if (column.ForeColor != global::System.Drawing.Color.Transparent)
                return column.ForeColor;

            var clr = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor, true);
            if (clr != global::System.Drawing.Color.Transparent)
                return clr;

            if (!isSelected)
                return Base.Dashboard.StiElementConsts.Table.BorderColor;
            else
                return Base.Dashboard.StiElementConsts.Table.CheckBoxCell.SelectedBorderColor;
        }

        private static global::System.Drawing.Color GetIndeterminateCheckColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            if (column.ForeColor != global::System.Drawing.Color.Transparent)
                return column.ForeColor;

            var clr = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor, true);
            if (clr != global::System.Drawing.Color.Transparent)
                return clr;

            if (!isSelected)
                return Base.Dashboard.StiElementConsts.Table.CheckBoxCell.IndeterminateCheckColor;
            else
                return Base.Dashboard.StiElementConsts.Table.CheckBoxCell.SelectedIndeterminateCheckColor;
        }

        private static global::System.Drawing.Color GetCheckColor(StiTableElement table, StiTableColumn column, bool isSelected)
        {
            if (column.ForeColor != global::System.Drawing.Color.Transparent)
                return column.ForeColor;

            var clr = StiAppColorParser.GetForeColor(table, table.Cells.Data.ForeColor, true);
            if (clr != global::System.Drawing.Color.Transparent)
                return clr;

            // In the selected state the check mark falls back to white rather than a table
            // constant.
            if (!isSelected)
                return Base.Dashboard.StiElementConsts.Table.CheckBoxCell.CheckColor;
            else
                return global::System.Drawing.Color.White;
        }

        private static CheckState GetState(object boolObj)
        {
            // Null and any non-bool value, such as a string or number, show the indeterminate
            // state.
            if (boolObj == null || !(boolObj is bool))
                return CheckState.Indeterminate;

            return ((bool)boolObj) ? CheckState.Checked : CheckState.Unchecked;
        }
    }
}
