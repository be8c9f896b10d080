/*
 * Plugs Snowflake into the shared SQL metadata provider. Only the service name and the connector
 * factory are specific to Snowflake, and all connection, query and metadata handling is inherited.
 */
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Snowflake provider, registered for the data adapter service with its bitmap.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiSnowflakeMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return "Snowflake Metadata Provider";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a fresh Snowflake connector per call. The connection string is null when the
        /// internal connection is created.
        /// </summary>
        protected override StiSqlDataConnector GetConnector(string connectionString) => new StiSnowflakeConnector(connectionString);
        #endregion

        #region Static.Ctor
        /// <summary>
        /// Registers the provider type in the list on first use of the type.
        /// </summary>
        static StiSnowflakeMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiSnowflakeMetadataProvider));
        }
        #endregion

        /// <summary>
        /// Chains with a null connection, leaving Connection to be set or created before use.
        /// </summary>
        public StiSnowflakeMetadataProvider()
            : this(null)
        {
        }

        public StiSnowflakeMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
