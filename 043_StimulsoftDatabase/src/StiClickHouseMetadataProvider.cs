/*
 * Plugs ClickHouse into the shared SQL metadata provider, which does the connecting, metadata
 * loading and query running. Only the service name and the connector factory are specific to
 * ClickHouse.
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
    /// ClickHouse provider, registered for the data adapter service with its bitmap.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiClickHouseMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return "ClickHouse Metadata Provider";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a new connector on every call. CreateAndBindInternalConnectionObj passes a null
        /// connection string here.
        /// </summary>
        protected override StiSqlDataConnector GetConnector(string connectionString) => new StiClickHouseConnector(connectionString);
        #endregion

        #region Static.Ctor
        /// <summary>
        /// Adds this type to the provider list when the type is first used.
        /// </summary>
        static StiClickHouseMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiClickHouseMetadataProvider));
        }
        #endregion

        /// <summary>
        /// Starts with no connection, which is set or created later.
        /// </summary>
        public StiClickHouseMetadataProvider()
            : this(null)
        {
        }

        public StiClickHouseMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
