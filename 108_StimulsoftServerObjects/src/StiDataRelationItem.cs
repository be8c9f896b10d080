/*
 * Describes a data element for a relation between a parent table and a child table, given by their
 * keys and their lists of column names. It extends dependency tracking so that the linked tables
 * count as used.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiDataRelationItem : StiDataElementItem
    {
        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.DataRelationItem;
        #endregion IStiIdent

        #region Properties
        /// <summary>
        /// Stored as an indexed table field limited to 255 characters.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(string))]
        [Base.Databases.StiTableField]
        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string NameInSource { get; set; }

        [System.ComponentModel.DefaultValue(default(string))]
        public string ParentTableKey { get; set; }

        [System.ComponentModel.DefaultValue(default(string))]
        public string ChildTableKey { get; set; }

        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<string>))]
        public System.Collections.Generic.List<string> ParentColumns { get; set; }

        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<string>))]
        public System.Collections.Generic.List<string> ChildColumns { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Each table key is added only when StiKeyHelper.IsKey accepts it, so a value that is not
        /// a key is skipped. If the parent and child keys are the same value, that value is added
        /// twice, since a List keeps duplicates.
        /// </summary>
        public override System.Collections.Generic.List<string> GetUsed()
        {
            var used = base.GetUsed();

            if (StiKeyHelper.IsKey(this.ParentTableKey))
                used.Add(this.ParentTableKey);

            if (StiKeyHelper.IsKey(this.ChildTableKey))
                used.Add(this.ChildTableKey);

            return used;
        }
        #endregion Methods
    }
}
