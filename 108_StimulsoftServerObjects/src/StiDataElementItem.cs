/*
 * Abstract base for items that describe data through a list of columns; every such item reports
 * itself as not moveable, and that property is left out of table storage.
 */
namespace Stimulsoft.Server.Objects
{
    public abstract class StiDataElementItem : StiItem
    {
        #region Properties
        [System.ComponentModel.DefaultValue(default(System.Collections.Generic.List<StiDataColumn>))]
        public System.Collections.Generic.List<StiDataColumn> Columns { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsMoveable => false;
        #endregion Properties
        protected StiDataElementItem()
        {
        }
    }
}
