using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации о снапшоте данных.
    /// </summary>
    public class StiDataSnapshotItem : StiResourceItem, IStiStateKey
    {
        #region StiItem
        /// <summary>
        /// Snapshots are told apart from other resources by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.DataSnapshot;
        #endregion

        #region Properties
        /// <summary>
        /// Тип снепшота.
        /// </summary>
        [DefaultValue((string)null)]
        public StiDataSnapshotType? Type { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Without an explicit key, every new snapshot gets a freshly generated key.
        /// </summary>
        public StiDataSnapshotItem() : this(StiKeyHelper.GenerateKey())
        {

        }

        /// <summary>
        /// Lets callers rebuild a snapshot under a key already in use.
        /// </summary>
        public StiDataSnapshotItem(string key)
        {            
            this.Key = key;
        }
        #endregion
    }
}
