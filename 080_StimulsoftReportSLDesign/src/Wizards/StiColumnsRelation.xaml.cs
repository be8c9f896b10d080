/*
 * A user control that fills the tvRelations tree with the parent relations of DataSource whose
 * ParentSource is MasterDataSource, placing a localized "Not assigned" entry first. Only a change
 * of DataSource rebuilds the tree, so MasterDataSource must be set before DataSource for the
 * filter to use it.
 */
#region Using directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Controls.SL;

#endregion

namespace Stimulsoft.Report.SLDesign.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiColumnsRelation : UserControl
    {
        #region Properties
        private StiDataSource dataSource = null;
        public StiDataSource DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                if (dataSource != value)
                {
                    dataSource = value;
                    // Runs only when a different instance is assigned, so assigning the same data
                    // source again keeps the current tree and selection.
                    BuildRelations();
                }
            }
        }

        private StiDataSource masterDataSource = null;
        public StiDataSource MasterDataSource
        {
            get
            {
                return masterDataSource;
            }
            set
            {
                if (masterDataSource != value)
                {
                    // No rebuild happens here, so changing the master alone leaves the old list
                    // shown.
                    masterDataSource = value;
                }
            }
        }

        #endregion

        public StiColumnsRelation()
        {
            this.InitializeComponent();
        }

        #region Methods

        private void BuildRelations()
        {
            // A null DataSource offers no relations.
            StiDataRelationsCollection relations = DataSource != null ? DataSource.GetParentRelations() : null;

            var rels = new StiDataRelationsCollection(null);
            if (relations != null) foreach (StiDataRelation relation in relations)
            {
                // Relations from any other parent source are dropped, so a data source with three
                // parents but one matching the master yields one item.
                if (relation.ParentSource == MasterDataSource) rels.Add(relation);
            }

            tvRelations.Items.Clear();

            // This entry gets no Tag, so its selection carries no relation, unlike the items added
            // below.
            StiTreeViewItem notAssignedItem = new StiTreeViewItem();
            notAssignedItem.Header = StiHeaderHelper.GetNodeContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiDictionaryImageId.DictionaryRelationSmall + 15);
            tvRelations.Items.Add(notAssignedItem);
            // Each rebuild resets the selection to the placeholder, discarding any earlier choice.
            tvRelations.SelectedItem = (StiTreeViewItem)tvRelations.Items[0];

            foreach (StiDataRelation relation in rels)
            {
                var item = new StiTreeViewItem();
                item.Header = StiHeaderHelper.GetNodeContent(relation.ToString(), StiDictionaryImageId.DictionaryRelationSmall);
                // The relation object is kept on the item so a selected node leads back to it.
                item.Tag = relation;
                tvRelations.Items.Add(item);
            }

            for (int index = 0; index < tvRelations.Items.Count; index++)
            {
                ((StiTreeViewItem)tvRelations.Items[index]).IsExpanded = true;
            }
        }

        #endregion
    }
}
