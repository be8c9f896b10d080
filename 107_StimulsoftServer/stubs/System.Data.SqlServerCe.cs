// Stand-in: SQL Server Compact (System.Data.SqlServerCe), the embedded Windows database that the
// server's SqlCe storage names. No registry serves it and it runs on Windows only: every connection
// refuses at once, so the SqlCe storage reports that it is not available.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        public SqlCeConnection(string connectionString)
        {
            throw new SqlCeException("SQL Server Compact is not available on this machine.");
        }

        public override string ConnectionString { get; set; }
        public override string Database => null;
        public override string DataSource => null;
        public override string ServerVersion => null;
        public override ConnectionState State => ConnectionState.Closed;
        public override void ChangeDatabase(string databaseName) => throw new NotSupportedException();
        public override void Close() { }
        public override void Open() => throw new NotSupportedException();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new NotSupportedException();
        protected override DbCommand CreateDbCommand() => throw new NotSupportedException();
    }

    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message) : base(message)
        {
        }
    }

    public sealed class SqlCeEngine
    {
        public SqlCeEngine(string connectionString)
        {
        }

        public void CreateDatabase() => throw new SqlCeException("SQL Server Compact is not available on this machine.");
    }

    public sealed class SqlCeParameter
    {
        public SqlCeParameter(string name, SqlDbType type)
        {
        }

        public object Value { get; set; }
    }

    public sealed class SqlCeParameterCollection
    {
        private readonly List<string> names = new List<string>();

        public bool Contains(string name) => names.Contains(name);

        public void Add(SqlCeParameter parameter) => throw new NotSupportedException();

        public void AddWithValue(string name, object value) => throw new NotSupportedException();
    }

    public sealed class SqlCeCommand : DbCommand
    {
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            throw new NotSupportedException();
        }

        public new SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => throw new NotSupportedException();
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override int ExecuteNonQuery() => throw new NotSupportedException();
        public override object ExecuteScalar() => throw new NotSupportedException();
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => throw new NotSupportedException();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => throw new NotSupportedException();
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            throw new NotSupportedException();
        }

        public new SqlCeCommand SelectCommand { get; set; }
    }
}
