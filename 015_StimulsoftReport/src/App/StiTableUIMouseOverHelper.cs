/*
 * Records the last mouse-over position per table in a static dictionary keyed by the table's Key
 * string, which GetKey writes back onto the table. Points are stored unscaled. GetMouseOverPoint
 * multiplies them by the table's Zoom and StiScale.Factor. It returns null for a null table or one
 * with no recorded point, and ResetMouseOverPoint removes the entry.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.App
{
    public static class StiTableUIMouseOverHelper
    {
        #region Fields
        private static readonly Dictionary<string, PointD> tableKeyToMouseOverPoint = new Dictionary<string, PointD>();
        #endregion

        #region Properties
        #endregion

        #region Methods
        /// <summary>
        /// A null table is not checked here and goes straight to GetKey.
        /// </summary>
        public static void SetMouseOverPoint(IStiTableUI table, PointD point) => tableKeyToMouseOverPoint[GetKey(table)] = point;

        public static PointD? GetMouseOverPoint(IStiTableUI table)
        {
            if (table == null)
                return null;

            if (!tableKeyToMouseOverPoint.TryGetValue(GetKey(table), out var point))
                return null;

            return new PointD(point.X * table.Zoom * StiScale.Factor, point.Y * table.Zoom * StiScale.Factor);
        }

        public static void ResetMouseOverPoint(IStiTableUI table)
        {
            if (table == null)
                return;

            tableKeyToMouseOverPoint.Remove(GetKey(table));
        }

        private static string GetKey(IStiTableUI table)
        {
            table.Key = Base.StiKeyHelper.GetOrGeneratedKey(table.Key);

            return table.Key;
        }
        #endregion
    }
}
