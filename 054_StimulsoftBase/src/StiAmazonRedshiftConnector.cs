/*
 * Adapts the PostgreSQL connector for Amazon Redshift. It keeps the base connection handling and
 * reports its own identity, order and display name. It turns off writing, returns null for the
 * insert/update identity query and RETURNING clause, and maps Redshift column type names to .NET
 * types.
 */
namespace Stimulsoft.Base
{
    public class StiAmazonRedshiftConnector : StiPostgreSqlConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.AmazonRedshiftDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.AmazonRedshiftDataSource;

        public override string Name => "Amazon Redshift";

        public override bool AllowWrite => false;
        #endregion

        #region Methods.Insert/Update
        protected override string GetIdentityQuery()
        {
            return null;
        }

        protected override string GetReturningClause(string keyColumn, string parameterName)
        {
            return null;
        }
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.AmazonRedshift;
        }

        /// <summary>
        /// The array's runtime type is StiAmazonRedshiftConnector[], so storing any other
        /// StiDataConnector subtype in it would throw ArrayTypeMismatchException.
        /// </summary>
        public override StiDataConnector[] GetFamilyConnectors()
        {
            StiDataConnector[] connectors = new StiAmazonRedshiftConnector[] { this };

            return connectors;
        }

        /// <summary>
        /// Matching ignores case because the name is lowered first, so "INT8" becomes "int8" and
        /// gives long. A null dbType throws before the switch.
        /// </summary>
        public override System.Type GetNetType(string dbType)
        {
            switch (dbType.ToLowerInvariant())
            {
                case "smallint":
                case "int2":
                    return typeof(short);

                case "int4":
                case "integer":
                case "int":
                    return typeof(int);

                case "int8":
                case "bigint":
                    return typeof(long);

                case "numeric":
                case "decimal":
                    return typeof(decimal);

                case "real":
                case "float4":
                    return typeof(float);

                case "float8":
                case "double precision":
                case "float":
                    return typeof(double);

                // Both plain dates and timestamps without a zone map to DateTime. Only the zoned
                // forms below give DateTimeOffset.
                case "date":
                case "timestamp":
                    return typeof(System.DateTime);

                case "time":
                    return typeof(System.TimeSpan);

                case "timetz":
                case "timestamptz":
                    return typeof(System.DateTimeOffset);

                case "bool":
                case "boolean":
                    return typeof(bool);

                // Any name not listed, such as "varchar" or "char", falls back to string.
                default:
                    return typeof(string);
            }
        }
        #endregion

        #region Methods.static
        /// <summary>
        /// Gives the same result as calling the constructor directly.
        /// </summary>
        internal static StiAmazonRedshiftConnector Get(string connectionString) => new StiAmazonRedshiftConnector(connectionString);
        #endregion

        #region Constructs
        public StiAmazonRedshiftConnector(string connectionString) : base(connectionString)
        {
        }
        #endregion
    }
}
