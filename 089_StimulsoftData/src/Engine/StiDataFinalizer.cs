/*
 * Turns a joined DataTable into a StiDataTable. Rows are grouped by their computed dimension
 * values, and the groups are sorted by key. The measure parser then produces one record set from
 * those groups, and the result is built from the same meters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Stimulsoft.Data.Parsers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Comparers;
using Stimulsoft.Base;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataFinalizer
    {
        public static StiDataTable Finalize(
            IStiAppDictionary dictionary,
            DataTable joinedTable, 
            List<IStiMeter> meters)
        {
            var dimensionParser = new StiDimensionDataParser(dictionary,                 joinedTable, meters);
            // Each row becomes an object array. Rows whose dimension arrays compare equal element
            // by element share a group. The query is deferred, so it only runs when the measure
            // parser enumerates it.
            var keys = joinedTable.AsEnumerable().Select(r => r.ItemArray).GroupBy(row => dimensionParser.Calculate(row), new StiArrayEqualityComparer()).OrderBy(groupRow => groupRow.Key, new StiArrayComparer());

            var measureParser = new StiMeasureDataParser(dictionary, joinedTable, meters, keys);
            var records = measureParser.Calculate().ToList();
            return new StiDataTable(meters, records);
        }
    }
}
