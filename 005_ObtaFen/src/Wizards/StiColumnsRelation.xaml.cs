/*
 * Shows, in a tree view, the parent relations of a data source whose parent source equals the
 * master data source, listed after a "not assigned" entry that starts selected. Setting DataSource
 * rebuilds the list. Setting MasterDataSource only stores the value, so it must be set before
 * DataSource for the filter to use it.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiColumnsRelation : UserControl
    {
        /// <summary>
        /// Its setter is the only place that rebuilds the tree.
        /// </summary>
        private StiDataSource dataSource = null;
        private StiDataSource masterDataSource = null;


        [Browsable(false)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // The tree is rebuilt only when the reference changes, so assigning the same
                // source again keeps the current selection.
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.BuildRelations();
                }
            }
        }

        [Browsable(false)]
        public StiDataSource MasterDataSource
        {
            get
            {
                return this.masterDataSource;
            }
            set
            {
                // No rebuild happens here, so the tree keeps filtering against the master that was
                // current when DataSource was last changed.
                this.masterDataSource = value;
            }
        }

        public StiColumnsRelation()
        {
            this.InitializeComponent();

            // In the designer, tree setup is skipped because no report dictionary is available.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewRelations);
        }

        private void BuildRelations()
        {
            // The setter calls this for any new value, including null; a null DataSource offers no
            // relations.
            var relations = this.DataSource != null ? this.DataSource.GetParentRelations() : null;
            // Only relations whose ParentSource equals MasterDataSource are kept; a null master
            // keeps only relations that have no parent source.
            StiDataRelationsCollection addRelations = new StiDataRelationsCollection(null);
            if (relations != null) foreach (StiDataRelation relation in relations)
            {
                if (relation.ParentSource == MasterDataSource)
                {
                    addRelations.Add(relation);
                }
            }

            // The placeholder is added right after clearing, so Items[0] is always "not assigned".
            // It carries no Tag, while each relation item carries its StiDataRelation in Tag, so a
            // null Tag means no relation was picked.
            this.treeViewRelations.Items.Clear();
            var itemN = new StiTreeViewItem() { Header = ObtaFen.Dictionary.StiCloudDataBuilderEx.GetNodeContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close())) };
            this.treeViewRelations.Items.Add(itemN);
            ((StiTreeViewItem)this.treeViewRelations.Items[0]).IsSelected = true;

            foreach (StiDataRelation relation in addRelations)
            {
                var item = new StiTreeViewItem() { Header = ObtaFen.Dictionary.StiCloudDataBuilderEx.GetNodeContent(relation.ToString(), StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation())), Tag = relation };
                this.treeViewRelations.Items.Add(item);
            }

            // All items are expanded after every rebuild.
            for (int index = 0; index < this.treeViewRelations.Items.Count; index++)
            {
                ((StiTreeViewItem)this.treeViewRelations.Items[index]).IsExpanded = true;
            }
        }
    }
}
