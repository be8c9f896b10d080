using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The connector of Sybase Advantage Database Server (the Advantage .NET Data Provider, found by name; no registry
    /// serves it).
    /// </summary>
    public class StiSybaseAdsConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "Sybase ADS";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Data Source=c:\data;ServerType=REMOTE|LOCAL;";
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

        public static StiSybaseAdsConnector Get(string connectionString = null)
        {
            return new StiSybaseAdsConnector(connectionString);
        }
        #endregion

        public StiSybaseAdsConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "Advantage.Data.Provider.dll";
            TypeConnection = "Advantage.Data.Provider.AdsConnection";
            TypeCommand = "Advantage.Data.Provider.AdsCommand";
            TypeParameter = "Advantage.Data.Provider.AdsParameter";
            TypeDataAdapter = "Advantage.Data.Provider.AdsDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
