/*
 * Shows, in a tree, the parent relations of DataSource whose parent source is MasterDataSource,
 * with a "not assigned" entry first and selected by default. Only the DataSource setter rebuilds
 * the list, so MasterDataSource must be set first: changing the master afterwards leaves the old
 * filtering in place until DataSource changes again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    /// <summary>
    /// Interaction logic for StiColumnsRelation.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsRelation : UserControl
    {
        #region Properties
        StiDataSource dataSource;
        [Browsable(false)]
        public StiDataSource DataSource
        {
            get { return dataSource; }
            set 
            {
                // Assigning the same source again does nothing, so the tree and its current
                // selection are kept.
                if (dataSource != value)
                {
                    dataSource = value;
                    this.BuildRelations();
                }
            }
        }

        StiDataSource masterDataSource;
        [Browsable(false)]
        public StiDataSource MasterDataSource
        {
            get { return masterDataSource; }
            set 
            {
                // No rebuild happens here; the new master takes effect only on the next
                // BuildRelations run.
                if (masterDataSource != value)
                {
                    masterDataSource = value;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists only the parent relations whose parent is the current master. With no match the
        /// list holds just the "not assigned" entry, as it does for a null DataSource.
        /// </summary>
        private void BuildRelations()
        {
            var relations = this.DataSource != null ? this.DataSource.GetParentRelations() : null;
            var relations2 = new StiDataRelationsCollection(null);

            if (relations != null) foreach (StiDataRelation relation in relations)
            {
                // Parent sources are compared with ==, so only the master's own object matches.
                if (relation.ParentSource == this.MasterDataSource)
                    relations2.Add(relation);
            }
                
            this.tvRelations.Items.Clear();
            var noValue = new StiTreeViewItem()
            { 
                Header = StiWpfDataBuilderEx.GetNodeContent(string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned")),
                    StiControlsWpfImages.Dictionary.Close())
            };
            // The placeholder stays at index 0 and is selected, so "no relation" is the default
            // until the user picks another item.
            this.tvRelations.Items.Add(noValue);
            ((StiTreeViewItem)this.tvRelations.Items[0]).IsSelected = true;

            foreach (StiDataRelation relation in relations2)
            {
                this.tvRelations.Items.Add(new StiTreeViewItem()
                {
                    Header = StiWpfDataBuilderEx.GetNodeContent(relation.ToString(),
                        StiControlsWpfImages.Dictionary.DataRelation()),
                    Tag = relation
                });
            }
            
            // Every item is expanded, including the placeholder.
            for (int index = 0; index < this.tvRelations.Items.Count; index++)
            {
                ((StiTreeViewItem)this.tvRelations.Items[index]).IsExpanded = true;
            }
        }
        #endregion

        #region Constructor
        public StiColumnsRelation()
        {
            this.InitializeComponent();

            // In the designer the method returns here, so no right-button selection support is
            // attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Support right-button click.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvRelations);
        }
        #endregion
    }
}
