/*
 * Caches data tables for dashboard elements and computes them through StiDataAnalyzer, either on
 * the calling thread or on one background worker. GetOrCreate computes and stores the result at
 * once. GetOrCreateWithProgress queues the element and returns null; the worker later computes the
 * table and raises DataInit. Entries are stored under GetKey strings, which combine the element
 * key, a hash sum of its data, drill-down and user-sort rules, and the request option. lockObject
 * guards the queue and the get-create-add sequence, and lockCacheObject guards the dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// Caches element data tables by a key built from the element key plus a hash of its filters
    /// and sorts and the request option.
    /// </summary>
    public static class StiElementUIDataCache
    {
        #region Fields
        /// <summary>
        /// Created by the first InitWorker call and never reset, so only one worker loop ever runs.
        /// </summary>
        private static BackgroundWorker worker;
        /// <summary>
        /// Held through the whole lookup, creation and insertion in GetOrCreate, so two GetOrCreate
        /// calls never compute at the same time.
        /// </summary>
        private static object lockObject = new object();
        private static object lockCacheObject = new object();
        /// <summary>
        /// Elements waiting for the worker; an element is added at most once while it waits.
        /// </summary>
        private static List<IStiElementUI> elements = new List<IStiElementUI>();
        private static Dictionary<string, StiDataTable> cache = new Dictionary<string, StiDataTable>();
        #endregion

        #region Events
        /// <summary>
        /// Raised on the worker thread, with the element as sender, after each queued element is
        /// handled, whether its computation succeeded or failed.
        /// </summary>
        public static event EventHandler DataInit;
        #endregion

        #region Methods
        /// <summary>
        /// Gets or creates data from cache.
        /// </summary>
        public static StiDataTable TryToGetOrCreate(IStiElementUI element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            // Any exception from key building or analysis is swallowed and returned as null, and
            // nothing is cached for that failure.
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
        /// Gets or creates data from cache.
        /// </summary>
        public static StiDataTable GetOrCreate(IStiElementUI element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            lock (lockObject)
            {
                var dataTable = Get(element, option);
                if (dataTable != null) return dataTable;
                dataTable = Create(element, option);

                Add(element, dataTable, option);
                return dataTable;
            }
        }

        /// <summary>
        /// Gets or creates a data by one element with progress.
        /// </summary>
        public static StiDataTable GetOrCreateWithProgress(IStiElementUI element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            lock (lockObject)
            {
                var dataTable = Get(element);
                if (dataTable != null) return dataTable;

                // An element already waiting in the queue is not queued again; the caller keeps
                // getting null until DataInit fires for it.
                if (elements.Contains(element)) return null;

                // The worker removes this progress registration in its finally block.
                StiComponentProgressHelper.Add(element);
                elements.Add(element);

                // Only the first queued element starts the worker; later calls return here at
                // once.
                InitWorker(option);

                return null;
            }
        }

        /// <summary>
        /// Gets data from cache.
        /// </summary>
        public static StiDataTable Get(IStiElementUI element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            lock (lockCacheObject)
            {
                string key = GetKey(element, option);
                return cache.ContainsKey(key) ? cache[key] : null;
            }
        }

        /// <summary>
        /// Creates data by geaven element.
        /// </summary>

        public static StiDataTable Create(IStiElementUI element, StiDataRequestOption option)
        {
            // A request with the Summary flag passes null for the transform actions, filters and
            // sorts below.
            var isSummary = ((option & StiDataRequestOption.Summary) > 0);

            IStiScreen screen = element.Page as IStiScreen;
            string columnName = null;

            List<StiDataSortRule> userSorts = GetUserSorts(element, option);
            List<StiDataFilterRule> dataFilters = GetDataFilters(element);

            List<StiDataActionRule> transformActions = isSummary ? null : GetTransformActions(element);
            List<StiDataFilterRule> transformFilters = isSummary ? null : GetTransformFilters(element);
            List<StiDataSortRule> transformSorts = isSummary ? null : GetTransformSorts(element);

            var drilldownFilters = GetDrillDownFilters(element);


            // With the Engine or EngineAndGrid join engine the element itself is analyzed;
            // otherwise its page is, which is null when the page is not an IStiScreen.
            var queryObject = StiDataJoiner.JoinEngine == StiDataJoiner.StiDataJoinEngine.Engine ||
                StiDataJoiner.JoinEngine == StiDataJoiner.StiDataJoinEngine.EngineAndGrid ? element : (IStiElementUI)screen;

            return StiDataAnalyzer.Analyze(
                queryObject,
                columnName,
                null,
                option,
                userSorts,
                null,
                dataFilters,
                null,
                transformSorts,
                transformFilters,
                transformActions,
                drilldownFilters
            );
        }

        /// <summary>
        /// Adds data to cache;
        /// </summary>
        internal static void Add(IStiElementUI element, StiDataTable dataTable, StiDataRequestOption option = StiDataRequestOption.All)
        {
            lock (lockCacheObject)
            {
                string key = GetKey(element, option);
                cache[key] = dataTable;
            }
        }

        /// <summary>
        /// Initializes a data worker.
        /// </summary>
        private static void InitWorker(StiDataRequestOption option = StiDataRequestOption.All)
        {
            // The loop captures the option of this first call and uses it for every later queued
            // element.
            if (worker != null) return;

            worker = new BackgroundWorker();

            worker.DoWork += (sender, e) =>
            {
                // The loop never exits; while the queue is empty it polls every 10 ms.
                while (true)
                {
                    if (elements.Count == 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        continue;
                    }

                    IStiElementUI element;

                    lock (lockObject)
                    {
                        element = elements.FirstOrDefault();
                        elements.Remove(element);
                    }

                    try
                    {
                        var dataTable = Get(element);
                        // An entry cached in the meantime, for example by GetOrCreate, is kept as
                        // is; the finally block still runs after this continue.
                        if (dataTable != null) continue;

                        dataTable = Create(element, option);
                        Add(element, dataTable);
                    }
                    catch (Exception)
                    {
                        // Caching NullTable makes later lookups find an entry, so
                        // GetOrCreateWithProgress returns it instead of queuing the element again.
                        Add(element, StiDataTable.NullTable);
                    }
                    finally
                    {
                        StiComponentProgressHelper.Remove(element, false);
                        DataInit?.Invoke(element, EventArgs.Empty);
                    }
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Gets a key of element.
        /// </summary>
        public static string GetKey(IStiElementUI element, StiDataRequestOption option = StiDataRequestOption.All)
        {
            var key = StiAppKey.GetOrGeneratedKey(element) ?? string.Empty;

            var screen = element.Page as IStiScreen;

            // AddRange enumerates each lazy Select at once, so index runs on across all three rule
            // lists; two data filters with codes 5 and 7 give "05" and "17", and a following user
            // sort with code 3 gives "23".
            var index = 0;
            var keys = new List<string>();

            var dataFilters = GetDataFilters(element);
            var dataFiltersKeys = dataFilters?.Select(s => { return index++.ToString() + s.GetUniqueCode().ToString(); });
            if (dataFiltersKeys != null) keys.AddRange(dataFiltersKeys);

            var drilldownFilters = GetDrillDownFilters(element);
            var drilldownFiltersKeys = drilldownFilters?.Select(s => { return index++.ToString() + s.GetUniqueCode().ToString(); });
            if (drilldownFiltersKeys != null) keys.AddRange(drilldownFiltersKeys);

            var dataSorts = element as IStiUserSorts;
            var dataSortsKeys = element is IStiUserSorts ? dataSorts.UserSorts.Select(s => { return index++.ToString() + s.GetUniqueCode().ToString(); }) : null;
            if (dataSortsKeys != null) keys.AddRange(dataSortsKeys);

            // The int hash codes are summed into a long; the order of rules affects the sum only
            // through their index prefixes.
            long keysSum = 0;
            foreach (var k in keys)
                keysSum += k.GetHashCode();

            // For example, element key "E1", sum 42 and option All give "E1.42.All".
            return $"{key}.{keysSum}.{option}";
        }

        /// <summary>
        /// This takes lockCacheObject, so it excludes Get and Add.
        /// </summary>
        public static void CleanCache(string reportKey)
        {
            lock (lockCacheObject)
            {
                // A null key empties the whole cache; otherwise every key that starts with the
                // given text is removed.
                if (reportKey == null)
                {
                    cache.Clear();
                    return;
                }

                // The keys are copied to a list first because the dictionary cannot change while
                // its Keys are being enumerated.
                cache.Keys.Where(k => k.StartsWith(reportKey)).ToList().ForEach(k => cache.Remove(k));
            }
        }

        public static void Remove(string key)
        {
            lock (lockCacheObject)
            {
                if (cache.ContainsKey(key))
                    cache.Remove(key);
            }
        }

        private static List<StiDataSortRule> GetUserSorts(IStiElementUI element, StiDataRequestOption option)
        {
            // User sorts apply only when the option has the UserSorts flag and the element
            // implements IStiUserSorts; the sort list is copied.
            if(((option & StiDataRequestOption.UserSorts) <= 0))
                return null;

            var elementUI = element as IStiUserSorts;
            if (element is IStiUserSorts == false)
                return null;

            return elementUI.UserSorts.ToList();
        }

        /// <summary>
        /// These getters return null when the element lacks the interface; GetKey then adds no rule
        /// strings, and Create passes the null on.
        /// </summary>
        private static List<StiDataFilterRule> GetDataFilters(IStiElementUI element)
        {
            var elementUI = element as IStiDataFilters;
            return elementUI?.DataFilters;
        }

        private static List<StiDataActionRule> GetTransformActions(IStiElementUI element)
        {
            var elementUI = element as IStiTransformActions;
            return elementUI?.TransformActions;
        }

        private static List<StiDataFilterRule> GetTransformFilters(IStiElementUI element)
        {
            var elementUI = element as IStiTransformFilters;
            return elementUI?.TransformFilters;
        }

        private static List<StiDataSortRule> GetTransformSorts(IStiElementUI element)
        {
            var elementUI = element as IStiTransformSorts;
            return elementUI?.TransformSorts;
        }

        private static List<StiDataFilterRule> GetDrillDownFilters(IStiElementUI element)
        {
            var elementUI = element as IStiDrillDownElement;
            return elementUI?.DrillDownFilters;
        }
        #endregion
    }
}
