/*
 * Plugs DuckDB into the shared SQL metadata provider. Only the service name and the connector it
 * creates are specific to DuckDB, and all connection and metadata handling is inherited.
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
    /// DuckDB provider, registered for the data adapter service with its bitmap.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiDuckDbMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return "DuckDB Metadata Provider";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a new DuckDB connector each time. A null connection string is passed when the
        /// internal connection is created.
        /// </summary>
        protected override StiSqlDataConnector GetConnector(string connectionString) => new StiDuckDbConnector(connectionString);
        #endregion

        #region Static.Ctor
        /// <summary>
        /// Registers the type with the provider list on first use.
        /// </summary>
        static StiDuckDbMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiDuckDbMetadataProvider));
        }
        #endregion

        /// <summary>
        /// Chains with a null connection, leaving Connection to be set or created before use.
        /// </summary>
        public StiDuckDbMetadataProvider()
            : this(null)
        {
        }

        public StiDuckDbMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
