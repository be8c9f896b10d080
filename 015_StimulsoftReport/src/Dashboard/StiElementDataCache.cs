using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Keeps the data tables of dashboard elements. A table is made (StiDataAnalyzer) from the element's
    /// meters with its data filters, the filters that the other elements of its dashboard set on it
    /// (user filters) and its sorts, then passed through its data transformation (Transform), and is kept under a key of
    /// the element and of all these, so a change of any of them makes a new table.
    /// </summary>
    public static class StiElementDataCache
    {
        #region Fields
        // A table is kept with its element: a hash code in the key comes again for a new element once the old one is gone.
        private static readonly Dictionary<string, Tuple<WeakReference, StiDataTable>> cache = new Dictionary<string, Tuple<WeakReference, StiDataTable>>();
        private static readonly Dictionary<IStiElement, StiDataTable> pivotTables = new Dictionary<IStiElement, StiDataTable>();
        private static readonly object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Gets or creates the data of the element; null where it cannot be made.
        /// </summary>
        public static StiDataTable TryToGetOrCreate(IStiElement element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            try
            {
                return GetOrCreate(element, option);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The data of the element with all its filters and sorts (made where it is not kept yet); null where it cannot be made.
        /// </summary>
        public static StiDataTable Get(IStiElement element)
        {
            return TryToGetOrCreate(element);
        }

        public static StiDataTable GetOrCreate(IStiElement element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            // An element whose data is entered by hand (its DataMode) gives that table.
            var manuallyEnteredData = (element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();
            if (manuallyEnteredData != null)
                return manuallyEnteredData;

            var filters = GetFilters(element, option);
            var sorts = GetSorts(element, option);
            var key = GetKey(element, option, filters, sorts);

            lock (lockObject)
            {
                if (!cache.TryGetValue(key, out var kept) || kept.Item1.Target != element)
                    cache[key] = kept = Tuple.Create(new WeakReference(element), Transform(element, option, StiDataAnalyzer.Analyze(element, option, filters, sorts)));

                var dataTable = kept.Item2;

                // The cross-tab of a pivot table is made from its data: other data than the last handed (new, or kept
                // from before a filter came, as when it goes) drops the old one.
                if (element is IStiPivotTableElement && (!pivotTables.TryGetValue(element, out var pivotTable) || pivotTable != dataTable))
                {
                    StiPivotTableToCrossTabCache.Remove(element);
                    pivotTables[element] = dataTable;
                }

                return dataTable;
            }
        }

        /// <summary>
        /// Makes the data of the element anew (the cache is neither read nor filled).
        /// </summary>
        public static StiDataTable Create(IStiElement element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            return Transform(element, option, StiDataAnalyzer.Analyze(element, option, GetFilters(element, option), GetSorts(element, option)));
        }

        /// <summary>
        /// Gets or creates the data of the element for its painting: the element is shown in progress
        /// (StiComponentProgressHelper) while its data is made; null where it cannot be made.
        /// </summary>
        public static StiDataTable GetOrCreateWithProgress(IStiElement element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            Stimulsoft.Base.Helpers.StiComponentProgressHelper.Add(element);
            try
            {
                return TryToGetOrCreate(element, option);
            }
            finally
            {
                Stimulsoft.Base.Helpers.StiComponentProgressHelper.Remove(element);
            }
        }

        /// <summary>
        /// Makes the pivot of the element from its data through the creator and gives the grid container kept for it
        /// (StiPivotToContainerCache); null where the data or the pivot cannot be made.
        /// </summary>
        public static object GetOrCreatePivot(IStiPivotTableElement element, IStiPivotTableCreator creator, StiDataRequestOption option = StiDataRequestOption.All)
        {
            try
            {
                var dataTable = GetOrCreate(element, option);
                if (dataTable == null) return null;
                creator.Create(element, dataTable);
                return StiPivotToContainerCache.Get(element);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// GetOrCreatePivot while the element's progress is shown.
        /// </summary>
        public static object GetOrCreatePivotWithProgress(IStiPivotTableElement element, IStiPivotTableCreator creator, StiDataRequestOption option = StiDataRequestOption.All)
        {
            Stimulsoft.Base.Helpers.StiComponentProgressHelper.Add(element);
            try
            {
                return GetOrCreatePivot(element, creator, option);
            }
            finally
            {
                Stimulsoft.Base.Helpers.StiComponentProgressHelper.Remove(element);
            }
        }

        /// <summary>
        /// Forgets all tables (the data of the report changed).
        /// </summary>
        public static void CleanCache()
        {
            lock (lockObject)
            {
                cache.Clear();
                pivotTables.Clear();
            }
        }

        private static List<StiDataFilterRule> GetFilters(IStiElement element, StiDataRequestOption option)
        {
            var filters = new List<StiDataFilterRule>();

            if (element is IStiDataFilters dataFilters && dataFilters.DataFilters != null)
                filters.AddRange(dataFilters.DataFilters);

            if ((option & StiDataRequestOption.UserFilters) > 0 && (element as Components.StiComponent)?.Page is IStiDashboard dashboard)
                filters.AddRange(dashboard.GetUserFilters(element) ?? new List<StiDataFilterRule>());

            return filters;
        }

        private static List<StiDataSortRule> GetSorts(IStiElement element, StiDataRequestOption option)
        {
            var sorts = new List<StiDataSortRule>();

            if ((option & StiDataRequestOption.UserSorts) > 0 && element is IStiUserSorts userSorts && userSorts.UserSorts != null)
                sorts.AddRange(userSorts.UserSorts.Where(s => s.Key != StiDataSortVariation.Ident));

            return sorts;
        }

        private static string GetKey(IStiElement element, StiDataRequestOption option, List<StiDataFilterRule> filters, List<StiDataSortRule> sorts)
        {
            var meters = element.GetMeters()?.Where(m => m != null).Select(m => m.Expression) ?? Enumerable.Empty<string>();

            return string.Join("|",
                element.Report?.GetHashCode().ToString(),
                // The element itself, not its key: a copy of it (a rendered page's) has a table of its own meters.
                element.GetHashCode().ToString(),
                option.ToString(),
                string.Join(";", meters),
                JsonConvert.SerializeObject(filters),
                JsonConvert.SerializeObject(sorts),
                JsonConvert.SerializeObject((element as IStiTransformFilters)?.TransformFilters),
                JsonConvert.SerializeObject((element as IStiTransformSorts)?.TransformSorts));
        }

        /// <summary>
        /// The element's data through its data transformation, which works on the element's columns as its designer
        /// shows them (named by their labels): the filters name a column in Path, the sorts in Key. The summary and the
        /// transformation's designer (ColumnKeys) take the data without it.
        /// </summary>
        private static StiDataTable Transform(IStiElement element, StiDataRequestOption option, StiDataTable table)
        {
            if ((option & (StiDataRequestOption.Summary | StiDataRequestOption.ColumnKeys)) > 0 || table == null || table.Meters.Count == 0)
                return table;

            var filters = (element as IStiTransformFilters)?.TransformFilters;
            if (filters != null && filters.Count > 0)
            {
                var rows = StiDataFilterRuleHelper.Filter(table.ToNetTable(), filters).Rows.Cast<DataRow>();
                table = new StiDataTable(table.Meters, rows.Select(r => r.ItemArray.Select(v => v == DBNull.Value ? null : v).ToArray()).ToList());
            }

            var sorts = (element as IStiTransformSorts)?.TransformSorts;
            if (sorts != null && sorts.Count > 0)
                table = StiDataSorter.Sort(table, sorts.Select(s => new StiDataSortRule(table.Meters.FirstOrDefault(m => m?.Label == s.Key)?.Key ?? s.Key, s.Direction)).ToList());

            return table;
        }
        #endregion
    }
}
