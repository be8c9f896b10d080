using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Makes the data of a query object (a dashboard element): the tables of the data sources that its
    /// meters name are joined (StiTableJoinHelper, with the columns named "Source.Column"), filtered by
    /// the rules, grouped by its dimensions and aggregated by its measures (StiDataFinalizer), then sorted.
    /// </summary>
    public static class StiDataAnalyzer
    {
        #region Methods
        public static StiDataTable Analyze(IStiQueryObject query, StiDataRequestOption option,
            List<StiDataFilterRule> filters, List<StiDataSortRule> sorts)
        {
            var meters = query?.GetMeters()?.Where(m => m != null).ToList();
            if (meters == null || meters.Count == 0)
                return StiDataTable.NullTable;

            var dataNames = query.RetrieveUsedDataNames(null);
            var tables = query.GetDataSources(dataNames)
                .Select(StiDataPicker.GetFromCache)
                .Where(t => t != null)
                .ToList();

            var joinedTable = StiTableJoinHelper.JoinTables(tables, new List<StiDataLink>());
            if (joinedTable == null)
                return StiDataTable.NullTable;

            if (filters != null && filters.Count > 0)
                joinedTable = StiDataFilterRuleHelper.Filter(joinedTable, filters);

            var dataTable = StiDataFinalizer.Finalize(query.GetDictionary(), joinedTable, meters);

            return sorts != null && sorts.Count > 0 ? StiDataSorter.Sort(dataTable, sorts) : dataTable;
        }

        #endregion
    }
}
