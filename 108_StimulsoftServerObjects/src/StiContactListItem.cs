/*
 * Describes a destination item holding contact list info; its IStiDestinationItem key maps
 * straight onto the item's own Key, so both views share one value.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiContactListItem : StiItem, IStiDestinationItem
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.ContactListItem;
        #endregion IStiIdent

        #region Properties
        [System.ComponentModel.DefaultValue(default(StiContactListInfo))]
        public StiContactListInfo ContactListInfo { get; set; }

        string IStiDestinationItem.Key
        {
            get => this.Key;
            set => this.Key = value;
        }
        #endregion Properties
    }
}
