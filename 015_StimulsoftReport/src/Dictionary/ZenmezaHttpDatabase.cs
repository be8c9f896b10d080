/*
 * Describes a REST database in the report dictionary whose settings all live in ConnectionString.
 * Url and Headers are parsed from it on every read, so they always follow the current string.
 * Editing goes to the HTTP database editor from StiDataEditorsHelper, in sync or async form.
 * CreateDataSource yields ZenmezaHttpDataSource objects, and GetDataAdapterType sends them to
 * ZenmezaHttpAdapterService. That adapter finds this database by comparing its Name, ignoring
 * case, with a source's NameInSource. GetDatabaseInformation reads the schema through a NoSQL
 * connector and turns it into table entries.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Helpers;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Dictionary
{
	[TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.ZenmezaHttpDatabaseConverter))]
    public class ZenmezaHttpDatabase : StiNoSqlDatabase
    {
        #region Properties
        /// <summary>
        /// Value of the "Url" key in ConnectionString; nothing is cached.
        /// </summary>
        public string Url
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Url");
            }
        }

        /// <summary>
        /// Same lookup with the "Headers" key; the value comes back as one string.
        /// </summary>
        public string Headers
        {
            get
            {
                return Base.Data.Connectors.StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Headers");
            }
        }
        public override StiConnectionType ConnectionType => StiConnectionType.Rest;

        /// <summary>
        /// Hidden from the property grid. It matches ZenmezaHttpDataSource.ComponentId.
        /// </summary>
        [Browsable(false)]
        public int ComponentId => 415;
        #endregion

        #region Methods
        public override DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().HttpDatabaseEdit(this, dictionary, newDatabase);
        }

        public override async Task<DialogResult> EditAsync(StiDictionary dictionary, bool newDatabase)
        {
            var result = await StiDataEditorsHelper.Get().HttpDatabaseEditAsync(this, dictionary, newDatabase);
            return result;
        }

        /// <summary>
        /// Uses only the argument, not the stored ConnectionString; the default null is handed to
        /// the connector as is.
        /// </summary>
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new Base.ZenmezaHttpConnector(connectionString);
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(ZenmezaHttpAdapterService);
        }

        /// <summary>
        /// The adapter later matches the NameInSource given here against database names, ignoring
        /// case.
        /// </summary>
        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new ZenmezaHttpDataSource(nameInSource, name);
        }

        /// <summary>
        /// Gives an empty PriviVelInformation when RetrieveSchema returns null. Whether schema
        /// errors throw depends on AllowException, and any exception is rethrown unchanged.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            try
            {
                var info = new PriviVelInformation();

                var connector = CreateNoSqlConnector(ConnectionString);
                var schema = connector.RetrieveSchema(AllowException);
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
        /// Empty name and connection string, so Url and Headers are read from an empty string.
        /// </summary>
        public ZenmezaHttpDatabase() : this(string.Empty, string.Empty)
        {
        }

        public ZenmezaHttpDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }
        #endregion
    }
}
