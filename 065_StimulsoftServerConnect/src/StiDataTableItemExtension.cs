using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Fluent helpers for data table and query items. Most calls require the item to be stored
    /// first, and the setters only change the local object until Save runs.
    /// </summary>
    public static class StiDataTableItemExtension
    {
        /// <summary>
        /// Synchronizes the data columns. Make sure the query items are already saved.
        /// </summary>
        /// <returns>The query item</returns>
        public static async Task<StiDataQueryItem> SynchronizeColumnsAsync(this StiDataQueryItem item)
        {
            // Task.Run moves the blocking server round trip onto a thread-pool thread. Exceptions
            // from SynchronizeColumns surface when the task is awaited.
            var r = await Task.Run(() => { return item.SynchronizeColumns(); });
            return r;
        }

        /// <summary>
        /// Synchronizes the data columns. Make sure the query item are already saved.
        /// </summary>
        /// <returns>The query item</returns>
        public static StiDataQueryItem SynchronizeColumns(this StiDataQueryItem item)
        {
            // The schema command is keyed by item.Key, so an item that was only created locally
            // and never saved cannot be resolved on the server.
            item.CheckIsStored();
            var command = new StiDataQueryCommands.RetrieveSchema
            {
                DataQueryItemKey = item.Key
            };
            // The command result is cast back with "as", and the ResultSchema check below
            // dereferences it without a null test.
            command = item.Connection().RunCommand(command) as StiDataQueryCommands.RetrieveSchema;

            // With no schema, the item comes back unchanged and unsaved, so existing column
            // definitions survive a failed or empty lookup.
            if (command.ResultSchema == null) return item;

            // Columns may be null on a fresh item, and the merge below needs a list to search and
            // append to.
            if (item.Columns == null) item.Columns = new List<StiDataColumn>();
            foreach (var dataColumn in command.ResultSchema.Columns)
            {
                // Matching is by exact, case-sensitive Name, and only the first match is updated.
                // A server column named "id" next to a local "Id" adds a second column.
                var column = item.Columns.FirstOrDefault(c => c.Name == dataColumn.Name);
                // Columns in the schema that are missing locally get appended, with the same
                // string as both name and alias.
                if (column == null)
                {
                    // Local columns that are absent from the schema are never removed, and an
                    // existing column keeps its alias; only its Type is overwritten.
                    column = new StiDataColumn(dataColumn.Name, dataColumn.Name, dataColumn.Type);
                    item.Columns.Add(column);
                }
                else column.Type = dataColumn.Type;
            }

            // The merged columns are persisted at once, so one call both reads the schema and
            // writes to the workspace.
            item.Save();
            return item;
        }

        /// <summary>
        /// Receives the data for the specific item.
        /// </summary>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table</returns>
        public static async Task<DataTable> GetDataAsync(this StiDataTableItem item, int? index = null, int? count = null)
        {
            var r = await Task.Run(() => { return item.GetData(index, count); });
            return r;
        }

        /// <summary>
        /// Receives the data for the specific item.
        /// </summary>
        /// <param name="index">The start index of the data</param>
        /// <param name="count">The number of the rows</param>
        /// <returns>The data table</returns>
        public static DataTable GetData(this StiDataTableItem item, int? index = null, int? count = null)
        {
            // Passing null for index and count leaves paging to the server-side GetData overload.
            item.CheckIsStored();
            return item.Connection().Connections.GetData(item, index, count);
        }

        /// <summary>
        /// Sets the refresh frequency.
        /// </summary>
        /// <returns>The data table item</returns>
        public static StiDataTableItem SetRefreshFrequency(this StiDataTableItem item, StiRefreshFrequency frequency)
        {
            // This only sets the field locally and takes effect once Save is called.
            item.RefreshFrequency = frequency;
            return item;
        }

        /// <summary>
        /// Sets the name in source.
        /// </summary>
        /// <returns>The data table item</returns>
        public static StiDataTableItem SetNameInSource(this StiDataTableItem item, string nameInSource)
        {
            // NewTable defaults this to the table name, so set it explicitly when the source table
            // is named differently.
            item.NameInSource = nameInSource;
            return item;
        }

        /// <summary>
        /// Refreshes the data table item content with the defined progress delegate.
        /// </summary>
        /// <param name="progress">Progress delegate</param>
        /// <returns>The data table item</returns>
        public static async Task<StiDataTableItem> RefreshContentAsync(this StiDataTableItem item, StiProgressDelegate progress = null)
        {
            var r = await Task.Run(() => { return item.RefreshContent(progress); });
            return r;
        }

        /// <summary>
        /// Refreshes the data table item content with the defined progress delegate.
        /// </summary>
        /// <param name="progress">Progress delegate</param>
        /// <returns>The data table item</returns>
        public static StiDataTableItem RefreshContent(this StiDataTableItem item, StiProgressDelegate progress = null)
        {
            // The refresh is addressed by item.Key and needs the item to exist on the server.
            item.CheckIsStored();
            // Notifications and signals are turned off for this client-initiated refresh.
            var command = new StiConnectionCommands.Refresh
            {
                AllowNotifications = false,
                AllowSignals = false,
                ItemKey = item.Key
            };
            // The cast can yield null, which the next check allows for.
            command = item.Connection().RunCommand(command) as StiConnectionCommands.Refresh;

            // The refresh runs as a server task, and waiting happens only after it was accepted.
            // If it was not accepted, the item is returned without any error and without waiting.
            if (command != null && command.ResultSuccess)
                item.Connection().WaitTaskCommand(command, progress);

            return item;
        }

        /// <summary>
        /// Saves the item to workspace.
        /// </summary>
        /// <returns>The data table item</returns>
        public static async Task<StiDataTableItem> SaveAsync(this StiDataTableItem item)
        {
            var r = await Task.Run(() => { return item.Save(); });
            return r;
        }

        /// <summary>
        /// Saves the item to workspace.
        /// </summary>
        /// <returns>The data table item</returns>
        public static StiDataTableItem Save(this StiDataTableItem item)
        {
            // The first save of an item that was never stored also sends empty resources. Later
            // saves skip them.
            var command = new StiItemCommands.Save
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(false),
                Items = item.ToItems()
            };
            // The result of the command is ignored, so IsStored is set to true here whenever
            // RunCommand returns without throwing.
            item.Connection().RunCommand(command);

            item.IsStored = true;
            return item;
        }

        /// <summary>
        /// Sets the defined columns to items.
        /// </summary>
        /// <returns>The data table item</returns>
        public static StiDataTableItem SetColumns(this StiDataTableItem item, List<StiDataColumn> columns)
        {
            // The caller's list instance is stored as it is, so later changes to that list change
            // the item's columns.
            item.Columns = columns;
            return item;
        }

        /// <summary>
        /// Synchronizes the data columns. Make sure the item is already saved.
        /// </summary>
        /// <returns>The data table</returns>
        public static async Task<StiDataTableItem> SynchronizeColumnsAsync(this StiDataTableItem item)
        {
            var r = await Task.Run(() => { return item.SynchronizeColumns(); });
            return r;
        }

        /// <summary>
        /// Synchronizes the data columns. Make sure the item is already saved.
        /// </summary>
        /// <returns>The data table</returns>
        public static StiDataTableItem SynchronizeColumns(this StiDataTableItem item)
        {
            item.CheckIsStored();
            var command = new StiDataTableCommands.RetrieveSchema
            {
                DataTableItemKey = item.Key
            };
            // The cast result is used below without a null check, the same as for the query item.
            command = item.Connection().RunCommand(command) as StiDataTableCommands.RetrieveSchema;

            // A missing schema leaves the columns untouched and skips the save.
            if (command.ResultSchema == null) return item;

            if (item.Columns == null) item.Columns = new List<StiDataColumn>();
            foreach (var dataColumn in command.ResultSchema.Columns)
            {
                // The merge adds new names, updates Type on matching names and never deletes
                // columns. Name matching is case-sensitive.
                var column = item.Columns.FirstOrDefault(c => c.Name == dataColumn.Name);
                if (column == null)
                {
                    column = new StiDataColumn(dataColumn.Name, dataColumn.Name, dataColumn.Type);
                    item.Columns.Add(column);
                }
                else column.Type = dataColumn.Type;
            }

            // This persists the merged columns. The item was already required to be stored, so the
            // save omits empty resources.
            item.Save();
            return item;
        }
    }
}
