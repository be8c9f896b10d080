/*
 * Builds a placeholder data table for an element's thumbnail, with one meter column and one row
 * per meter, and every row holding the sequence 1, 2, …, n.
 */
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiThumbnailDataHelper
    {
        public static StiDataTable Get(IStiElement element)
        {
            var thumbnailData = new StiDataTable();

            var meters = element.GetMeters();

            if (meters.Count > 0)
            {
                var row = new List<object>();
                for (int i = 0; i < meters.Count; i++)
                {
                    row.Add(i + 1);
                }

                // With three meters the table gets three meters and three rows, each {1, 2, 3}.
                // ToArray gives every row its own array, and an element with no meters yields an
                // empty table.
                foreach (var key in meters)
                {
                    thumbnailData.Meters.Add(key);
                    thumbnailData.Rows.Add(row.ToArray());
                }
            }

            return thumbnailData;
        }
    }
}
