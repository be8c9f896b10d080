using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiSnowflakeConnector2
    /// </summary>
    public class StiSnowflakeConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.SnowflakeDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.SnowflakeDataSource;

        public override string Name => "Snowflake";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "Snowflake.Data" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"account=myaccount;user=myuser;password=mypassword;db=mydb;schema=public;warehouse=mywarehouse";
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

        public static StiSnowflakeConnector Get(string connectionString = null)
        {
            return new StiSnowflakeConnector(connectionString);
        }
        #endregion

        public StiSnowflakeConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "Snowflake.Data.dll";
            TypeConnection = "Snowflake.Data.Client.SnowflakeDbConnection";
            TypeCommand = "Snowflake.Data.Client.SnowflakeDbCommand";
            TypeParameter = "Snowflake.Data.Client.SnowflakeDbParameter";
            TypeDataAdapter = "Snowflake.Data.Client.SnowflakeDbDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
