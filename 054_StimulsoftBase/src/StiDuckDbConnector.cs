/*
 * Connects reports to DuckDB through DuckDB.NET types that are named as strings in the
 * constructor, and maps between DuckDB and .NET types in both directions. RetrieveSchema runs its
 * queries on one open connection in a fixed order. The tables query fills a dictionary keyed by
 * the raw "schema.table" pair, and the columns, primary-key and foreign-key passes after it can
 * attach data only to tables found in that dictionary. Every command, including the schema queries
 * and the adapter's select command, is built by CreateCommand and so is wrapped in
 * StiDuckDbCommand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Numerics;

namespace Stimulsoft.Base;

public class StiDuckDbConnector : StiSqlDataConnector
{
    public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.DuckDbDataSource;

    public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.DuckDbDataSource;

    public override string Name => "DuckDB";

    public override Type SqlType => typeof(StiDbType.DuckDb);

    public override int DefaultSqlType => (int)StiDbType.DuckDb.Varchar;

    /// <summary>
    /// Besides naming the package version, this value forms the assembly folder name set in the
    /// constructor.
    /// </summary>
    public override string NuGetVersion => "1.4.4";

    public override string[] NuGetPackages { get; } = ["DuckDB.NET.Data.Full"];

    public override string GetSampleConnectionString() => StiDataOptions.SampleConnectionString.DuckDb;

    /// <summary>
    /// The adapter's SelectCommand comes from CreateCommand, so adapter reads go through the same
    /// StiDuckDbCommand wrapper as direct commands.
    /// </summary>
    public override DbDataAdapter CreateAdapter(string query, DbConnection connection, CommandType commandType = CommandType.Text)
    {
        var adapter = new StiGenericDataAdapter
        {
            SelectCommand = CreateCommand(query, connection, commandType)
        };

        StiDataMonitor.Create(adapter);
        return adapter;
    }

    public override DbCommand CreateCommand(string query, DbConnection connection, CommandType commandType = CommandType.Text)
    {
        return new StiDuckDbCommand(base.CreateCommand(query, connection, commandType));
    }

    public override StiDataSchema RetrieveSchema(bool allowException = false)
    {
        // A null or empty connection string returns null before any connection attempt, even when
        // allowException is true.
        if (string.IsNullOrEmpty(ConnectionString))
        {
            return null;
        }

        var data = new StiDataSchema(ConnectionIdent);

        try
        {
            using (var connection = CreateConnection())
            {
                OpenConnection(connection);

                // Keys are the unquoted "schema.table" pair, not the display name, so that later
                // rows from information_schema and duckdb_constraints can be matched by the raw
                // names they return.
                var tables = new Dictionary<string, StiDataTableSchema>();

                // Rows from the two system schemas are excluded, so only user tables and views are
                // listed.
                var tablesSql = @"SELECT table_schema, table_name, table_type FROM information_schema.tables WHERE table_schema NOT IN ('information_schema', 'pg_catalog')";

                using (var commandTables = CreateCommand(tablesSql, connection, CommandType.Text))
                using (var reader = ExecuteReader(commandTables, CommandBehavior.Default))
                {
                    while (reader.Read())
                    {
                        var schemaName = reader["table_schema"] as string;
                        var tableName = reader["table_name"] as string;
                        var tableType = reader["table_type"] as string;

                        // Objects in the "main" schema are listed under their bare name and all
                        // others are qualified, e.g. main.orders gives "orders" and sales.orders
                        // gives "sales.orders".
                        var entryName = string.Equals(schemaName, "main", StringComparison.OrdinalIgnoreCase) ? tableName : schemaName + "." + tableName;

                        // Both parts are quoted separately, e.g. schema sales and table my"tab
                        // give "sales"."my""tab" in the generated select.
                        var databaseTableName = GetDatabaseSpecificName(schemaName) + "." + GetDatabaseSpecificName(tableName);

                        var table = new StiDataTableSchema(entryName, "select * from " + databaseTableName);

                        // Only a table_type of "VIEW" goes to Views; any other value is treated as
                        // a table.
                        if (string.Equals(tableType, "VIEW", StringComparison.OrdinalIgnoreCase))
                        {
                            data.Views.Add(table);
                        }
                        else
                        {
                            data.Tables.Add(table);
                        }

                        tables[schemaName + "." + tableName] = table;
                    }
                }

                // Because the sort is by ordinal_position across all tables, the rows for any one
                // table still arrive in ascending position, so each table's columns are added in
                // declaration order.
                var columnsSql = @"SELECT table_schema, table_name, column_name, data_type FROM information_schema.columns WHERE table_schema NOT IN ('information_schema', 'pg_catalog') ORDER BY ordinal_position";

                using (var commandColumns = CreateCommand(columnsSql, connection, CommandType.Text))
                using (var reader = ExecuteReader(commandColumns, CommandBehavior.Default))
                {
                    while (reader.Read())
                    {
                        var schemaName = reader["table_schema"] as string;
                        var tableName = reader["table_name"] as string;
                        var columnName = reader["column_name"] as string;
                        var dataType = reader["data_type"] as string;

                        // Columns whose table was not collected in the first pass are skipped.
                        if (tables.TryGetValue(schemaName + "." + tableName, out var table))
                        {
                            // The string overload of GetNetType strips any parameter list, so a
                            // type like DECIMAL(18,3) maps by its base name.
                            table.Columns.Add(new StiDataColumnSchema(columnName, GetNetType(dataType)));
                        }
                    }
                }

                // Key discovery has its own try block, so a failing constraint query leaves the
                // schema without key flags instead of discarding the tables and columns already
                // read.
                try
                {
                    // unnest produces one row per key column, so each column of a composite key is
                    // flagged.
                    var primarySql = @"SELECT schema_name, table_name, unnest(constraint_column_names) AS column_name FROM duckdb_constraints() WHERE constraint_type = 'PRIMARY KEY'";

                    using (var commandPrimary = CreateCommand(primarySql, connection, CommandType.Text))
                    using (var reader = ExecuteReader(commandPrimary, CommandBehavior.Default))
                    {
                        while (reader.Read())
                        {
                            var schemaName = reader["schema_name"] as string;
                            var tableName = reader["table_name"] as string;
                            var columnName = reader["column_name"] as string;

                            if (tables.TryGetValue(schemaName + "." + tableName, out var table))
                            {
                                // The column name is matched exactly and case-sensitively against
                                // the names read from information_schema.
                                var column = table.Columns.Find(c => c.Name == columnName);
                                if (column != null)
                                {
                                    column.PrimaryKey = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // The two unnest calls in one select expand side by side, so each row pairs a
                    // child column with the parent column at the same position in the constraint.
                    var foreignSql = @"SELECT schema_name, table_name, constraint_index, referenced_table, unnest(constraint_column_names) AS child_column, unnest(referenced_column_names) AS parent_column FROM duckdb_constraints() WHERE constraint_type = 'FOREIGN KEY' ORDER BY schema_name, table_name, constraint_index";

                    using (var commandForeign = CreateCommand(foreignSql, connection, CommandType.Text))
                    using (var reader = ExecuteReader(commandForeign, CommandBehavior.Default))
                    using (var dtRelations = new DataTable("ForeignKeys"))
                    {
                        // The rows are loaded into a DataTable first because they are scanned
                        // twice: once to count constraints and once to build relations.
                        LoadRows(reader, dtRelations);

                        var rows = dtRelations.Rows.Cast<DataRow>().ToList();

                        // Each row gives "schema.child>parent>index". Distinct turns a
                        // multi-column constraint into one entry, and grouping on the text before
                        // the last '>' counts the constraints per child-parent pair. For example,
                        // two foreign keys from orders to customers with indexes 2 and 5 give
                        // "main.orders>customers" a count of 2.
                        var constraintCounts = rows
                            .Select(row => (string)$"{row["schema_name"]}.{row["table_name"]}>{row["referenced_table"]}>{row["constraint_index"]}")
                            .Distinct()
                            .GroupBy(pair => pair.Substring(0, pair.LastIndexOf('>')))
                            .ToDictionary(group => group.Key, group => group.Count());

                        foreach (var row in rows)
                        {
                            var schemaName = row["schema_name"] as string;
                            var childTableName = row["table_name"] as string;
                            var parentTableName = row["referenced_table"] as string;
                            var constraintIndex = row["constraint_index"];

                            var relationGroup = (string)$"{schemaName}.{childTableName}>{parentTableName}";
                            // The key built here matches the group key above, so the lookup finds
                            // an entry for every row.
                            var hasMultipleConstraints = constraintCounts[relationGroup] > 1;

                            // With the two constraints above, the names are FK_orders_customers_2
                            // and FK_orders_customers_5. A single constraint gives
                            // FK_orders_customers.
                            var relationName = hasMultipleConstraints
                                ? $"FK_{childTableName}_{parentTableName}_{constraintIndex}"
                                : "FK_" + childTableName + "_" + parentTableName;

                            // The parent is looked up in the child's schema because
                            // referenced_table carries no schema in this query. Pairs whose parent
                            // or child table was not collected are skipped.
                            if (tables.TryGetValue(schemaName + "." + childTableName, out var childTable) &&
                                tables.TryGetValue(schemaName + "." + parentTableName, out var parentTable))
                            {
                                // This is called once per column pair, and all pairs of one
                                // constraint share the relation name.
                                data.AddRelationColumns(
                                    relationName,
                                    parentTable.Name,
                                    row["parent_column"] as string,
                                    childTable.Name,
                                    row["child_column"] as string);
                            }
                        }
                    }
                }
                catch
                {
                }

                CloseConnection(connection);
            }

            return data.Sort();
        }
        catch (Exception)
        {
            // Failures from opening the connection or from the table and column queries reach this
            // handler. They are rethrown only when allowException is set; otherwise the caller
            // gets null.
            if (allowException)
            {
                throw;
            }

            return null;
        }
    }

    /// <summary>
    /// Wraps the name in double quotes and doubles any embedded quote, e.g. a"b becomes "a""b".
    /// </summary>
    public override string GetDatabaseSpecificName(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Matching is on the exact type, so nullable types such as int? and any unlisted type, string
    /// included, fall through to Varchar.
    /// </summary>
    public override int GetSqlType(Type type)
    {
        if (type == typeof(bool))
        {
            return (int)StiDbType.DuckDb.Boolean;
        }

        if (type == typeof(sbyte))
        {
            return (int)StiDbType.DuckDb.TinyInt;
        }

        if (type == typeof(short))
        {
            return (int)StiDbType.DuckDb.SmallInt;
        }

        if (type == typeof(int))
        {
            return (int)StiDbType.DuckDb.Integer;
        }

        if (type == typeof(long))
        {
            return (int)StiDbType.DuckDb.BigInt;
        }

        if (type == typeof(BigInteger))
        {
            return (int)StiDbType.DuckDb.HugeInt;
        }

        if (type == typeof(byte))
        {
            return (int)StiDbType.DuckDb.UTinyInt;
        }

        if (type == typeof(ushort))
        {
            return (int)StiDbType.DuckDb.USmallInt;
        }

        if (type == typeof(uint))
        {
            return (int)StiDbType.DuckDb.UInteger;
        }

        if (type == typeof(ulong))
        {
            return (int)StiDbType.DuckDb.UBigInt;
        }

        if (type == typeof(float))
        {
            return (int)StiDbType.DuckDb.Float;
        }

        if (type == typeof(double))
        {
            return (int)StiDbType.DuckDb.Double;
        }

        if (type == typeof(decimal))
        {
            return (int)StiDbType.DuckDb.Decimal;
        }

        if (type == typeof(byte[]))
        {
            return (int)StiDbType.DuckDb.Blob;
        }

        if (type == typeof(DateTime))
        {
            return (int)StiDbType.DuckDb.Timestamp;
        }

        if (type == typeof(TimeSpan))
        {
            return (int)StiDbType.DuckDb.Interval;
        }

        if (type == typeof(Guid))
        {
            return (int)StiDbType.DuckDb.Uuid;
        }

        return (int)StiDbType.DuckDb.Varchar;
    }

    /// <summary>
    /// Date and Timestamp both give DateTime, and Time and Interval both give TimeSpan. Passing the
    /// result back through GetSqlType therefore returns Timestamp or Interval. Unknown codes and
    /// Varchar give string.
    /// </summary>
    public override Type GetNetType(int dbType)
    {
        switch ((StiDbType.DuckDb)dbType)
        {
            case StiDbType.DuckDb.Boolean:
                return typeof(bool);

            case StiDbType.DuckDb.TinyInt:
                return typeof(sbyte);

            case StiDbType.DuckDb.SmallInt:
                return typeof(short);

            case StiDbType.DuckDb.Integer:
                return typeof(int);

            case StiDbType.DuckDb.BigInt:
                return typeof(long);

            case StiDbType.DuckDb.HugeInt:
                return typeof(BigInteger);

            case StiDbType.DuckDb.UTinyInt:
                return typeof(byte);

            case StiDbType.DuckDb.USmallInt:
                return typeof(ushort);

            case StiDbType.DuckDb.UInteger:
                return typeof(uint);

            case StiDbType.DuckDb.UBigInt:
                return typeof(ulong);

            case StiDbType.DuckDb.Float:
                return typeof(float);

            case StiDbType.DuckDb.Double:
                return typeof(double);

            case StiDbType.DuckDb.Decimal:
                return typeof(decimal);

            case StiDbType.DuckDb.Blob:
                return typeof(byte[]);

            case StiDbType.DuckDb.Date:
            case StiDbType.DuckDb.Timestamp:
                return typeof(DateTime);

            case StiDbType.DuckDb.Time:
            case StiDbType.DuckDb.Interval:
                return typeof(TimeSpan);

            case StiDbType.DuckDb.Uuid:
                return typeof(Guid);

            default:
                return typeof(string);
        }
    }

    /// <summary>
    /// The name is upper-cased and anything from the first '(' on is cut and trimmed, e.g.
    /// "decimal(18, 3)" becomes "DECIMAL". Names without a parenthesis are compared whole, which is
    /// why the multi-word "TIMESTAMP WITH TIME ZONE" can match.
    /// </summary>
    public override Type GetNetType(string dbType)
    {
        var normalized = dbType.ToUpperInvariant();

        var parenthesisIndex = normalized.IndexOf('(');

        if (parenthesisIndex >= 0)
        {
            normalized = normalized.Substring(0, parenthesisIndex).Trim();
        }

        switch (normalized)
        {
            case "BOOLEAN":
            case "LOGICAL":
            case "BOOL":
                return typeof(bool);

            case "TINYINT":
            case "INT1":
                return typeof(sbyte);

            case "INT2":
            case "SMALLINT":
            case "SHORT":
                return typeof(short);

            case "INTEGER":
            case "INT4":
            case "INT":
            case "SIGNED":
                return typeof(int);

            case "INT8":
            case "LONG":
            case "BIGINT":
                return typeof(long);

            case "HUGEINT":
                return typeof(BigInteger);

            case "UTINYINT":
                return typeof(byte);

            case "USMALLINT":
                return typeof(ushort);

            case "UINTEGER":
                return typeof(uint);

            case "UBIGINT":
                return typeof(ulong);

            case "REAL":
            case "FLOAT":
            case "FLOAT4":
                return typeof(float);

            case "DOUBLE":
            case "FLOAT8":
                return typeof(double);

            // Precision and scale are already stripped, so every DECIMAL or NUMERIC maps to
            // decimal regardless of its size.
            case "DECIMAL":
            case "NUMERIC":
                return typeof(decimal);

            case "VARCHAR":
            case "CHAR":
            case "TEXT":
            case "BPCHAR":
            case "STRING":
                return typeof(string);

            case "BLOB":
            case "BYTEA":
            case "BINARY":
            case "VARBINARY":
                return typeof(byte[]);

            case "DATE":
                return typeof(DateTime);

            case "TIME":
            case "INTERVAL":
                return typeof(TimeSpan);

            case "DATETIME":
            case "TIMESTAMP":
            case "TIMESTAMPTZ":
            case "TIMESTAMP WITH TIME ZONE":
                return typeof(DateTime);

            case "UUID":
                return typeof(Guid);

            // Any name not listed falls back to string, e.g. "INTEGER[]" has no parenthesis to
            // strip and so does not match INTEGER.
            default:
                return typeof(string);
        }
    }

    public override DbParameter CreateParameter(string parameterName, int type, int size = 0)
    {
        // The parameter is created by reflection from the DuckDBParameter type name set in the
        // constructor.
        var parameter = (DbParameter)AssemblyHelper.CreateObject(TypeParameter);
        parameter.ParameterName = parameterName;
        parameter.Size = size;

        return parameter;
    }

    public override DbParameter CreateParameter(string parameterName, object value, int size = 0)
    {
        var parameter = (DbParameter)AssemblyHelper.CreateObject(TypeParameter);
        parameter.ParameterName = parameterName;
        parameter.Value = value;
        parameter.Size = size;

        return parameter;
    }

    /// <summary>
    /// Returns the table's primary-key column names in constraint order, or an empty array when the
    /// table has none.
    /// </summary>
    public override string[] GetPrimaryKeyColumns(DbConnection connection, string tableName)
    {
        var parts = StiTableQuery.SplitName(tableName);

        // An unqualified name defaults to the "main" schema, e.g. "orders" gives main and orders,
        // while "sales.orders" gives sales and orders. Single quotes are doubled because both
        // values are inlined as SQL string literals.
        var schemaName = (parts.Length > 1 ? parts[0] : "main").Replace("'", "''");
        var objectName = parts[parts.Length - 1].Replace("'", "''");

        var sql = @"SELECT unnest(constraint_column_names) AS column_name FROM duckdb_constraints() " +
                  $"WHERE constraint_type = 'PRIMARY KEY' AND schema_name = '{schemaName}' AND table_name = '{objectName}'";

        using (var command = CreateCommand(sql, connection, CommandType.Text))
        using (var reader = ExecuteReader(command, CommandBehavior.Default))
        using (var dtComposition = new DataTable())
        {
            LoadRows(reader, dtComposition);

            return dtComposition.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["column_name"])).ToArray();
        }
    }

    internal static StiDuckDbConnector Get(string connectionString)
    {
        return new StiDuckDbConnector(connectionString);
    }

    public StiDuckDbConnector(string connectionString) : base(connectionString)
    {
        NameAssembly = "DuckDB.NET.Data.dll";
        // With the NuGetVersion above, this gives the folder name "DuckDB.NET.Data.Full-1.4.4".
        FolderAssembly = "DuckDB.NET.Data.Full-" + NuGetVersion;
        TypeConnection = "DuckDB.NET.Data.DuckDBConnection";
        TypeCommand = "DuckDB.NET.Data.DuckDBCommand";
        TypeParameter = "DuckDB.NET.Data.DuckDBParameter";
        TypeConnectionStringBuilder = "DuckDB.NET.Data.DuckDBConnectionStringBuilder";
    }
}
