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
            return Analyze(query, query?.GetMeters(), filters, sorts);
        }

        private static StiDataTable Analyze(IStiQueryObject query, List<IStiMeter> meters,
            List<StiDataFilterRule> filters, List<StiDataSortRule> sorts)
        {
            meters = meters?.Where(m => m != null).ToList();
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

        /// <summary>
        /// The data of an element with all its rules: the filters of its data, of its transformation, of its drill-down
        /// level and of the user are taken together; the user's sorts go before those of the data and the
        /// transformation. Where columnName is given, only the meter of that key, expression or label makes the data
        /// (the values of one column, as a filter control lists them).
        /// </summary>
        public static StiDataTable Analyze(IStiQueryObject query, string columnName, List<StiDataFilterRule> userFilters,
            StiDataRequestOption option, List<StiDataSortRule> userSorts, List<StiDataSortRule> dataSorts,
            List<StiDataFilterRule> dataFilters, List<StiDataActionRule> dataActions, List<StiDataSortRule> transformSorts,
            List<StiDataFilterRule> transformFilters, List<StiDataActionRule> transformActions, List<StiDataFilterRule> drillDownFilters)
        {
            var meters = query?.GetMeters();
            if (meters != null && !string.IsNullOrEmpty(columnName))
                meters = meters.Where(m => m != null && (m.Key == columnName || m.Expression == columnName || m.Label == columnName)).ToList();

            var filters = new[] { dataFilters, transformFilters, drillDownFilters, userFilters }
                .Where(l => l != null).SelectMany(l => l).ToList();

            var sorts = new[] { userSorts, dataSorts, transformSorts }
                .Where(l => l != null).SelectMany(l => l).ToList();

            return Analyze(query, meters, filters, sorts);
        }
        #endregion
    }
}
