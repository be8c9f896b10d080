/*
 * Classifies a database exception into a StiDbErrorInfo by offering it to a chain of
 * IStiDbAnalyzer instances in a fixed order and taking the result of the first one whose
 * TryAnalyze reports a match. Analyze runs the full chain, with timeout and network analyzers
 * ahead of the database-specific ones and a generic keyword analyzer at the end, and falls back to
 * the Unknown category. AnalyzeCustom runs only the driver-not-found and database-specific
 * analyzers and returns null when none matches, so the caller decides what to do with an
 * unrecognised exception.
 */
using System;
using System.Collections.Generic;
using static Stimulsoft.Base.Exceptions.PriviVelAnalyzers;

namespace Stimulsoft.Base.Exceptions;

public static class PriviVelErrorClassifier
{
    #region Methods
    public static StiDbErrorInfo Analyze(Exception ex)
    {
        // A new list is built on every call. Order sets priority because the loop stops at the
        // first match: the driver-not-found analyzer is tried first, then timeout and network,
        // then each named database, with GenericKeywordAnalyzer last as a catch-all.
        var analyzers = new List<IStiDbAnalyzer>
        {
            new DriverNotFoundAnalyzer(),

            new TimeoutAnalyzer(),
            new NetworkAnalyzer(),

            new SqlServerAnalyzer(),
            new MySqlAnalyzer(),
            new PostgresAnalyzer(),
            new OracleAnalyzer(),
            new SqliteAnalyzer(),
            new OdbcOleDbAnalyzer(),
            new MongoAnalyzer(),

            new SnowflakeAnalyzer(),
            new ClickHouseAnalyzer(),
            new DuckDbAnalyzer(),
            new BigQueryAnalyzer(),
            new CosmosAnalyzer(),
            new AzureStorageAnalyzer(),
            new RedshiftAnalyzer(),
            new VerticaAnalyzer(),
            new HanaAnalyzer(),
            new Db2Analyzer(),
            new AdomdAnalyzer(),
            new FirebirdAnalyzer(),
            new TeradataAnalyzer(),
            new GraphQlAnalyzer(),
            new ODataAnalyzer(),

            new GenericKeywordAnalyzer()
        };

        foreach (var analyzer in analyzers)
            if (analyzer.TryAnalyze(ex, out var info))
                return info;

        // Reached only when no analyzer matched; the original exception is still attached so
        // callers can show its details.
        return new StiDbErrorInfo(StiDbErrorCategory.Unknown, ex);
    }

    internal static StiDbErrorInfo AnalyzeCustom(Exception ex)
    {
        // Same order as in Analyze, minus TimeoutAnalyzer, NetworkAnalyzer and
        // GenericKeywordAnalyzer.
        var analyzers = new List<IStiDbAnalyzer>
        {
            new DriverNotFoundAnalyzer(),

            new SqlServerAnalyzer(),
            new MySqlAnalyzer(),
            new PostgresAnalyzer(),
            new OracleAnalyzer(),
            new SqliteAnalyzer(),
            new OdbcOleDbAnalyzer(),
            new MongoAnalyzer(),

            new SnowflakeAnalyzer(),
            new ClickHouseAnalyzer(),
            new DuckDbAnalyzer(),
            new BigQueryAnalyzer(),
            new CosmosAnalyzer(),
            new AzureStorageAnalyzer(),
            new RedshiftAnalyzer(),
            new VerticaAnalyzer(),
            new HanaAnalyzer(),
            new Db2Analyzer(),
            new AdomdAnalyzer(),
            new FirebirdAnalyzer(),
            new TeradataAnalyzer(),
            new GraphQlAnalyzer(),
            new ODataAnalyzer(),
        };

        foreach (var analyzer in analyzers)
            if (analyzer.TryAnalyze(ex, out var info))
                return info;

        // Null rather than an Unknown result tells the caller that no analyzer recognised the
        // exception.
        return null;
    }
    #endregion
}
