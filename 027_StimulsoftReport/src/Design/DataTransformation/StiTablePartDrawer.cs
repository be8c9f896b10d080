using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.DataTransformation
{
    /// <summary>
    /// Paints a header cell of the data transformation's sample grid: the grid's own header, then at its
    /// right the marks of the column's rules, an arrow for its sort (up ascending, down descending), a
    /// funnel for its filters (also the user's filters) and a dot for its actions. Other cells paint as usual.
    /// The column of a header is the item at its index in columns (a StiDataTransformationColumn).
    /// </summary>
    public class StiTablePartDrawer
    {
        #region Methods
        public void DrawCell()
        {
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || e.ColumnIndex >= columns.Count)
                return;

            var key = (columns[e.ColumnIndex] as StiDataTransformationColumn)?.Key;
            if (key == null)
                return;

            e.Paint(e.CellBounds, DataGridViewPaintParts.All);

            var rect = e.CellBounds;
            var size = rect.Height / 3;
            var x = rect.Right - size - 4;
            var y = rect.Top + (rect.Height - size) / 2;
            var color = grid.ColumnHeadersDefaultCellStyle.ForeColor;

            using (var brush = new SolidBrush(color))
            {
                var sort = sorts?.FirstOrDefault(r => r.Key == key);
                if (sort != null && sort.Direction != StiDataSortDirection.None)
                {
                    e.Graphics.FillPolygon(brush, sort.Direction == StiDataSortDirection.Ascending
                        ? new[] { new Point(x, y + size), new Point(x + size, y + size), new Point(x + size / 2, y) }
                        : new[] { new Point(x, y), new Point(x + size, y), new Point(x + size / 2, y + size) });
                    x -= size + 4;
                }

                if (HasRule(filters, key) || HasRule(userFilters, key))
                {
                    e.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + size, y), new Point(x + size / 2 + 1, y + size / 2),
                        new Point(x + size / 2 + 1, y + size), new Point(x + size / 2 - 1, y + size), new Point(x + size / 2 - 1, y + size / 2) });
                    x -= size + 4;
                }

                if (actions != null && actions.Any(r => r.Key == key))
                    e.Graphics.FillEllipse(brush, x, y, size, size);
            }

            e.Handled = true;
        }

        private static bool HasRule(List<StiDataFilterRule> rules, string key)
        {
            return rules != null && rules.Any(r => r.Key == key);
        }
        #endregion

        #region Fields
        private readonly DataGridViewCellPaintingEventArgs e;
        private readonly DataGridView grid;
        private readonly IList columns;
        private readonly List<StiDataSortRule> sorts;
        private readonly List<StiDataFilterRule> filters;
        private readonly List<StiDataActionRule> actions;
        private readonly List<StiDataFilterRule> userFilters;
        #endregion

        public StiTablePartDrawer(DataGridViewCellPaintingEventArgs e, DataGridView grid, IList columns,
            List<StiDataSortRule> sorts, List<StiDataFilterRule> filters, List<StiDataActionRule> actions, List<StiDataFilterRule> userFilters)
        {
            this.e = e;
            this.grid = grid;
            this.columns = columns;
            this.sorts = sorts;
            this.filters = filters;
            this.actions = actions;
            this.userFilters = userFilters;
        }
    }
}
