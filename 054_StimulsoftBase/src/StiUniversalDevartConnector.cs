using System;
using System.Data;

namespace Stimulsoft.Base
{
    /// <summary>
    /// StiUniversalDevartConnector2
    /// </summary>
    public class StiUniversalDevartConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.UniversalDevartDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.UniversalDevartDataSource;

        public override string Name => "Universal (Devart)";

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;

        public override string[] NuGetPackages => new[] { "Devart.Data.Universal" };
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return @"Provider=PostgreSQL;Host=localhost;Database=mydb;User Id=myuser;Password=mypassword;";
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

        public static StiUniversalDevartConnector Get(string connectionString = null)
        {
            return new StiUniversalDevartConnector(connectionString);
        }
        #endregion

        public StiUniversalDevartConnector(string connectionString) : base(connectionString)
        {
            NameAssembly = "Devart.Data.Universal.dll";
            TypeConnection = "Devart.Data.Universal.UniConnection";
            TypeCommand = "Devart.Data.Universal.UniCommand";
            TypeParameter = "Devart.Data.Universal.UniParameter";
            TypeDataAdapter = "Devart.Data.Universal.UniDataAdapter";
            TypeDbType = "System.Data.DbType";
        }
    }
}
