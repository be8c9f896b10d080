/*
 * Describes a dashboard resource that can be shared and can have other items attached by key. Its
 * GetUsed result adds those attached keys to the base list, so dependency checks see them.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiDashboardItem : StiResourceItem, IStiAttachedItems, IStiSharedItem
    {
        #region IStiAttachedItems
        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<string>))]
        public System.Collections.Generic.List<string> AttachedItems { get; set; }
        #endregion IStiAttachedItems

        #region IStiSharedItem
        /// <summary>
        /// Computed and always true, so it is excluded from JSON and the table, unlike a file item,
        /// which reports false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.ComponentModel.DefaultValue(false)]
        [Base.Databases.StiIgnoreTableField]
        public bool AllowMultiple => true;

        /// <summary>
        /// Accepts data sources, any data element, and file items that are Data, Image or
        /// data-source files; for example, a Pdf file item is refused.
        /// </summary>
        public bool CanAttach(StiItem item)
        {
            if (item is StiDataSourceItem ||
                item is StiDataElementItem)
                return true;

            if (item is StiFileItem file)
            {
                if (file.FileType == StiFileType.Data ||
                    file.FileType == StiFileType.Image ||
                    file.IsDataSource)
                    return true;
            }

            return false;
        }
        #endregion IStiSharedItem


        [System.ComponentModel.DefaultValue(StiShareLevel.Private)]
        public StiShareLevel ShareLevel { get; set; } = StiShareLevel.Private;

        [System.ComponentModel.DefaultValue(null)]
        public System.DateTime? ShareExpires { get; set; }


        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DashboardItem;
        #endregion IStiIdent
        

        #region Methods
        public override System.Collections.Generic.List<string> GetUsed()
        {
            var used = base.GetUsed();

            // A null AttachedItems adds nothing instead of failing, and duplicate keys are added
            // as they appear.
            this.AttachedItems?.ForEach(used.Add);

            return used;
        }
        #endregion
    }
}
