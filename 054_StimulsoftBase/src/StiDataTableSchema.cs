using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// A table, view, query or stored procedure found in a database schema, with the query that
    /// reads it and its columns.
    /// </summary>
    public class StiDataTableSchema
    {
        #region Properties
        public string Name { get; set; }

        public string Query { get; set; }

        public List<StiDataColumnSchema> Columns { get; set; } = new List<StiDataColumnSchema>();
        #endregion

        #region Methods.override
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region Constructors
        public StiDataTableSchema(string name, string query)
        {
            this.Name = name;
            this.Query = query;
        }

        /// <summary>
        /// Describes a loaded table: its name and its columns with their types; no query.
        /// </summary>
        public StiDataTableSchema(DataTable table)
        {
            this.Name = table.TableName;

            foreach (DataColumn column in table.Columns)
            {
                this.Columns.Add(new StiDataColumnSchema(column.ColumnName, column.DataType));
            }
        }
        #endregion
    }
}
