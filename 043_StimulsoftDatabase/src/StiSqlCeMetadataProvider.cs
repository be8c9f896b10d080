/*
 * Adapts the generic SQL metadata provider to SQL Server Compact by supplying a connector built
 * from the SqlCe connection ident and leaving command timeouts as they are, while the base class
 * does the metadata work.
 */
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.Data.Common;

namespace Stimulsoft.Database
{
    [StiServiceBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiSqlCeMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region IStiService
        public override string ServiceName => "SQL CE Metadata Provider";
        #endregion

        #region Methods
        /// <summary>
        /// Asks the shared StiSqlDataConnector factory for the SqlCe variant, built from the given
        /// connection string.
        /// </summary>
        protected override StiSqlDataConnector GetConnector(string connectionString)
        {
            return StiSqlDataConnector.Get(StiConnectionIdent.SqlCe, connectionString);
        }

        /// <summary>
        /// Left empty, so commands keep their own default timeout.
        /// </summary>
        protected override void ApplyCommandTimeout(IDbCommand command)
        {
            // not supported
        }
        #endregion

        #region Ctor

        public StiSqlCeMetadataProvider()
            : this(null)
        {
        }

        public StiSqlCeMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
        #endregion

        /// <summary>
        /// Runs once, before the type is first used, and registers the provider type with the
        /// shared metadata provider list.
        /// </summary>
        static StiSqlCeMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiSqlCeMetadataProvider));

        }
    }
}
