using System.Data;
using System.Data.Common;

namespace Stimulsoft.Base;

/// <summary>
/// Wraps a DuckDB driver command; everything goes to the driver command, and the readers it
/// returns turn the driver's date-only and time-only values into DateTime and TimeSpan.
/// </summary>
internal sealed class StiDuckDbCommand : DbCommand
{
    #region Fields
    private readonly DbCommand command;
    #endregion

    #region Properties
    public override string CommandText
    {
        get => command.CommandText;
        set => command.CommandText = value;
    }

    public override int CommandTimeout
    {
        get => command.CommandTimeout;
        set => command.CommandTimeout = value;
    }

    public override CommandType CommandType
    {
        get => command.CommandType;
        set => command.CommandType = value;
    }

    public override UpdateRowSource UpdatedRowSource
    {
        get => command.UpdatedRowSource;
        set => command.UpdatedRowSource = value;
    }

    protected override DbConnection DbConnection
    {
        get => command.Connection;
        set => command.Connection = value;
    }

    protected override DbParameterCollection DbParameterCollection => command.Parameters;

    protected override DbTransaction DbTransaction
    {
        get => command.Transaction;
        set => command.Transaction = value;
    }

    public override bool DesignTimeVisible
    {
        get => command.DesignTimeVisible;
        set => command.DesignTimeVisible = value;
    }
    #endregion

    #region Methods
    public override void Cancel() => command.Cancel();

    protected override DbParameter CreateDbParameter() => command.CreateParameter();

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new StiDuckDbDataReader(command.ExecuteReader(behavior));

    public override int ExecuteNonQuery() => command.ExecuteNonQuery();

    public override object ExecuteScalar() => StiDuckDbValueConverter.Convert(command.ExecuteScalar());

    public override void Prepare() => command.Prepare();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            command.Dispose();

        base.Dispose(disposing);
    }
    #endregion

    #region Constructors
    internal StiDuckDbCommand(DbCommand command)
    {
        this.command = command;
    }
    #endregion
}
