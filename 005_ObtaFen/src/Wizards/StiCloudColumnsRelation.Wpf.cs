/*
 * Lists, in the tvRelations tree, the parent relations of DataSource whose parent source is
 * MasterDataSource, after a "not assigned" entry that starts out selected. Only assigning a
 * different DataSource rebuilds the tree. Assigning MasterDataSource does not, so it has to be set
 * before DataSource for the filter to use it.
 */
using ObtaFen.Images;

namespace ObtaFen.Wizards
{
    #region StiCloudColumnsRelation
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudColumnsRelation : System.Windows.Controls.UserControl
    {
        public StiCloudColumnsRelation()
        {
            InitializeComponent();

            // In the designer the constructor stops after InitializeComponent, so the right-button
            // selection setup is skipped there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvRelations);
        }

        #region StiDataSource Property
        private Stimulsoft.Report.Dictionary.StiDataSource dataSource;
        [System.ComponentModel.Browsable(false)]
        public Stimulsoft.Report.Dictionary.StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // Only a change of reference rebuilds. Assigning the same data source again keeps
                // the current tree and its selection.
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    BuildRelations();
                }
            }
        }
        #endregion

        #region MasterDataSource Property
        private Stimulsoft.Report.Dictionary.StiDataSource masterDataSource;
        [System.ComponentModel.Browsable(false)]
        public Stimulsoft.Report.Dictionary.StiDataSource MasterDataSource
        {
            get
            {
                return this.masterDataSource;
            }
            set
            {
                // No rebuild happens here. The new master is read only on the next BuildRelations
                // run.
                this.masterDataSource = value;
            }
        }
        #endregion

        /// <summary>
        /// Filters by reference: a relation is listed only when its ParentSource is the very object
        /// in MasterDataSource. When MasterDataSource is null, only relations whose ParentSource is
        /// also null match.
        /// </summary>
        private void BuildRelations()
        {
            // A null DataSource offers no relations.
            Stimulsoft.Report.Dictionary.StiDataRelationsCollection relations = this.DataSource != null ? this.DataSource.GetParentRelations() : null;
            var parentRelations = new Stimulsoft.Report.Dictionary.StiDataRelationsCollection(null);

            if (relations != null) foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in relations)
            {
                if (relation.ParentSource == this.MasterDataSource) parentRelations.Add(relation);
            }

            this.tvRelations.Items.Clear();

            var noneNode = new Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem { Header = Dictionary.StiCloudDataBuilderEx.GetNodeContent($"[{Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned")}]", Images.StiDesignerWpfImages.Dictionary16.Close().ToDesignerImage()) };
            // The none entry is always first and is selected after every rebuild, so any earlier
            // selection is lost.
            this.tvRelations.Items.Add(noneNode);
            ((Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem)this.tvRelations.Items[0]).IsSelected = true;

            foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in parentRelations)
            {
                var image = relation.IsCloud
                    ? Images.StiDesignerWpfImages.Dictionary16.RelationCloud().ToDesignerImage()
                    : Images.StiDesignerWpfImages.Dictionary16.Relation().ToDesignerImage();

                // Tag carries the relation so a selected node can be mapped back to it. The none
                // entry has no Tag.
                var relationNode = new Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem { Header = Dictionary.StiCloudDataBuilderEx.GetNodeContent(relation.ToString(), image), Tag = relation };
                this.tvRelations.Items.Add(relationNode);
            }

            // Expands every top-level entry, the none entry included.
            for (int index = 0; index < this.tvRelations.Items.Count; index++)
            {
                ((Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem)this.tvRelations.Items[index]).IsExpanded = true;
            }
        }
    }
    #endregion
}
