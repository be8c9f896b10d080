using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации о сохраненном облачном хранилище.
    /// </summary>
    public class StiCloudStorageItem : StiItem, IStiDestinationItem, IStiFolder, IStiStateKey
    {
        /// <summary>
        /// The destination interface reads and writes the item's own Key, so both names always hold
        /// the same value.
        /// </summary>
        string IStiDestinationItem.Key
        {
            get { return Key; }
            set { Key = value; }
        }

        #region IStiFolder
        /// <summary>
        /// Getor sets if folder has children.
        /// </summary>
        public bool HasItems { get; set; }
        #endregion

        #region StiItem
        # region IStiResourceProvider
        /// <summary>
        /// A stored cloud storage always acts as a folder for the items under it; being computed,
        /// it is not serialized or stored.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [StiIgnoreTableField]
        public override bool IsFolder => true;
        #endregion

        # region IStiResource
        /// <summary>
        /// Cloud storages are told apart from other items by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.CloudStorage;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Получает или задает облачное хранилище.
        /// </summary>
        public StiCloudStorage CloudStorage { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the connection string of the cloud storage.
        /// </summary>
        public string GetConnectionString()
        {
            // A storage with no configured cloud storage has no connection string and returns null
            // instead of throwing.
            if (CloudStorage == null)
                return null;

            return CloudStorage.GetConnectionString();
        }
        #endregion
    }
}
