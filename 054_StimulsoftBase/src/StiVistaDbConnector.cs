using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiVistaDbConnector2
    /// </summary>
    public class StiVistaDbConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.VistaDbDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.VistaDbDataSource;

        public override string Name => "VistaDB";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "VistaDB" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Data Source=mydb.vdb6;";
        }

        public override int GetSqlType(Type type)
        {
            return StiDbTypeMapping.GetSqlType(type);
        }

        public override Type GetNetType(int dbType)
        {
            return StiDbTypeMapping.GetNetType(dbType);
        }

        public override Type GetNetType(string dbType)
        {
            return StiDbTypeMapping.GetNetType(dbType);
        }

        public static StiVistaDbConnector Get(string connectionString = null)
        {
            return new StiVistaDbConnector(connectionString);
        }
        #endregion

        public StiVistaDbConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "VistaDB.6.dll";
            TypeConnection = "VistaDB.Provider.VistaDBConnection";
            TypeCommand = "VistaDB.Provider.VistaDBCommand";
            TypeParameter = "VistaDB.Provider.VistaDBParameter";
            TypeDataAdapter = "VistaDB.Provider.VistaDBDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
