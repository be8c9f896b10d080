namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The kinds of the items of the dictionary that its restrictions name (Stimulsoft.Report.Export.StiDataType
    /// is another enum: the formats of the data export). The designers' files give some kinds other names:
    /// those names stand here as aliases.
    /// </summary>
    public enum StiDataType
    {
        None,
        Database,
        DataSource,
        DataColumn,
        DataRelation,
        BusinessObject,
        Variable,
        Resource,
        Object,
        All,

        DataBase = Database,
        Connection = Database,
        ConnectionOrQuery = Database,
        DataSources = DataSource,
        DataExpression = DataSource,
        Column = DataColumn,
        Columns = DataColumn,
        Relation = DataRelation,
        Relations = DataRelation,
        BusinessObjects = BusinessObject
    }
}
