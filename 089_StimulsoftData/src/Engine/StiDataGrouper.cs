using System.Collections.Generic;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Groups the rows of a table that is already at hand (a manually entered one, its columns named "T.Column") by the
    /// dimensions of the meters and aggregates the measures over each group, as the data of an element is finalized.
    /// </summary>
    public static class StiDataGrouper
    {
        public static StiDataTable Group(IStiAppDictionary dictionary, DataTable table, List<IStiMeter> meters)
        {
            return StiDataFinalizer.Finalize(dictionary, table, meters);
        }
    }
}
