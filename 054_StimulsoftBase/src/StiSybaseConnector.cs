using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiSybaseConnector2
    /// </summary>
    public class StiSybaseConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.SybaseDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.SybaseDataSource;

        public override string Name => "Sybase";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "AdoNetCore.AseClient" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Data Source=myserver;Port=5000;Database=mydb;Uid=myuser;Pwd=mypassword;";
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

        public static StiSybaseConnector Get(string connectionString = null)
        {
            return new StiSybaseConnector(connectionString);
        }
        #endregion

        public StiSybaseConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "AdoNetCore.AseClient.dll";
            TypeConnection = "AdoNetCore.AseClient.AseConnection";
            TypeCommand = "AdoNetCore.AseClient.AseCommand";
            TypeParameter = "AdoNetCore.AseClient.AseParameter";
            TypeDataAdapter = "AdoNetCore.AseClient.AseDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
