namespace Stimulsoft.Base.Data.Connectors;

/// <summary>
/// Picks how the new identity value is read back after an insert.
/// </summary>
public enum StiIdentityMode
{
    /// <summary>
    /// Identity возвращается через SELECT LAST_INSERT_ID() или аналог
    /// </summary>
    Query,

    /// <summary>
    /// Identity возвращается напрямую через ExecuteScalar на INSERT
    /// </summary>
    Result,

    /// <summary>
    /// Identity читается через выходной параметр (SqlDataSourceParameter), созданный вручную
    /// </summary>
    OutputParameter
}
