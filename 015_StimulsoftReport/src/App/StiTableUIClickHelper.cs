/*
 * Keeps one click position per table and raises a static header-click event. Positions are stored
 * unscaled in a static dictionary keyed by the table's Key string, and stay there until ResetClick
 * removes them. GetPointClick scales the stored point by the table's zoom and the global scale
 * factor, and returns null for a null table or one with no recorded click.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.App
{
    public static class StiTableUIClickHelper
    {
        #region Fields
        /// <summary>
        /// Every table shares this map, so two tables with the same Key read and overwrite one
        /// entry.
        /// </summary>
        private static readonly Dictionary<string, PointD> tableKeyToClickPoint = new();
        #endregion

        #region Properties
        #endregion

        #region Events
        public static event StiTableUIColumnClickEventHandler TableHeaderClick;
        #endregion

        #region Methods
        public static void InvokeTableHeaderClick(IStiTableUI table, object column) => 
            TableHeaderClick?.Invoke(table, new StiTableUIColumnClickEventArgs() { Column = column });

        public static void SetPointClick(IStiTableUI table, PointD point) => tableKeyToClickPoint[GetKey(table)] = point;

        public static PointD? GetPointClick(IStiTableUI table)
        {
            if (table == null) 
                return null;

            if (!tableKeyToClickPoint.TryGetValue(GetKey(table), out var point))
                return null;

            // For example, a stored (10, 20) with Zoom 2 and Factor 1.5 returns (30, 60).
            return new PointD(point.X * table.Zoom * StiScale.Factor, point.Y * table.Zoom * StiScale.Factor);
        }

        public static void ResetClick(IStiTableUI table)
        {
            if (table == null) 
                return;

            tableKeyToClickPoint.Remove(GetKey(table));
        }

        private static string GetKey(IStiTableUI table)
        {
            // The key is written back onto the table, so later calls look up the same entry.
            table.Key = Base.StiKeyHelper.GetOrGeneratedKey(table.Key);

            return table.Key;
        }
        #endregion
    }
}
