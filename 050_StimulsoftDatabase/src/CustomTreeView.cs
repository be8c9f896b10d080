/*
 * A tree view base for the query builder's panels: it keeps the QueryBuilder it was built for,
 * keeps the selection highlighted after focus leaves, and blocks in-place label editing.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    public class CustomTreeView : TreeView
    {
        private QueryBuilder fQueryBuilder;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public QueryBuilder QueryBuilder
        {
            get { return fQueryBuilder; }
            set { fQueryBuilder = value; }
        }

        public CustomTreeView(QueryBuilder qb)
            : base()
        {
            fQueryBuilder = qb;
            HideSelection = false;
            LabelEdit = false;
        }
    }
}
