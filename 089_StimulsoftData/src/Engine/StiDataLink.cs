namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Links two tables (by their TableName): a row of ParentTable matches the rows of ChildTable
    /// whose ChildColumns hold the values of its ParentColumns, column by column.
    /// </summary>
    public class StiDataLink
    {
        #region Properties
        public string ParentTable { get; set; }

        public string ChildTable { get; set; }

        public string[] ParentColumns { get; set; }

        public string[] ChildColumns { get; set; }
        #endregion
    }
}
