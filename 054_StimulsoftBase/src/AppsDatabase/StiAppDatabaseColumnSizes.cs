using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Stimulsoft.Base.AppsDatabase;

/// <summary>
/// Keeps the column widths and display order of each apps table between sessions. All tables are
/// stored in one JSON file in the user's local application data folder, keyed by table key.
/// </summary>
public static class StiAppDatabaseColumnSizes
{
    #region class ColumnDetails
    public class ColumnDetails
    {
        public string Name { get; set; }

        /// <summary>
        /// Unscaled width; -1 means no width is saved.
        /// </summary>
        public int Size { get; set; } = -1;

        public int DisplayIndex { get; set; } = -1;
    }
    #endregion

    #region class TableDetails
    public class TableDetails
    {
        #region Properties
        public string TableKey { get; set; }

        public List<ColumnDetails> Columns { get; set; } = new List<ColumnDetails>();
        #endregion

        #region Methods
        private ColumnDetails GetOrAdd(string columnName)
        {
            var column = this.Columns.FirstOrDefault(c => c.Name == columnName);
            if (column == null)
            {
                column = new ColumnDetails { Name = columnName };
                this.Columns.Add(column);
            }

            return column;
        }

        /// <summary>
        /// Returns the saved width of the column, or -1 when none is saved.
        /// </summary>
        public int GetSize(string columnName)
        {
            var column = this.Columns.FirstOrDefault(c => c.Name == columnName);
            return column != null ? column.Size : -1;
        }

        public void SetValue(string columnName, int size, int displayIndex)
        {
            var column = GetOrAdd(columnName);
            column.Size = size;
            column.DisplayIndex = displayIndex;
        }

        public void SetDisplayIndex(string columnName, int displayIndex)
        {
            GetOrAdd(columnName).DisplayIndex = displayIndex;
        }

        public void DeleteColumn(string columnName)
        {
            this.Columns.RemoveAll(c => c.Name == columnName);
        }
        #endregion
    }
    #endregion

    #region Fields
    private static readonly object lockObject = new object();
    private static Dictionary<string, TableDetails> tables;
    #endregion

    #region Properties
    private static string FilePath =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "AppDatabaseColumnSizes.json");
    #endregion

    #region Methods
    private static Dictionary<string, TableDetails> GetTables()
    {
        if (tables != null)
            return tables;

        tables = new Dictionary<string, TableDetails>();

        // A missing or unreadable file starts with no saved layouts.
        try
        {
            if (File.Exists(FilePath))
            {
                var loaded = JsonConvert.DeserializeObject<Dictionary<string, TableDetails>>(File.ReadAllText(FilePath));
                if (loaded != null)
                    tables = loaded;
            }
        }
        catch
        {
        }

        return tables;
    }

    /// <summary>
    /// Returns the saved layout of the table, or a new empty one that is not saved until SetAndSave.
    /// </summary>
    public static TableDetails Get(string tableKey)
    {
        lock (lockObject)
        {
            var key = tableKey ?? string.Empty;
            if (GetTables().TryGetValue(key, out var details) && details != null)
            {
                if (details.Columns == null)
                    details.Columns = new List<ColumnDetails>();

                return details;
            }

            return new TableDetails { TableKey = key };
        }
    }

    public static void SetAndSave(TableDetails details)
    {
        if (details == null)
            return;

        lock (lockObject)
        {
            GetTables()[details.TableKey ?? string.Empty] = details;

            // Failing to write the file only loses the layout, so errors are ignored.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(tables, Formatting.Indented));
            }
            catch
            {
            }
        }
    }
    #endregion
}
