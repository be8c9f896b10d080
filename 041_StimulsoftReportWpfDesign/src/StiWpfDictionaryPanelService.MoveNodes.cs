/*
 * Supplies the dictionary panel's reordering logic and its settings menu. MoveNode moves one tree
 * node next to another and keeps the report's own collections (variables, data sources, columns,
 * relations) in the same order as the tree. The up and down button handlers feed it the selected
 * node and its previous or next sibling. The settings button builds a context menu on each click.
 * That menu toggles designer options and persists them, sorts the dictionary, and sets the global
 * auto-synchronize mode.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Images = Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Methods
        /// <summary>
        /// Places fromNode beside toNode, updating both the tree and the report collection behind
        /// it. Variables follow four cases chosen by IsCategoryVariable on each node; any other
        /// node type is only moved within its own parent.
        /// </summary>
        private void MoveNode(StiTreeViewItem fromNode, StiTreeViewItem toNode)
        {
            // Both nodes must carry a StiVariable tag, so a category node's tag is also a
            // StiVariable whose Category names the group.
            if (fromNode.Tag is StiVariable)
            {
                var variable2 = toNode.Tag as StiVariable;
                var variable1 = fromNode.Tag as StiVariable;
                if (variable2 == null || variable1 == null)
                    return;

                // Case: two plain variables. Example with Variables [A,B,C] and A dropped on B:
                // oldIndex1=0, oldIndex2=1. Removing A gives [B,C] and newIndex=0. Inserting at 1
                // gives [B,A,C]. Dropping C on B gives oldIndex1=2 and newIndex=1, so C goes
                // before B: [A,C,B].
                if (!this.IsCategoryVariable(fromNode) && !this.IsCategoryVariable(toNode))
                {
                    var oldIndex1 = this.Report.Dictionary.Variables.IndexOf(variable1);
                    var oldIndex2 = this.Report.Dictionary.Variables.IndexOf(variable2);

                    this.Report.Dictionary.Variables.Remove(variable1);

                    // newIndex is read after the removal, so it already reflects the shortened
                    // list.
                    var newIndex = this.Report.Dictionary.Variables.IndexOf(variable2);
                    (fromNode.Parent as StiTreeViewItem).Items.Remove(fromNode);
                    // A move toward the end lands after the target and a move toward the start
                    // lands before it. The tree index is also read after fromNode was removed, so
                    // tree and collection stay in the same order.
                    if (oldIndex1 < oldIndex2)
                    {
                        var toNodeIndex = (toNode.Parent as StiTreeViewItem).Items.IndexOf(toNode);
                        (toNode.Parent as StiTreeViewItem).Items.Insert(toNodeIndex + 1, fromNode);
                        this.Report.Dictionary.Variables.Insert(newIndex + 1, variable1);
                    }
                    else
                    {
                        var toNodeIndex = (toNode.Parent as StiTreeViewItem).Items.IndexOf(toNode);
                        (toNode.Parent as StiTreeViewItem).Items.Insert(toNodeIndex, fromNode);
                        this.Report.Dictionary.Variables.Insert(newIndex, variable1);
                    }
                    fromNode.IsSelected = true;
                    // The moved variable takes on the target's category, so it joins whichever
                    // group it was dropped into.
                    variable1.Category = variable2.Category;
                    return;
                }

                // Case: a plain variable dropped on a category node. It takes the category
                // variable's position in the collection and becomes the last child of the category
                // node in the tree.
                if (!this.IsCategoryVariable(fromNode) && this.IsCategoryVariable(toNode))
                {
                    var oldIndex2 = this.Report.Dictionary.Variables.IndexOf(variable2);
                    this.Report.Dictionary.Variables.Remove(variable1);
                    this.Report.Dictionary.Variables.Insert(oldIndex2, variable1);

                    (fromNode.Parent as StiTreeViewItem).Items.Remove(fromNode);
                    toNode.Items.Add(fromNode);
                    variable1.Category = variable2.Category;
                    fromNode.IsSelected = true;
                    return;
                }

                // Case: category onto category. MoveCategoryTo reorders the collection first. The
                // first indexes of both categories are read after that move, so they describe the
                // new order.
                if (this.IsCategoryVariable(fromNode) && this.IsCategoryVariable(toNode))
                {
                    this.Report.Dictionary.Variables.MoveCategoryTo(variable1.Category, variable2.Category);
                    var oldCatIndex = this.Report.Dictionary.Variables.GetFirstCategoryIndex(variable1.Category);
                    var newCatIndex = this.Report.Dictionary.Variables.GetFirstCategoryIndex(variable2.Category);
                    (fromNode.Parent as StiTreeViewItem).Items.Remove(fromNode);
                    var toNodeIndex = (toNode.Parent as StiTreeViewItem).Items.IndexOf(toNode);
                    // If the moved category now starts after the target's category, its node goes
                    // after the target node; otherwise it goes before.
                    if (oldCatIndex > newCatIndex)
                        (toNode.Parent as StiTreeViewItem).Items.Insert(toNodeIndex + 1, fromNode);
                    else
                        (toNode.Parent as StiTreeViewItem).Items.Insert(toNodeIndex, fromNode);
                    fromNode.IsSelected = true;
                    return;
                }

                // Remaining case (a category node dropped on a plain variable). The collection is
                // updated here, but the tree is rebuilt as a whole rather than edited node by
                // node.
                if (variable2 == null)
                {
                    variable1.Category = string.Empty;
                }
                else
                {
                    // The variable takes the target's old slot. A category node keeps its own
                    // category; only a plain variable inherits the target's.
                    var oldIndex2 = this.Report.Dictionary.Variables.IndexOf(variable2);

                    this.Report.Dictionary.Variables.Remove(variable1);
                    this.Report.Dictionary.Variables.Insert(oldIndex2, variable1);
                    if (!this.IsCategoryVariable(fromNode))
                        variable1.Category = variable2.Category;
                }

                // After the rebuild the old node objects no longer apply, so selection is restored
                // by looking up the variable tag.
                BuildDictionary();
                this.DictionaryControl.SelectNodeByTag(variable1);
            }
            else
            {
                // Non-variable nodes move only among siblings and never onto themselves. Any other
                // drop is ignored.
                if ((fromNode.Parent == toNode.Parent) && (fromNode != toNode))
                {
                    // The tree edits and collection edits are bracketed by BeginInit here and
                    // EndInit at the end of the block.
                    this.DictionaryControl.tvData.BeginInit();
                    // toNodeIndex is taken before fromNode is removed, so two adjacent nodes swap.
                    // With siblings [X,Y,Z] and X dropped on Y: index 1, removal gives [Y,Z],
                    // insert at 1 gives [Y,X,Z]. Dropping Z on Y gives [X,Z,Y].
                    var toNodeIndex = (toNode.Parent as StiTreeViewItem).Items.IndexOf(toNode);
                    var fromNodeIndex = (fromNode.Parent as StiTreeViewItem).Items.IndexOf(fromNode);

                    (toNode.Parent as StiTreeViewItem).Items.Remove(fromNode);
                    (toNode.Parent as StiTreeViewItem).Items.Insert(toNodeIndex, fromNode);

                    if (fromNode.Tag is StiDataSource)
                    {
                        // Collects every relation whose parent or child is the moved data source
                        // before the source is removed. After the source is reinserted, they are
                        // added back to Dictionary.Relations.
                        var relations = new StiDataRelationsCollection(this.Report.Dictionary);
                        if (this.Report.Dictionary != null)
                        {
                            var datasource = fromNode.Tag as StiDataSource;
                            foreach (StiDataRelation relation in this.Report.Dictionary.Relations)
                            {
                                // Inserting at index 0 builds the list in reverse, so the
                                // relations are re-added in the opposite order to how they were
                                // found.
                                if ((relation.ParentSource == datasource) || (relation.ChildSource == datasource))
                                    relations.Insert(0, relation);
                            }
                        }

                        // As in the tree, the target position is read before removal, so the data
                        // sources swap the same way their nodes did.
                        var new_pos = this.Report.Dictionary.DataSources.IndexOf(toNode.Tag as StiDataSource);
                        this.Report.Dictionary.DataSources.Remove(fromNode.Tag as StiDataSource);
                        this.Report.Dictionary.DataSources.Insert(new_pos, fromNode.Tag as StiDataSource);

                        if (relations.Count > 0)
                        {
                            foreach (StiDataRelation relation in relations)
                                this.Report.Dictionary.Relations.Add(relation);

                            relations.Clear();
                        }
                    }
                    else if (fromNode.Tag is StiDataColumn)
                    {
                        // A column belongs either to a data source or to a business object.
                        // Whichever owns it has its Columns list reordered with the same
                        // read-remove-insert swap.
                        var dataSource = (fromNode.Tag as StiDataColumn).DataSource;
                        if (dataSource != null)
                        {
                            var new_pos = dataSource.Columns.IndexOf(toNode.Tag as StiDataColumn);
                            dataSource.Columns.Remove(fromNode.Tag as StiDataColumn);
                            dataSource.Columns.Insert(new_pos, fromNode.Tag as StiDataColumn);
                        }
                        else
                        {
                            var businessObject = (fromNode.Tag as StiDataColumn).BusinessObject;
                            var new_pos = businessObject.Columns.IndexOf(toNode.Tag as StiDataColumn);
                            businessObject.Columns.Remove(fromNode.Tag as StiDataColumn);
                            businessObject.Columns.Insert(new_pos, fromNode.Tag as StiDataColumn);
                        }
                    }

                    if (fromNode != null)
                        fromNode.IsSelected = true;

                    this.DictionaryControl.tvData.EndInit();
                }
            }
        }

        /// <summary>
        /// Moves the selected node one step up by swapping it with its previous sibling through
        /// MoveNode.
        /// </summary>
        private void btUp_Click(object sender, EventArgs e)
        {
            // Returns when nothing is selected, the selection is not a StiTreeViewItem, or the
            // node has no tag, such as a node without a backing object.
            if (!((DictionaryControl.tvData.SelectedItem is StiTreeViewItem currentItem) && currentItem.Tag != null))
                return;

            int index = (currentItem.Parent as StiTreeViewItem).Items.IndexOf(currentItem) - 1;
            MoveNode(currentItem, (currentItem.Parent as StiTreeViewItem).Items[index] as StiTreeViewItem);
        }

        /// <summary>
        /// Moves the selected node one step down by swapping it with its next sibling.
        /// </summary>
        private void btDown_Click(object sender, EventArgs e)
        {
            if (!((DictionaryControl.tvData.SelectedItem is StiTreeViewItem currentItem) && currentItem.Tag != null))
                return;

            int index = (currentItem.Parent as StiTreeViewItem).Items.IndexOf(currentItem) + 1;
            MoveNode(currentItem, (currentItem.Parent as StiTreeViewItem).Items[index] as StiTreeViewItem);
        }

        /// <summary>
        /// Builds a new settings menu on every click, anchored below btSettings. Each item reads
        /// its checked state from the current designer settings when the menu is built.
        /// </summary>
        private void btSortItems_Click(object sender, RoutedEventArgs e)
        {
            var menu = new StiContextMenu();
            // StaysOpenOnClick keeps the menu open, so several options can be toggled in one
            // visit.
            var btUseAliases = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.UseAliases,
                Header = StiLocalization.Get("PropertyMain", "UseAliases")
            };
            // Turning aliases on or off calls BuildDictionary so node captions follow the new
            // setting. The designer parameters are then saved so the choice persists.
            btUseAliases.Checked += (a, b) =>
            {
                Designer.UseAliases = true;
                if (!Designer.UseAliases)
                    Designer.TextAliasesHash.Clear();

                BuildDictionary();
                Designer.SaveDesignerParam();
            };
            btUseAliases.Unchecked += (a, b) =>
            {
                Designer.UseAliases = false;
                if (!Designer.UseAliases)
                    Designer.TextAliasesHash.Clear();

                BuildDictionary();
                Designer.SaveDesignerParam();
            };

            var btCreateFieldOnDoubleClick = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.CreateFieldOnDoubleClick,
                Header = StiLocalization.Get("PropertyMain", "CreateFieldOnDoubleClick"),
            };
            // The double-click field option only changes a flag and saves it; the tree is not
            // rebuilt.
            btCreateFieldOnDoubleClick.Checked += (a, b) =>
            {
                Designer.CreateFieldOnDoubleClick = true;
                Designer.SaveDesignerParam();
            };
            btCreateFieldOnDoubleClick.Unchecked += (a, b) =>
            {
                Designer.CreateFieldOnDoubleClick = false;
                Designer.SaveDesignerParam();
            };

            var btCreateLabel = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.CreateLabel,
                Header = StiLocalization.Get("PropertyMain", "CreateLabel")
            };
            // Like the double-click option, this flag is saved at once without rebuilding the
            // tree.
            btCreateLabel.Checked += (a, b) =>
            {
                Designer.CreateLabel = true;
                Designer.SaveDesignerParam();
            };
            btCreateLabel.Unchecked += (a, b) =>
            {
                Designer.CreateLabel = false;
                Designer.SaveDesignerParam();
            };

            var sortItems = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyMain", "Sort"),
            };

            // The three sort items act as a radio group. Each click handler checks itself and
            // unchecks the other two, because IsCheckable alone lets several stay checked.
            var btSortAsc = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Icon = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Actions.SortAZ()),
                Header = StiLocalization.Get("FormBand", "Ascending"),
                IsChecked = CurrentSort == StiDictionarySortOrder.Asc
            };

            var btSortDesc = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Icon = StiControlsWpfImages.ToImage(Images.StiDesignerWpfImages.Actions.SortZA()),
                Header = StiLocalization.Get("FormBand", "Descending"),
                IsChecked = CurrentSort == StiDictionarySortOrder.Desc
            };

            var btSortNone = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = StiLocalization.Get("FormBand", "NoSort"),
                IsChecked = CurrentSort == StiDictionarySortOrder.None
            };

            btSortAsc.Click += (a, b) =>
            {
                CurrentSort = StiDictionarySortOrder.Asc;
                btSortAsc.IsChecked = true;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = false;

                // The undo state is saved before SortItems reorders the report dictionary, so the
                // sort can be undone. DictSortType is stored as 0 for ascending, 1 for descending
                // and 2 for none.
                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                this.Report.Dictionary.SortItems(StiSortOrder.Asc);
                BuildDictionary();
                StiSettings.Set("Designer", "DictSortType", 0, false);
            };

            btSortDesc.Click += (a, b) =>
            {
                CurrentSort = StiDictionarySortOrder.Desc;
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = true;
                btSortNone.IsChecked = false;

                // Same order as ascending: undo snapshot, sort, rebuild, then store code 1.
                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                this.Report.Dictionary.SortItems(StiSortOrder.Desc);
                BuildDictionary();
                StiSettings.Set("Designer", "DictSortType", 1, false);
            };

            btSortNone.Click += (a, b) =>
            {
                // Choosing no sort leaves the report collections untouched, so no undo step is
                // recorded. It only rebuilds the tree, saves designer parameters and stores code
                // 2.
                CurrentSort = StiDictionarySortOrder.None;
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = true;

                BuildDictionary();
                Designer.SaveDesignerParam();
                StiSettings.Set("Designer", "DictSortType", 2, false);
            };

            //Synchronization
            var synchronize = new StiMenuItem
            {
                Header = Loc.Get("FormDictionaryDesigner", "Synchronize")
            };

            // The synchronize items form a second manual radio group. Each one writes straight
            // into the global StiOptions.Dictionary.AutoSynchronize; no designer parameter is
            // saved for it here.
            var btAutoSyncNone = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = Loc.GetEnum("SelectionModeNone"),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.None
            };

            // The header fills a localized "if empty" pattern with the localized name of the
            // dictionary panel.
            var btAutoSyncIfDictionaryEmpty = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = string.Format(Loc.GetReport("IfEmpty"), Loc.Get("Panels","Dictionary")),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.IfDictionaryEmpty
            };

            var btAutoSyncAlways = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = Loc.GetMain("Always"),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.Always
            };

            // Each handler sets its own check, clears the other two and then stores the matching
            // mode.
            btAutoSyncNone.Click += (a, b) =>
            {
                btAutoSyncNone.IsChecked = true;
                btAutoSyncIfDictionaryEmpty.IsChecked = false;
                btAutoSyncAlways.IsChecked = false;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.None;
            };

            btAutoSyncIfDictionaryEmpty.Click += (a, b)  =>
            {
                btAutoSyncNone.IsChecked = false;
                btAutoSyncIfDictionaryEmpty.IsChecked = true;
                btAutoSyncAlways.IsChecked = false;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.IfDictionaryEmpty;
            };

            btAutoSyncAlways.Click += (a, b)  =>
            {
                btAutoSyncNone.IsChecked = false;
                btAutoSyncIfDictionaryEmpty.IsChecked = false;
                btAutoSyncAlways.IsChecked = true;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.Always;
            };

            // The alias, double-click and label items appear only when their Show flags are set.
            // The sort and synchronize submenus are always added.
            if (ShowUseAliases)
                menu.Items.Add(btUseAliases);
            
            if (ShowCreateFieldOnDoubleClick)
                menu.Items.Add(btCreateFieldOnDoubleClick);

            if (ShowCreateLabel)
                menu.Items.Add(btCreateLabel);

            menu.Items.Add(sortItems);
            sortItems.Items.Add(btSortAsc);
            sortItems.Items.Add(btSortDesc);
            sortItems.Items.Add(btSortNone);

            menu.Items.Add(synchronize);
            synchronize.Items.Add(btAutoSyncNone);
            synchronize.Items.Add(btAutoSyncIfDictionaryEmpty);
            synchronize.Items.Add(btAutoSyncAlways);

            // Opens the menu directly beneath the settings button.
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            menu.PlacementTarget = this.btSettings;
            menu.IsOpen = true;
        }
        #endregion
    }
}
