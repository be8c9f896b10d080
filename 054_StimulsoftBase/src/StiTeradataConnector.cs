using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiTeradataConnector2
    /// </summary>
    public class StiTeradataConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.TeradataDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.TeradataDataSource;

        public override string Name => "Teradata";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "Teradata.Client.Provider" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Data Source=myserver;User ID=myuser;Password=mypassword;";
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

        public static StiTeradataConnector Get(string connectionString = null)
        {
            return new StiTeradataConnector(connectionString);
        }
        #endregion

        public StiTeradataConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "Teradata.Client.Provider.dll";
            TypeConnection = "Teradata.Client.Provider.TdConnection";
            TypeCommand = "Teradata.Client.Provider.TdCommand";
            TypeParameter = "Teradata.Client.Provider.TdParameter";
            TypeDataAdapter = "Teradata.Client.Provider.TdDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
