/*
 * Implicitly numbered connection types, from Undefined at zero to OData at ten.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiConnectionType
    {
        Undefined,
        XML,
        JSON,
        MySQL,
        MSSQL,
        Firebird,
        Oracle,
        PostgreSQL,
        CSV,
        Excel,
        OData
    }
}
