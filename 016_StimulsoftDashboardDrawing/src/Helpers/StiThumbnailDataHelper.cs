/*
 * Builds a sample data table for thumbnails from the element's meters, filling it with row numbers
 * instead of real data.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    internal static class StiThumbnailDataHelper
    {
        /// <summary>
        /// Returns data table with the element's meters and one numbered row per meter
        /// </summary>
        public static StiDataTable Get(IStiElement element)
        {
            var table = new StiDataTable();

            var meters = element.GetMeters();

            if (meters.Count > 0)
            {
                List<object> numbers = new List<object>();

                // With three meters every row is {1, 2, 3}, one value per meter column.
                for (int index = 0; index < meters.Count; index++)                
                    numbers.Add(index + 1);

                // Each pass adds a meter and another copy of the same row, so three meters give
                // three identical rows.
                foreach (var meter in meters)
                {
                    table.Meters.Add(meter);
                    table.Rows.Add(numbers.ToArray());
                }
            }

            return table;
        }        
    }
}
