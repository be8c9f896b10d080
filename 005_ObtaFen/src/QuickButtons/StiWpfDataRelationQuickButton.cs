/*
 * Supplies a designer quick button that lets the user pick the data relation of a selected
 * component from a context menu. GetButtons caches one toggle button and stores the current
 * component. Each click rebuilds the menu: a "not assigned" entry, then every candidate relation,
 * with the current one shown in bold. The relations come from the parents of the component's own
 * data source, or else from the children of its master component's data source. Choosing an entry
 * saves an undo step and changes the relation by name.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Loc = Stimulsoft.Base.Localization.StiLocalization;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfDataRelationQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name => Loc.Get("PropertyMain", "Relation");
        #endregion

        public override StiQuickToggleButton GetButtons(StiComponent comp)
        {
            this.component = comp;
            // The button is created once; only the target component changes on later calls.
            if (this.button != null) return this.button;
            this.button = new StiQuickToggleButton
            {
                ToolTip = this.Name,
                ImageNormal = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.Relation()),
                ImagePressed = StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.QuickButtons.RelationPressed()),
                Tag = this
            };
            this.button.Click += new RoutedEventHandler(this.Button_Click);

            return this.button;
        }

        /// <summary>
        /// Set on each click so that the menu item handlers, which run after the menu opens, still
        /// act on the component the menu was built for.
        /// </summary>
        private IStiDataRelation dataRelation;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Components that do not carry a data relation get no menu.
            this.dataRelation = this.component as IStiDataRelation;
            if (this.dataRelation != null)
            {
                var dataSource = this.component as IStiDataSource; 
                var masterComp = this.component as IStiMasterComponent;
                StiDataRelationsCollection relations = null;

                #region Get relations
                // Parent relations of the component's own data source are the first candidates.
                if (dataSource != null && dataSource.DataSource != null)
                    relations = dataSource.DataSource.GetParentRelations();

                // An empty or missing parent list falls back to the child relations of the master
                // component's data source.
                if (relations == null || relations.Count == 0)
                {
                    if (masterComp.MasterComponent != null && ((IStiDataSource)masterComp.MasterComponent).DataSource != null)
                        relations = ((IStiDataSource)masterComp.MasterComponent).DataSource.GetChildRelations();
                }

                // With no collection at all, no menu is shown. An empty collection still opens a
                // menu holding only the "not assigned" entry.
                if (relations == null) return;
                #endregion

                #region Draw buttonMenu Items
                var menu = new StiContextMenu();

                var itemButtonNotAssigned = new StiMenuItem
                {
                    Header = $@"[{Loc.Get("Report", "NotAssigned")}]",
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Close()),
                    FontWeight = this.dataRelation.DataRelation == null ? FontWeights.Bold : FontWeights.Normal
                };
                itemButtonNotAssigned.Click += new RoutedEventHandler(this.NotAssignedButton_Click);
                menu.Items.Add(itemButtonNotAssigned);

                // The separator is added only when relation entries follow it.
                if (relations.Count > 0)
                    menu.Items.Add(new StiMenuItemSeparator());

                foreach (StiDataRelation rel in relations)
                {
                    var itemButton = new StiMenuItem
                    {
                        Tag = rel,
                        Header = rel.ToString(),
                        Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation()),
                        FontWeight = (rel == this.dataRelation.DataRelation) ? FontWeights.Bold : FontWeights.Normal
                    };
                    itemButton.Click += new RoutedEventHandler(this.ItemSetDataRelation_Click);
                    menu.Items.Add(itemButton);
                }
                #endregion

                StiWpfV3ThemeHelper.InitTheme(menu);
                menu.PlacementTarget = this.button;
                menu.Placement = PlacementMode.Right;
                // The theme is applied and the placement set before the menu opens, so it appears
                // styled, to the right of the quick button.
                menu.IsOpen = true;
            }
        }

        private void NotAssignedButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.designerControl.UndoRedoSave(Loc.Get("PropertyMain", "Relation"), true);
            // Clearing the relation name removes the assignment.
            this.dataRelation.DataRelationName = string.Empty;
        }

        private void ItemSetDataRelation_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var buttonSender = sender as StiMenuItem;

            // Choosing the relation that is already set returns early, so no empty undo step is
            // recorded.
            if (this.dataRelation.DataRelation == buttonSender.Tag) return;

            this.designerControl.UndoRedoSave(Loc.Get("PropertyMain", "Relation"), true);
            // The relation is stored by its NameInSource, not by reference.
            this.dataRelation.DataRelationName = ((StiDataRelation)buttonSender.Tag).NameInSource;
            // If the component has no data source yet, it takes the child source of the relation
            // it now resolves. This relies on the name set just above.
            if (this.dataRelation is IStiDataSource source && source.DataSource == null)
                source.DataSourceName = this.dataRelation.DataRelation.ChildSource.Name;
        }

        public StiWpfDataRelationQuickButton(StiDesignerControl designerControl)
            : base(designerControl)
        {
        }
    }
}
