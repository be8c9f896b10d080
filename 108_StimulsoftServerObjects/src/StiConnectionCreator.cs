/*
 * Creates a new, empty StiConnection subclass instance for a connection kind given either as a
 * StiConnectionIdent or as its name. The string overload parses the name case-insensitively and
 * then delegates to the enum overload. StiConnectionJsonConverter relies on this to pick the
 * concrete type before filling it from JSON.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Server.Objects
{
    public static class StiConnectionCreator
    {
        #region Methods
        public static StiConnection New(string identName)
        {
            // A null or empty name gives null rather than an exception, and so does a name that
            // matches no enum member.
            if (string.IsNullOrEmpty(identName)) return null;

            StiConnectionIdent ident;
            // Enum.TryParse also accepts numeric text. A number outside the defined members still
            // parses successfully and then reaches the throwing default branch of the enum
            // overload.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiConnection New(StiConnectionIdent ident)
        {
            switch (ident)
            {
                case StiConnectionIdent.Db2: return new StiDb2DataSource();
                case StiConnectionIdent.Informix: return new StiInformixDataSource();
                case StiConnectionIdent.Firebird: return new StiFirebirdDataSource();
                case StiConnectionIdent.MsAccess: return new StiMsAccessDataSource();
                case StiConnectionIdent.MsSql: return new StiMsSqlDataSource();
                case StiConnectionIdent.MySql: return new StiMySqlDataSource();
                case StiConnectionIdent.Odbc: return new StiOdbcDataSource();
                case StiConnectionIdent.OleDb: return new StiOleDbDataSource();
                case StiConnectionIdent.Oracle: return new StiOracleDataSource();
                case StiConnectionIdent.PostgreSql: return new StiPostgreSqlDataSource();
                case StiConnectionIdent.SqlCe: return new StiSqlCeDataSource();
                case StiConnectionIdent.SQLite: return new StiSqLiteDataSource();
                case StiConnectionIdent.Sybase: return new StiSybaseDataSource();
                case StiConnectionIdent.Teradata: return new StiTeradataDataSource();
                case StiConnectionIdent.VistaDB: return new StiVistaDbDataSource();

                case StiConnectionIdent.OData: return new StiODataDataSource();
                case StiConnectionIdent.Csv: return new StiCsvDataSource();
                case StiConnectionIdent.DBase: return new StiDBaseDataSource();
                case StiConnectionIdent.Excel: return new StiExcelDataSource();
                case StiConnectionIdent.Json: return new StiJsonDataSource();
                case StiConnectionIdent.Xml: return new StiXmlDataSource();

                case StiConnectionIdent.DynamicsNav: return new StiDynamicsNavDataSource();

                // These four kinds create cloud storage objects, which the return type requires to
                // be StiConnection subclasses.
                case StiConnectionIdent.GoogleDrive: return new StiGoogleDriveCloudStorage();
                case StiConnectionIdent.ShrarePoint: return new StiSharePointCloudStorage();
                case StiConnectionIdent.OneDrive: return new StiOneDriveCloudStorage();
                case StiConnectionIdent.Dropbox: return new StiDropboxCloudStorage();
                // Any kind without a case here throws, including undefined numeric values. This
                // differs from the string overload, which returns null when parsing fails.
                default: throw StiNotRecognizedException.Get(ident);
            }
        }
        #endregion
    }
}
