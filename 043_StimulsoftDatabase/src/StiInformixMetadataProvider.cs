/*
 * Adds Informix support to the shared SQL metadata provider. Tables and views are read from the
 * systables catalog, keeping rows whose tabtype is T or V and whose tabid is above 99. Relations,
 * connections and queries use the inherited INFORMATION_SCHEMA-based behaviour, whose relation
 * failures are swallowed.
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
    /// Informix provider, registered for the data adapter service with its bitmap.
    /// </summary>
    [StiServiceBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    [StiServiceCategoryBitmap(typeof(Report.Dictionary.StiDataAdapterService), "Stimulsoft.Report.Bmp.DataAdapter.bmp")]
    public class StiInformixMetadataProvider : StiGenericSqlMetadataProvider
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return "Informix Metadata Provider";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the INFORMATION_SCHEMA query with a systables query when SQL can be run, and
        /// falls back to the base loader otherwise.
        /// </summary>
        public override void LoadMetadataObjects(
            BaseSyntaxProvider syntaxProvider,
            MetadataFilter metadataFilter,
            MetadataContainer metadataContainer,
            SQLQualifiedName database)
        {
            if (!IsCanExecSQL)
            {
                base.LoadMetadataObjects(syntaxProvider, metadataFilter, metadataContainer, database);
                return;
            }

            // owner serves as the schema and tabname as the name. A tabtype of T loads as a table
            // and V as a view.
            MetadataObjectFetcherFromQuery metadataObjectFetcher = new MetadataObjectFetcherFromQuery(syntaxProvider, this)
            {
                Query = "select tabname, owner, tabtype from systables where tabtype in ('T', 'V') and tabid > 99",
                SchemaFieldName = "owner",
                NameFieldName = "tabname",
                TypeFieldName = "tabtype",
                TableType = new[] { "T" },
                ViewType = new[] { "V" }
            };

            metadataObjectFetcher.LoadMetadata(metadataFilter, metadataContainer, database);
        }

        /// <summary>
        /// Gets the connector through the shared factory using the Informix connection identifier.
        /// </summary>
        protected override StiSqlDataConnector GetConnector(string connectionString) => StiSqlDataConnector.Get(StiConnectionIdent.Informix, connectionString);
        #endregion

        #region Static.Ctor
        static StiInformixMetadataProvider()
        {
            Helpers.MetadataProviderList.RegisterMetadataProvider(typeof(StiInformixMetadataProvider));
        }
        #endregion

        /// <summary>
        /// Starts with no connection, which is set or created before use.
        /// </summary>
        public StiInformixMetadataProvider()
            : this(null)
        {
        }

        public StiInformixMetadataProvider(IDbConnection connection)
            : base(connection)
        {
        }
    }
}
