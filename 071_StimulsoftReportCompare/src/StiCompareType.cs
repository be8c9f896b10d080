namespace Stimulsoft.Report.Compare
{
    /// <summary>
    /// Kinds of comparison that the report comparer performs; each compare class names its kind.
    /// </summary>
    public enum StiCompareType
    {
        ReportProperties,
        ReportDifferentComponents,
        ReportDifferentDataSource,
        ReportDifferentDataRelation,
        ReportDifferentBusinessObject,
        ReportDifferentVariable,
        ReportDifferentStyle,
        ComponentProperties,
        ComponentParent,
        SameNamesButDifferent,
        DataSourceProperties,
        DataSourceDifferentColumn,
        DataRelationProperties,
        BusinessObjectProperties,
        BusinessObjectDifferentColumn,
        VariableProperties,
        StyleProperties
    }
}
