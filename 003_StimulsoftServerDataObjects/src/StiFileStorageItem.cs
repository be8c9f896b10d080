using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Base.IO;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации о сохраненном файловом хранилище.
    /// </summary>
    public class StiFileStorageItem : StiItem, IStiDestinationItem, IStiStateKey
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
        #region IStiResourceProvider
        /// <summary>
        /// A file storage always acts as a folder; being computed, it is not serialized or stored.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [StiIgnoreTableField]
        public override bool IsFolder => true;
        #endregion

        #region IStiResource
        /// <summary>
        /// File storages are told apart from other items by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.FileStorage;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Получает или задает путь.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets a key that is used to control the availability of the resource. 
        /// This key is not affecting the current version and is only used to invalidate hashes in response.
        /// </summary>
        public string StateKey { get; set; }
        #endregion
    }
}
