/*
 * Base for SQL connections that keep their connection string in one property and return it
 * unchanged. The four concrete kinds here differ only in the Ident they report, which
 * StiConnectionCreator matches when creating them.
 */
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public abstract class StiSqlDataSource : StiDataSource
    {
        #region Methods
        public override string GetConnectionString()
        {
            return this.ConnectionString;
        }

        public override void ClearConnectionString()
        {
            // Clearing stores an empty string, not null, so a later GetConnectionString returns
            // "".
            this.ConnectionString = string.Empty;
        }
        #endregion

        #region Properties
        [DefaultValue(null)]
        public virtual string ConnectionString { get; set; }
        #endregion
    }
    
    public class StiSqLiteDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident => StiConnectionIdent.SQLite;
        #endregion
    }
    
    public class StiSybaseDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident => StiConnectionIdent.Sybase;
        #endregion
    }

    public class StiTeradataDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident => StiConnectionIdent.Teradata;
        #endregion
    }

    public class StiVistaDbDataSource : StiSqlDataSource
    {
        #region Properties
        public override StiConnectionIdent Ident => StiConnectionIdent.VistaDB;
        #endregion
    }
}
