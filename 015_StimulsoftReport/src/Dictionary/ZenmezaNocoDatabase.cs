/*
 * Describes an online-service database in the report dictionary. Server, EndPoint, AuthToken and
 * ApiToken are parsed from ConnectionString on each read, so updating the string updates all four.
 * Editing goes to the Noco database editor from StiDataEditorsHelper, in sync or async form.
 * CreateDataSource yields ZenmezaNocoDbDataSource objects. GetDataAdapterType sends them to
 * ZenmezaNocoDbAdapterService, which finds this database by comparing its Name, ignoring case,
 * with the source's NameInSource. It then builds its own ZenmezaNocoDbConnector from
 * ConnectionString. GetDatabaseInformation reads the schema through a NoSQL connector and maps it
 * to table entries, or returns an empty result when no schema comes back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary.Adapters.OnlineService;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Helpers;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Dictionary
{
	[TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.ZenmezaNocoDatabaseConverter))]
    public class ZenmezaNocoDatabase : StiNoSqlDatabase
    {
        #region Properties
        /// <summary>
        /// Value of the "Server" key in ConnectionString, read fresh each time.
        /// </summary>
        public string Server
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Server");
            }
        }

        /// <summary>
        /// The key is spelled "Endpoint" even though the property is EndPoint; a string using
        /// another spelling of the key must match what GetConnectionStringKey accepts.
        /// </summary>
        public string EndPoint
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Endpoint");
            }
        }

        /// <summary>
        /// Read from the "AuthToken" key; kept apart from ApiToken, which uses its own key.
        /// </summary>
        public string AuthToken
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "AuthToken");
            }
        }

        /// <summary>
        /// Read from the "ApiToken" key of ConnectionString.
        /// </summary>
        public string ApiToken
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "ApiToken");
            }
        }

        /// <summary>
        /// Classed as an online service, unlike ZenmezaHttpDatabase, which reports Rest.
        /// </summary>
        public override StiConnectionType ConnectionType => StiConnectionType.OnlineServices;

        /// <summary>
        /// Hidden from the property grid. It matches ZenmezaNocoDbDataSource.ComponentId.
        /// </summary>
        [Browsable(false)]
        public int ComponentId => 420;
        #endregion

        #region Methods
        public override DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().NocoDatabaseEdit(this, dictionary, newDatabase);
        }

        public override async Task<DialogResult> EditAsync(StiDictionary dictionary, bool newDatabase)
        {
            var result = await StiDataEditorsHelper.Get().NocoDatabaseEditAsync(this, dictionary, newDatabase);
            return result;
        }

        /// <summary>
        /// Only the argument is used; the stored ConnectionString is not read unless the caller
        /// passes it.
        /// </summary>
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            // Column and schema work uses this connector type. Data sources are served by
            // ZenmezaNocoDbAdapterService instead.
            return new Base.Data.Connectors.OnlineServices.ZenmezaNocoDbConnector(connectionString);
        }

        /// <summary>
        /// Data sources of this database are routed to the adapter in the OnlineService namespace.
        /// </summary>
        protected override Type GetDataAdapterType()
        {
            return typeof(Stimulsoft.Report.Dictionary.Adapters.OnlineService.ZenmezaNocoDbAdapterService);
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new ZenmezaNocoDbDataSource(nameInSource, name);
        }

        /// <summary>
        /// AllowException is handed to RetrieveSchema, so it decides whether schema errors throw.
        /// Any exception is rethrown unchanged.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            try
            {
                var info = new PriviVelInformation();

                var connector = CreateNoSqlConnector(ConnectionString);
                var schema = connector.RetrieveSchema(AllowException);
                // A null schema is not an error; callers get an information object with no tables.
                if (schema == null) return info;

                info.Tables.AddRange(GetDatabaseInformationTables(schema));
                return info;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Empty name and connection string, so all four key properties read from an empty string.
        /// </summary>
        public ZenmezaNocoDatabase() : this(string.Empty, string.Empty)
        {
        }

        public ZenmezaNocoDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }
        #endregion
    }
}
