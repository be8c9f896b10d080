namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source of a table of a CSV connection's data (NameInSource names the table in the data store).
    /// </summary>
    public class StiCsvSource : StiDataTableSource
    {
        #region Constructors
        public StiCsvSource()
        {
        }

        public StiCsvSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiCsvSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiCsvSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
