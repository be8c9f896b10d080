/*
 * Describes a folder-like item that wraps a cloud storage definition: it can serve as a
 * destination, always reports itself as a folder, carries a state key and passes connection
 * strings through from its CloudStorage.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiCloudStorageItem : StiItem, IStiDestinationItem, IStiFolder, IStiStateKey
    {
        #region IStiFolder

        [System.ComponentModel.DefaultValue(false)]
        public bool HasItems { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.ComponentModel.DefaultValue(true)]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsFolder => true;

        #endregion IStiFolder


        #region IStiStateKey

        [System.ComponentModel.DefaultValue(default(string))]
        public string StateKey { get; set; }

        #endregion IStiStateKey


        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.CloudStorageItem;
        #endregion IStiIdent


        #region Properties
        [System.ComponentModel.DefaultValue(default(StiCloudStorage))]
        public StiCloudStorage CloudStorage { get; set; }

        /// <summary>
        /// The explicit interface key reads and writes the item's own Key, so setting it through
        /// IStiDestinationItem changes the key the item is stored under.
        /// </summary>
        string IStiDestinationItem.Key
        {
            get => this.Key;
            set => this.Key = value;
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns null rather than throwing when CloudStorage is unset.
        /// </summary>
        public string GetConnectionString()
        {
            return this.CloudStorage?.GetConnectionString();
        }
        #endregion Methods
    }
}
