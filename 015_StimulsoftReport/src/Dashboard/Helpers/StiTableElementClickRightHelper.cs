/*
 * Keeps one right-click point per table element, keyed by its key, and raises a static event when
 * a table header is right-clicked. Handlers read the stored point back scaled by the table's zoom,
 * and the point is removed once the event returns.
 */
using Stimulsoft.Base.Drawing;
using System.Collections;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    public static class StiTableElementClickRightHelper
    {
        /// <summary>
        /// Shared by all tables. Assigning a point for a key that is already present replaces the
        /// earlier point.
        /// </summary>
        private static Hashtable hash { get; set; } = new Hashtable();

        public static event StiTableElementClickEventHandler TableHeaderClickRight;

        public static void InvokeTableHeaderClickRight(IStiTableElement table, StiDataTable dataTable, string columnKey, RectangleD rect)
        {
            if (TableHeaderClickRight != null)
			{
                TableHeaderClickRight(table, new StiTableElementClickEventArgs
                {
                    DataTable = dataTable,
                    ColumnKey = columnKey,
                    Rect = rect
                });
            }

            // The stored point is cleared after raising the event, so handlers calling
            // GetPointClick for this table still get it.
            ResetClick(table);
        }

        public static void SetPointClick(IStiTableElement table, PointD point)
        {
            hash[table.GetKey()] = point;
        }

        public static PointD? GetPointClick(IStiTableElement table)
        {
            if (table != null && hash.ContainsKey(table.GetKey()))
            {
                var point = (PointD)hash[table.GetKey()];
                // Points are stored unscaled. For example, a stored (10, 20) at Zoom 1.5 comes
                // back as (15, 30).
                return new PointD(point.X * table.Zoom, point.Y * table.Zoom);
            }
            return null;
        }

        public static void ResetClick(IStiTableElement table)
        {
            if (table != null && hash.ContainsKey(table.GetKey()))
            {
                hash.Remove(table.GetKey());
            }
        }
    }
}
