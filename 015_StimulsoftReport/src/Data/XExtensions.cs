/*
 * Helpers for joining two sequences in full, and for matching the data sources and databases of a
 * report dictionary by case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Data
{
    public static class IEnumerableExt
    {
        /// <summary>
        /// Pairs each outer item with every inner item that has the same key, or with null if there
        /// is none. Inner items whose key no outer item has are then appended with a null outer.
        /// Outer keys [1,2] against inner keys [2,3] yield (1,null), (2,2), (null,3).
        /// </summary>
        public static IEnumerable<TResult> FullOuterJoin<TOuter, TInner, TKey, TResult>(
        this IEnumerable<TOuter> outer, IEnumerable<TInner> inner,
        Func<TOuter, TKey> outerKeySelector, Func<TInner, TKey> innerKeySelector,
        Func<TOuter, TInner, TResult> resultSelector)
        where TInner : class
        where TOuter : class
        {
            var innerLookup = inner.ToLookup(innerKeySelector);
            var outerLookup = outer.ToLookup(outerKeySelector);

            var outers = outer
                  .SelectMany(
                        outerItem => innerLookup[outerKeySelector(outerItem)].DefaultIfEmpty(),
                        resultSelector);

            var inners = inner
                 .Where(innerItem => !outerLookup.Contains(innerKeySelector(innerItem)))
                 .Select(innerItem => resultSelector(default(TOuter), innerItem));

            return outers.Concat(inners);
        }
    }

    public static class StringExt
    {
        public static string ToLowerNull(string str)
        {
            // Lowercases with the invariant culture, but returns null, empty and whitespace-only
            // strings unchanged.
            return !string.IsNullOrWhiteSpace(str) ? str.ToLowerInvariant() : str;
        }
    }

    public static class StiDataSourceExt
    {
        public static PriviVel GetDatabase(this StiDataSource dataSource)
        {
            var name = StringExt.ToLowerNull(dataSource.GetCategoryName());

            // A blank category name matches no database, so the method returns null.
            if (string.IsNullOrWhiteSpace(name)) return null;

            return dataSource.Dictionary.Databases.ToList().FirstOrDefault(d => StringExt.ToLowerNull(d.Name) == name);
        }
    }

    public static class PriviVelExt
    {
        public static List<StiDataSource> GetDataSources(this PriviVel database, StiReport report)
        {
            var name = StringExt.ToLowerNull(database.Name);

            // Only a null name returns null. An empty name still selects the data sources whose
            // category name is also empty.
            if (name == null) return null;

            return report.Dictionary.DataSources.ToList().Where(d => StringExt.ToLowerNull(d.GetCategoryName()) == name).ToList();
        }
    }
}
