namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the data sources of NoSQL and REST databases: NameInSource is the name of
    /// the database, the command (when the kind has one) gives the collection or the query.
    /// </summary>
    public abstract class StiNoSqlSource : StiSqlSource
    {
        #region Constructors
        protected StiNoSqlSource()
        {
        }

        protected StiNoSqlSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        protected StiNoSqlSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }
        #endregion
    }
}
