/*
 * Holds one toolbox entry: a kind, a payload in Tag, a caption, an icon name, a flag that starts a
 * new group, and a list of child entries. The four constructors differ only in whether they set
 * ItemType and BeginGroup. The overloads that take a System.Type store it in Tag. None of the
 * constructors set Infos, and an entry built without an item type keeps Chart, the enum's first
 * member.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.Toolbars
{
    public class StiCloudToolboxItemInfo
    {
        #region Item Type
        public enum StiItemType
        {
            Chart,
            Gauge,
            Map
        }
        #endregion

        #region Fields
        public StiItemType ItemType;
        public object Tag;
        public string LocName;
        public string Icon;
        public bool BeginGroup;
        public List<StiCloudToolboxItemInfo> Infos;
        #endregion

        #region Methods
        /// <summary>
        /// The barcode helper passes a List&lt;StiBarCodeTypeService&gt; as the tag here. ItemType
        /// and BeginGroup keep their defaults.
        /// </summary>
        public StiCloudToolboxItemInfo(object tag, string locName, string icon)
        {
            this.Tag = tag;
            this.LocName = locName;
            this.Icon = icon;
        }

        /// <summary>
        /// Tag holds the System.Type itself, not an instance of it.
        /// </summary>
        public StiCloudToolboxItemInfo(System.Type type, string locName, string icon, bool beginGroup)
        {
            this.Tag = type;
            this.LocName = locName;
            this.Icon = icon;
            this.BeginGroup = beginGroup;
        }

        public StiCloudToolboxItemInfo(StiItemType itemType, object tag, string locName, string icon)
        {
            this.ItemType = itemType;
            this.Tag = tag;
            this.LocName = locName;
            this.Icon = icon;
        }

        public StiCloudToolboxItemInfo(StiItemType itemType, System.Type type, string locName, string icon, bool beginGroup)
        {
            this.ItemType = itemType;
            this.Tag = type;
            this.LocName = locName;
            this.Icon = icon;
            this.BeginGroup = beginGroup;
        }
        #endregion
    }
}
