using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Makes the data of meters straight from a dictionary: the data sources that their expressions name are read and
    /// joined, then grouped and aggregated by the meters (StiDataFinalizer). A name of a data source that the dictionary
    /// lacks throws StiDataException; an expression that does not parse or names an unknown column throws
    /// EvaluationException.
    /// </summary>
    public static class StiDataCreator
    {
        #region Methods
        public static StiDataTable Create(IStiAppDictionary dictionary, List<IStiMeter> meters)
        {
            meters = meters?.Where(m => m != null).ToList();
            if (dictionary == null || meters == null || meters.Count == 0)
                return StiDataTable.NullTable;

            var dataSources = dictionary.FetchDataSources()?.ToList() ?? new List<IStiAppDataSource>();
            var tables = StiUsedDataHelper.GetMany(meters).Select(name =>
            {
                var dataSource = dataSources.FirstOrDefault(s => string.Equals(s.GetName(), name, StringComparison.InvariantCultureIgnoreCase));
                if (dataSource == null && dictionary.GetVariableByName(name) == null)
                    throw new StiDataException($"The data source '{name}' is not found.");

                return StiDataPicker.GetFromCache(dataSource);
            })
            .Where(t => t != null)
            .ToList();

            var joinedTable = StiTableJoinHelper.JoinTables(tables, new List<StiDataLink>());
            return joinedTable == null
                ? StiDataTable.NullTable
                : StiDataFinalizer.Finalize(dictionary, joinedTable, meters);
        }
        #endregion
    }
}
