/*
 * Wraps a data source definition as a folder-like item. The item can encrypt and decrypt the
 * connection string it holds and reports which other items the source uses.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Base.Licenses;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Server.Objects
{
    public class StiDataSourceItem : StiItem, IStiCryptedContent, IStiFolder, IStiStateKey
    {
        #region ICryptedContent
        /// <summary>
        /// Only SQL data sources with a non-null connection string are touched; any other source is
        /// left as it is. No flag records whether the string is currently encrypted, so callers
        /// must keep Encrypt and Decrypt calls paired.
        /// </summary>
        public void Encrypt()
        {
            if (this.DataSource is StiSqlDataSource source && source.ConnectionString != null)
            {
                source.ConnectionString = StiCryptHelper.Encrypt(source.ConnectionString);
            }
        }

        /// <summary>
        /// Mirrors Encrypt, with the same type check and null check.
        /// </summary>
        public void Decrypt()
        {
            if (this.DataSource is StiSqlDataSource source && source.ConnectionString != null)
            {
                source.ConnectionString = StiCryptHelper.Decrypt(source.ConnectionString);
            }
        }
        #endregion

        #region IStiFolder
        [DefaultValue(false)]
        public bool HasItems { get; set; }

        [JsonIgnore]
        [DefaultValue(true)]
        [StiIgnoreTableField]
        public override bool IsFolder => true;
        #endregion IStiFolder

        #region IStiStateKey
        [DefaultValue(default(string))]
        public string StateKey { get; set; }
        #endregion IStiStateKey

        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DataSourceItem;
        #endregion IStiIdent

        #region Properties
        [DefaultValue(default(StiDataSource))]
        public StiDataSource DataSource { get; set; }
        #endregion Properties

        #region Methods
        public override List<string> GetUsed()
        {
            var used = base.GetUsed();

            // Adds whatever the data source itself reports as used; a null DataSource adds
            // nothing.
            this.DataSource?.GetUsed().ForEach(used.Add);

            return used;
        }
        #endregion Methods
    }
}
