namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source of a table of a dBaseDBase connection's data (NameInSource names the table in the data store).
    /// </summary>
    public class StiDBaseSource : StiDataTableSource
    {
        #region Constructors
        public StiDBaseSource()
        {
        }

        public StiDBaseSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiDBaseSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiDBaseSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
