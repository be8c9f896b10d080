using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Wizards
{
    /// <summary>
    /// The relation page of the master-detail report wizard for one detail data source: the
    /// relations that lead from it to its master source, under a first "not assigned" node.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColumnsRelation : UserControl
    {
        #region Fields
        public TreeView tvRelations;
        private StiDataSource dataSource;
        private StiDataSource masterDataSource;
        #endregion

        #region Properties
        /// <summary>
        /// The master data source; set it before the detail source, whose setting builds the list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource MasterDataSource
        {
            get
            {
                return this.masterDataSource;
            }
            set
            {
                this.masterDataSource = value;
            }
        }

        /// <summary>
        /// The detail data source; setting it lists its parent relations to the master source.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
                BuildRelations();
            }
        }
        #endregion

        #region Methods
        private void BuildRelations()
        {
            this.tvRelations.BeginUpdate();
            this.tvRelations.Nodes.Clear();

            // The "not assigned" node comes first and starts selected, so a detail source without
            // a relation is the default; the wizard never takes node 0 as a relation.
            var nullNode = new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            this.tvRelations.Nodes.Add(nullNode);

            if (this.dataSource != null)
            {
                foreach (StiDataRelation relation in this.dataSource.GetParentRelations())
                {
                    if (relation.ParentSource != this.masterDataSource) continue;

                    var node = new TreeNode(relation.ToString());
                    node.Tag = relation;
                    this.tvRelations.Nodes.Add(node);
                }
            }

            this.tvRelations.SelectedNode = nullNode;
            this.tvRelations.EndUpdate();
        }
        #endregion

        public StiColumnsRelation()
        {
            this.tvRelations = new TreeView();
            this.tvRelations.Dock = DockStyle.Fill;
            this.tvRelations.HideSelection = false;
            this.Controls.Add(this.tvRelations);
            this.Size = new System.Drawing.Size(400, 300);
        }
    }
}
