/*
 * Abstract base for stored server items. Each subclass fixes its Ident, while the attributes map
 * the shared fields (folder, workspace, name, timestamps, visibility, deletion flag) to table
 * columns and indexes. The sharing checks first test whether the item also implements
 * IStiSharedItem and then read its level and expiry, so an item without that interface is never
 * shared. Subclasses override GetUsed to collect the keys of other items they refer to. Compare
 * decides equality by comparing the serialized text of two items.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiItemJsonConverter))]
    public abstract class StiItem : StiKeyObject
    {
        [StiTableField]
        public abstract StiItemIdent Ident { get; }

        [StiTableField]
        [StiTableIndex]
        [DefaultValue(null)]
        public string FolderKey { get; set; }

        [StiTableField]
        [StiTableIndex]
        [DefaultValue(null)]
        public string WorkspaceKey { get; set; }

        [StiTableField]
        [StiTableIndex]
        [StiTableFieldLength(255)]
        [DefaultValue(null)]
        public string Name { get; set; }

        [StiTableField]
        [DefaultValue(null)]
        public string Description { get; set; }

        [StiTableField]
        [DefaultValue(null)]
        public string Tags { get; set; }

        /// <summary>
        /// Created and Modified both start at the UTC construction time, and nothing here updates
        /// Modified later.
        /// </summary>
        [StiTableField]
        public DateTime Created { get; set; } = DateTime.UtcNow;

        [StiTableField]
        [StiTableIndex]
        public DateTime Modified { get; set; } = DateTime.UtcNow;

        [StiTableField]
        [StiTableIndex]
        [DefaultValue(null)]
        public DateTime? Expires { get; set; }

        [StiTableField]
        [StiTableIndex]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [StiTableField]
        [StiTableIndex]
        [DefaultValue(false)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Holds the keys that IsFavorite compares against a user key.
        /// </summary>
        [DefaultValue(null)]
        public List<string> Favorites { get; set; }

        /// <summary>
        /// Computed from the concrete type and kept out of both table and JSON storage.
        /// </summary>
        [StiIgnoreTableField]
        [JsonIgnore]
        public bool IsImage => this is StiFileItem item && item.FileType == StiFileType.Image;

        [StiIgnoreTableField]
        [DefaultValue(false)]
        public virtual bool IsFolder => false;

        [StiIgnoreTableField]
        [DefaultValue(true)]
        public virtual bool IsMoveable => true;

        /// <summary>
        /// Public sharing holds only while ShareExpires is null or not yet past. An expiry equal to
        /// the current UTC time still counts as shared.
        /// </summary>
        public bool IsPublicShared()
        {
            if (!(this is IStiSharedItem item)) return false;

            if (item.ShareLevel == StiShareLevel.Public)
                if (item.ShareExpires != null)
                    return item.ShareExpires >= DateTime.UtcNow;
                else
                    return true;

            return false;
        }

        /// <summary>
        /// Uses the same expiry rule as IsPublicShared, for the Registered level.
        /// </summary>
        public bool IsRegisteredShared()
        {
            if (!(this is IStiSharedItem item)) return false;

            if (item.ShareLevel == StiShareLevel.Registered)
                if (item.ShareExpires != null)
                    return item.ShareExpires >= DateTime.UtcNow;
                else
                    return true;

            return false;
        }

        /// <summary>
        /// Uses the same expiry rule as IsPublicShared, for the Team level.
        /// </summary>
        public bool IsTeamShared()
        {
            if (!(this is IStiSharedItem item)) return false;

            if (item.ShareLevel == StiShareLevel.Team)
                if (item.ShareExpires != null)
                    return item.ShareExpires >= DateTime.UtcNow;
                else
                    return true;

            return false;
        }

        /// <summary>
        /// The Private level ignores ShareExpires.
        /// </summary>
        public bool IsPrivateShared()
        {
            if (!(this is IStiSharedItem item)) return false;

            return item.ShareLevel == StiShareLevel.Private;
        }

        public bool IsPublicOrRegisteredShared()
        {
            return IsPublicShared() || IsRegisteredShared();
        }

        public virtual string GetFileExtension()
        {
            return null;
        }

        /// <summary>
        /// Creates a fresh instance of the runtime type, so a subclass gets an empty object of its
        /// own kind without overriding this method.
        /// </summary>
        public virtual StiItem CreateNew()
        {
            return StiActivator.CreateObject(GetType()) as StiItem;
        }

        /// <summary>
        /// The base list is empty. Overrides start from this list and append the keys they
        /// reference.
        /// </summary>
        public virtual List<string> GetUsed()
        {
            return new List<string>();
        }

        /// <summary>
        /// Two lists match only when both are null, or when they have equal counts and equal items
        /// at each index. Order matters, so [A,B] and [B,A] differ.
        /// </summary>
        public static bool Compare(List<StiItem> items1, List<StiItem> items2)
        {
            if (items1 != null && items2 != null)
            {
                if (items1.Count != items2.Count) return false;

                for (var index = 0; index < items1.Count; index++)
                    if (!Compare(items1[index], items2[index]))
                        return false;

                return true;
            }

            return items1 == null && items2 == null;
        }

        /// <summary>
        /// Equal references match, including both being null. Otherwise the two items must produce
        /// identical SaveToString output.
        /// </summary>
        public static bool Compare(StiItem item1, StiItem item2)
        {
            if (item1 == item2) return true;
            if (item1 == null && item2 == null) return true;
            if (item1 != null && item2 == null) return false;
            if (item1 == null && item2 != null) return false;

            return item1.SaveToString() == item2.SaveToString();
        }

        public List<StiItem> ToItems()
        {
            return new List<StiItem>
            {
                this
            };
        }

        /// <summary>
        /// Keys are compared through StiKeyHelper.IsEqualKeys rather than plain string equality. A
        /// null Favorites list returns false.
        /// </summary>
        public bool IsFavorite(string userKey)
        {
            return Favorites != null && Favorites.Any(fav => StiKeyHelper.IsEqualKeys(fav, userKey));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
