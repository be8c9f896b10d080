/*
 * Describes a plain folder item that can act as a destination. It reports itself as a folder,
 * records whether it has child items and a folder type whose declared default is Common, and
 * exposes its Key through IStiDestinationItem.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiFolderItem : StiItem, IStiDestinationItem, IStiFolder
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.FolderItem;
        #endregion IStiIdent

        #region IStiFolder
        [System.ComponentModel.DefaultValue(StiFolderType.Common)]
        public StiFolderType Type { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool HasItems { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.ComponentModel.DefaultValue(true)]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsFolder => true;

        string IStiDestinationItem.Key
        {
            get => this.Key;
            set => this.Key = value;
        }
        #endregion
    }
}
