/*
 * Option enums for the query builder, SQL text formatting, diagram links and metadata display.
 * Enums without explicit values number from 0, so each one's default is its first member:
 * default(IdentQuotation) is None and default(MSSQLServerVersion) is Auto.
 */
using System;

namespace Stimulsoft.Database
{
    public enum CreateNodeAction
    {
        Type,
        Database,
        Schema
    }

    public enum DataSourceType
    {
        Table,
        View,
        StoredProc,
        Function,
        SubQuery,
        Other
    }

    public enum GroupByType
    {
        Expression,
        GroupBy,
        Having,
        Where,
        AggregateStar,
        Aggregate
    }

    public enum IdentCaseSensitivity
    {
        Insensitive,
        SensitiveUpperCase,
        SensitiveLowerCase
    }

    public enum IdentQuotation
    {
        None,
        IfNeed,
        All
    }

    public enum ItemSortType
    {
        None,
        Asc,
        Desc
    }

    public enum KeywordFormat
    {
        FirstUpper,
        UpperCase,
        LowerCase
    }

    public enum LinkCardinality
    {
        Unknown,
        One,
        Many
    }

    public enum LinkConnectToSide
    {
        Left,
        Right
    }

    public enum LinkMarkStyle
    {
        Access,
        EnterpriseManager
    }

    public enum LinkPlace
    {
        From,
        Where
    }

    public enum LinkSideType
    {
        Inner,
        Outer
    }

    public enum MSSQLGroupByWith
    {
        None,
        Cube,
        Rollup
    }

    public enum MSSQLServerVersion
    {
        Auto,
        MSSQL7,
        MSSQL2000,
        MSSQL2005
    }

    /// <summary>
    /// The values are distinct powers of two, so kinds combine bitwise: Tables | Views is 3. No
    /// member has the value 0, so an empty combination has no name.
    /// </summary>
    [Flags]
    public enum MetadataFilterApplyFor
    {
        Tables = 1,
        Views = 2,
        Procedures = 4
    }

    public enum MySQLSubQueryLockMode
    {
        None,
        ForUpdate,
        LockInShare
    }

    /// <summary>
    /// Each option owns one bit: HighPriority | SQLCache gives 1 + 32 = 33, and a test with &amp;
    /// isolates a single option.
    /// </summary>
    [Flags]
    public enum MySQLSubQuerySelectOption
    {
        HighPriority = 1,
        StraightJoin = 2,
        SQLSmallResult = 4,
        SQLBigResult = 8,
        SQLBufferResult = 16,
        SQLCache = 32,
        SQLNoCache = 64,
        SQLCalcFoundRows = 128
    }

    public enum ObjectPrefixSkippingEnum
    {
        SkipAll,
        SkipDatabase,
        SkipNothing
    }

    /// <summary>
    /// Plain enum with nine values; a default instance is None.
    /// </summary>
    public enum ObjectsGroupingType
    {
        None,
        Database,
        Type,
        DatabaseSchema,
        DatabaseType,
        TypeDatabase,
        DatabaseSchemaType,
        DatabaseTypeSchema,
        TypeDatabaseSchema
    }

    /// <summary>
    /// Bit flags like the enums above: Visual | SqlBuilder is 6, and all three together make 7.
    /// </summary>
    [Flags]
    public enum QueryBuilderProperties
    {
        NonVisual = 1,
        Visual = 2,
        SqlBuilder = 4
    }

    public enum QuoteAllIdentifiersChoices
    {
        AsInQueryBuilder,
        Yes,
        No
    }

    public enum SQLAggregateParamPrefixes
    {
        All,
        Distinct,
        Unique
    }
}
