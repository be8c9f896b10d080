/*
 * Builds a placeholder data table for an element's thumbnail from its meters alone; an element
 * with no meters yields an empty table.
 */
using System.Collections.Generic;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers;

internal static class StiWpfThumbnailDataHelper
{
    #region Methods
    public static StiDataTable Get(IStiElement element)
    {
        var dataTable = new StiDataTable();
        var meters = element.GetMeters();

        if (meters.Count > 0)
        {
            var rows = new List<object>();
            // With three meters every row is 1, 2, 3, and one row is added per meter, which gives
            // three rows.
            for (var num = 0; num < meters.Count; num++)
                rows.Add(num + 1);

            foreach (var meter in meters)
            {
                dataTable.Meters.Add(meter);
                dataTable.Rows.Add(rows.ToArray());
            }
        }

        return dataTable;
    }
    #endregion
}
