/*
 * Shows, in a tree, the relations whose parent is the given master data source and whose child is
 * the given data source, and lets the user add a new relation. The constructor stores the owner
 * window, the report and both data sources, then calls BuildRelations to fill the tree. The
 * new-relation button opens an edit dialog that lists every data source of the report and has a
 * free default name filled in. When the dialog is confirmed, the relation is added to the report
 * dictionary, the tree is rebuilt and the new node is selected.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiColumnsRelation : UserControl, IComponentConnector
    {
        #region Fields
        /// <summary>
        /// Window used as the owner of the relation edit dialog, so the dialog opens over it.
        /// </summary>
        private Window owner;

        private Stimulsoft.Report.StiReport report;

        private Stimulsoft.Report.Dictionary.StiDataSource dataSource;

        private Stimulsoft.Report.Dictionary.StiDataSource masterDataSource;
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonNewRelation.Content = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditRelationNew");
        }

        private void BuildRelations()
        {
            Stimulsoft.Report.Dictionary.StiDataRelationsCollection relations = this.dataSource.GetParentRelations();
            // Holds only the matches from the loop below; the tree is filled from this list.
            Stimulsoft.Report.Dictionary.StiDataRelationsCollection parentRelations = new Stimulsoft.Report.Dictionary.StiDataRelationsCollection(null);
            foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in relations)
            {
                // A relation to any parent other than the master is skipped. For example, with
                // three parent relations of which one points to the master, the tree gets two
                // items: the placeholder and that one relation.
                if (relation.ParentSource == this.masterDataSource) parentRelations.Add(relation);
            }
            
            // Clearing first lets this method run again after a relation is added without
            // duplicating nodes.
            this.treeViewRelations.Items.Clear();

            // The placeholder has no Tag and stands for choosing no relation. It is added first
            // and selected by default, so the tree has a selection even when no relation matches.
            Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem nullItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
            {
                Header = Stimulsoft.Wizard.Wpf.Dictionary.StiWpfDataBuilder.GetNodeContent("[" + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]",
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close())
            };

            this.treeViewRelations.Items.Add(nullItem);
            ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewRelations.Items[0]).IsSelected = true;
            foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in parentRelations)
            {
                // The relation is kept in Tag so a node can be mapped back to it; the click
                // handler uses this to select a newly added relation.
                Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                {
                    Header = Stimulsoft.Wizard.Wpf.Dictionary.StiWpfDataBuilder.GetNodeContent(relation.ToString(),
                        Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataRelation()),
                    Tag = relation
                };
                this.treeViewRelations.Items.Add(item);
            }

            for (int index = 0; index < this.treeViewRelations.Items.Count; index++)
            {
                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewRelations.Items[index]).IsExpanded = true;
            }
        }
        #endregion

        #region Events
        private void buttonNewRelation_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            
            // The control's own data source is preselected as the child in the dialog.
            Stimulsoft.Report.Dictionary.StiDataSource selectedSource = this.dataSource;

            Stimulsoft.Wizard.Wpf.Wizards.StandardReport.StiDataRelationEditWindow editWindow = new Stimulsoft.Wizard.Wpf.Wizards.StandardReport.StiDataRelationEditWindow
            {
                Owner = this.owner
            };
            // Both combo boxes get every data source of the report dictionary, so any pair can be
            // chosen as parent and child.
            foreach (Stimulsoft.Report.Dictionary.StiDataSource ds in this.report.Dictionary.DataSources)
            {
                editWindow.comboBoxParentDataSource.Items.Add(ds);
                editWindow.comboBoxChildDataSource.Items.Add(ds);
            }

            editWindow.comboBoxChildDataSource.SelectedItem = selectedSource;

            string alias = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Relation");
            int num = 1;

            string newNameInSource;
            // Finds the first unused NameInSource: the localized word alone, then that word with
            // 2, 3 and so on appended. For example, if Relation and Relation2 already exist,
            // Relation3 is chosen.
            while (true)
            {
                newNameInSource = num == 1 ? alias : alias + num.ToString();
                bool find = false;
                foreach (Stimulsoft.Report.Dictionary.StiDataRelation relation in this.report.Dictionary.Relations)
                {
                    if (relation.NameInSource == newNameInSource)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find) break;
                num++;
            }

            // The same free name fills the name-in-source, name and alias boxes.
            editWindow.textBoxNameInSource.Text = newNameInSource;
            editWindow.textBoxName.Text = newNameInSource;
            editWindow.textBoxAlias.Text = newNameInSource;
            editWindow.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));
            
            if (editWindow.ShowDialog() == true)
            {
                Stimulsoft.Report.Dictionary.StiDataRelation relation = editWindow.GetRelation();

                this.report.Dictionary.Relations.Add(relation);
                // The tree is rebuilt from the dictionary. The new relation shows up only if its
                // parent is the master and its child is this data source; otherwise the loop below
                // finds no node and the placeholder stays selected.
                this.BuildRelations();

                // Select node
                foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem node in this.treeViewRelations.Items)
                {
                    if (node.Tag == relation)
                    {
                        node.IsSelected = true;
                        break;
                    }
                }
            }
        }
        #endregion

        public StiColumnsRelation(Window owner, Stimulsoft.Report.StiReport report, Stimulsoft.Report.Dictionary.StiDataSource dataSource, Stimulsoft.Report.Dictionary.StiDataSource masterDataSource)
        {
            this.InitializeComponent();

            // In the designer the fields stay unset and no tree is built.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))  return;

            this.owner = owner;
            this.report = report;
            this.dataSource = dataSource;
            this.masterDataSource = masterDataSource;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewRelations);

            Localize();
            BuildRelations();
        }
    }
}
