using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiClickHouseConnector2
    /// </summary>
    public class StiClickHouseConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.ClickHouseDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.ClickHouseDataSource;

        public override string Name => "ClickHouse";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "ClickHouse.Client" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Host=localhost;Port=8123;Database=default;Username=default;Password=;";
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

        public static StiClickHouseConnector Get(string connectionString = null)
        {
            return new StiClickHouseConnector(connectionString);
        }
        #endregion

        public StiClickHouseConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "ClickHouse.Client.dll";
            TypeConnection = "ClickHouse.Client.ADO.ClickHouseConnection";
            TypeCommand = "ClickHouse.Client.ADO.ClickHouseCommand";
            TypeParameter = "ClickHouse.Client.ADO.Parameters.ClickHouseDbParameter";
            TypeDataAdapter = "";
            TypeDbType = "System.Data.DbType";
        }
    }
}
