using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации об сохраненном источнике данных.
    /// </summary>
    public class StiDataSourceItem : StiItem, IStiCryptedContent, IStiFolder, IStiStateKey
    {
        #region IStiCryptedContent

        /// <summary>
        /// Only SQL data sources with a connection string are changed; other kinds and null strings
        /// stay as they are.
        /// </summary>
        public void Encrypt()
        {
            var iStiSqlDataSource = this.DataSource as StiSqlDataSource;
            if (iStiSqlDataSource != null && iStiSqlDataSource.ConnectionString != null)
                iStiSqlDataSource.ConnectionString = StiCryptHelper.Encrypt(iStiSqlDataSource.ConnectionString, null);
        }

        /// <summary>
        /// Must mirror Encrypt, calling it twice without a Decrypt in between encrypts the string
        /// twice.
        /// </summary>
        public void Decrypt()
        {
            var iStiSqlDataSource = this.DataSource as StiSqlDataSource;
            if (iStiSqlDataSource != null && iStiSqlDataSource.ConnectionString != null)
                iStiSqlDataSource.ConnectionString = StiCryptHelper.Decrypt(iStiSqlDataSource.ConnectionString, null);
        }

        #endregion

        #region IStiFolder

        /// <summary>
        /// Getor sets if folder has children.
        /// </summary>
        public bool HasItems { get; set; }

        #endregion

        #region StiItem

        # region IStiResourceProvider

        /// <summary>
        /// A data source always acts as a folder holding its tables, queries and relations; being
        /// computed, it is not serialized or stored.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [StiIgnoreTableField]
        public override bool IsFolder => true;

        #endregion
        
        # region IStiResource

        /// <summary>
        /// Data sources are told apart from other items by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.DataSource;

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Получает или задает источника данных.
        /// </summary>
        public StiDataSource DataSource { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Gets the result list of keys used in this container.
        /// </summary>
        /// <returns>Returns the list of the used keys.</returns>
        public override List<string> GetUsed()
        {
            // Adds the keys the data source itself uses; a source with no DataSource reports only
            // the base keys.
            var result = base.GetUsed();
            // Every key is appended, so a key already in the base list may appear twice.
            if (this.DataSource != null)this.DataSource.GetUsed().ForEach(result.Add);
            return result;
        }
        #endregion
    }
}
