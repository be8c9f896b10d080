/*
 * Holds an immutable name, description, key and item type for one cloud designer entry, all set
 * once in the constructor.
 */
namespace ObtaFen
{
    internal sealed class StiCloudDesignerItemInfo
    {
        #region Fields
        public readonly string Name;
        public readonly string Description;
        public readonly string Key;
        public readonly StiCloudDesignerItemType ItemType;
        #endregion

        #region Methods
        /// <summary>
        /// Returns only the name, so list controls that display items through ToString show the
        /// name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region Constructors
        public StiCloudDesignerItemInfo(string name, string description, string key, StiCloudDesignerItemType itemType)
        {
            this.Name = name;
            this.Description = description;
            this.Key = key;
            this.ItemType = itemType;
        }
        #endregion
    }
}
