using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Picks from the data sources of a dictionary those whose names a query object uses.
    /// </summary>
    public static class StiDataSourcePicker
    {
        #region Methods
        public static IEnumerable<IStiAppDataSource> Fetch(IStiQueryObject query, string group, IEnumerable<string> dataNames, IEnumerable<IStiAppDataSource> dataSources)
        {
            if (dataNames == null || dataSources == null)
                return Enumerable.Empty<IStiAppDataSource>();

            var names = dataNames.Where(n => n != null).ToList();

            return dataSources
                .Where(s => names.Any(n => string.Equals(n, s.GetName(), StringComparison.InvariantCultureIgnoreCase)))
                .ToList();
        }
        #endregion
    }
}
