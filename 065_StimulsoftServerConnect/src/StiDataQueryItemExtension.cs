/*
 * Runs stored data queries on the server and saves them. Fluent setters change a query's
 * parameters, columns, type and refresh frequency, and each returns the same object so calls can
 * be chained. Each Async method wraps its blocking counterpart in Task.Run, so any exception
 * appears when the task is awaited.
 */
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiDataQueryItemExtension
    {
        #region Methods
        public static async Task<DataTable> RunAsync(this StiDataQueryItem item, int? index = null, int? count = null)
        {
            var executeDataTable = await Task.Run(() => item.Run(index, count));
            return executeDataTable;
        }

        /// <summary>
        /// Allows you to run a query from the cloud storage and get a result data table.
        /// </summary>
        /// <param name="index">The index of the data from which to execute a query.</param>
        /// <param name="count">The number of rows to get.</param>
        public static DataTable Run(this StiDataQueryItem item, int? index = null, int? count = null)
        {
            // Run checks the stored state before it goes to the server, so a query is run only
            // after it has been saved.
            item.CheckIsStored();

            // Null index and count are passed unchanged to RunQuery. For example, index 10 and
            // count 5 ask for five rows starting at row 10.
            return item.Connection().Connections.RunQuery(item, index, count);
        }

        public static async Task<StiDataQueryItem> SaveAsync(this StiDataQueryItem item)
        {
            var resultItem = await Task.Run(() => item.Save());
            return resultItem;
        }

        public static StiDataQueryItem Save(this StiDataQueryItem item)
        {
            // SaveEmptyResources is true only when the item is not yet stored, and a null IsStored
            // counts as not stored.
            var command = new StiItemCommands.Save { SaveEmptyResources = !item.IsStored.GetValueOrDefault(false), Items = item.ToItems() };

            item.Connection().RunCommand(command);
            // If RunCommand throws, the flag keeps its old value.
            item.IsStored = true;
            return item;
        }

        public static StiDataQueryItem SetParameters(this StiDataQueryItem item, List<StiDataParameter> parameters)
        {
            // The list reference is assigned as it is, without a copy, so later changes to that
            // list show in the query.
            item.Parameters = parameters;
            return item;
        }

        public static StiDataQueryItem SetColumns(this StiDataQueryItem item, List<StiDataColumn> columns)
        {
            item.Columns = columns;
            return item;
        }

        public static StiDataQueryItem SetRefreshFrequency(this StiDataQueryItem item, StiRefreshFrequency frequency)
        {
            item.RefreshFrequency = frequency;
            return item;
        }

        public static StiDataQueryItem SetType(this StiDataQueryItem item, StiQueryType type)
        {
            item.Type = type;
            return item;
        }

        /// <summary>
        /// This overload targets report templates and is chosen by the receiver's type.
        /// </summary>
        public static StiReportTemplateItem SetRefreshFrequency(this StiReportTemplateItem item, StiRefreshFrequency frequency)
        {
            item.RefreshFrequency = frequency;
            return item;
        }
        #endregion
    }
}
