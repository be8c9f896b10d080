/*
 * Holds the dictionary panel's handlers for its settings menu and for creating connections and
 * columns from the selected tree node. ProcessSortItems builds a context menu whose items change
 * designer flags, the sort order and the auto-sync mode, and several of them then rebuild the tree
 * through BuildDictionary. The creation methods read the selected node's Tag to find the target,
 * show an editor, and on confirmation record an undo point before changing the report dictionary.
 * Each creation method that changes the dictionary calls BuildDictionary afterwards and then
 * reselects the new item in the tree.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
#endregion

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Builds a new menu on every call, so each item's checked state reflects Designer,
        /// CurrentSort and StiOptions at the moment the menu opens.
        /// </summary>
        internal void ProcessSortItems()
        {
            var contextMenu = new StiContextMenu();

            // StaysOpenOnClick keeps the menu open, so the user can toggle several options in one
            // visit.
            var btUseAliases = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.UseAliases,
                Header = Loc.Get("PropertyMain", "UseAliases")
            };
            // Checked and Unchecked fire when a click toggles the item; each handler writes the
            // flag and rebuilds the tree so node captions switch between names and aliases.
            btUseAliases.Checked += (_, _) =>
            {
                try
                {
                    if (Designer != null)
                    {
                        Designer.UseAliases = true;
                        if (!Designer.UseAliases) Designer.TextAliasesHash.Clear();
                        BuildDictionary();
                    }
                }
                catch (Exception exc)
                {
                    // Errors from the rebuild are shown through the exception provider. This keeps
                    // them from propagating out of the WPF event handler.
                    Base.StiExceptionProvider.Show(exc);
                }
            };
            btUseAliases.Unchecked += (_, _) =>
            {
                try
                {
                    if (Designer != null)
                    {
                        Designer.UseAliases = false;
                        // With aliases off, TextAliasesHash is emptied before BuildDictionary
                        // runs, so the rebuild starts from an empty table.
                        if (!Designer.UseAliases) Designer.TextAliasesHash.Clear();
                        BuildDictionary();
                    }
                }
                catch (Exception exc)
                {
                    Base.StiExceptionProvider.Show(exc);
                }
            };

            // Parent item only; its three children behave as a radio group that the Click handlers
            // below maintain by hand.
            var btSortMenu = new StiMenuItem { Header = Loc.Get("PropertyMain", "Sort") };

            var btSortAsc = new StiMenuItem
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortAZ()),
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = Loc.Get("FormBand", "Ascending"),
                IsChecked = (CurrentSort == StiDictionarySortOrder.Asc)
            };
            var btSortDesc = new StiMenuItem
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortZA()),
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = Loc.Get("FormBand", "Descending"),
                IsChecked = (CurrentSort == StiDictionarySortOrder.Desc)
            };
            var btSortNone = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = Loc.Get("FormBand", "NoSort"),
                IsChecked = (CurrentSort == StiDictionarySortOrder.None)
            };

            // A checkable item toggles itself before Click is raised. Forcing this item on and the
            // others off keeps exactly one sort item checked, even when the user clicks the one
            // that is already active.
            btSortAsc.Click += (_, _) =>
            {
                btSortAsc.IsChecked = true;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = false;

                CurrentSort = StiDictionarySortOrder.Asc;

                // The undo point is taken before SortItems, because SortItems reorders the report
                // dictionary itself, not just the tree view.
                Designer.UndoRedoSave(Loc.Get("PropertyMain", "Sort"));
                Report.Dictionary.SortItems(StiSortOrder.Asc);

                BuildDictionary();
                // The order is stored as its int value under Designer/DictSortType, so a later
                // session can restore CurrentSort.
                StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.Asc);
            };

            btSortDesc.Click += (_, _) =>
            {
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = true;
                btSortNone.IsChecked = false;

                CurrentSort = StiDictionarySortOrder.Desc;

                Designer.UndoRedoSave(Loc.Get("PropertyMain", "Sort"));
                Report.Dictionary.SortItems(StiSortOrder.Desc);

                BuildDictionary();
                StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.Desc);
            };

            btSortNone.Click += (_, _) =>
            {
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = true;

                // Re-clicking None changes nothing. Switching to None does not call SortItems, so
                // the dictionary keeps its current order; only CurrentSort and the tree change,
                // and no undo point is recorded.
                if (CurrentSort == StiDictionarySortOrder.None) return;
                CurrentSort = StiDictionarySortOrder.None;

                BuildDictionary();
                Designer.SaveDesignerParam();
                StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.None);
            };

            var btSynchronize = new StiMenuItem
            {
                Header = Loc.Get("FormDictionaryDesigner", "Synchronize"),
            };

            // The three auto-sync items write StiOptions.Dictionary.AutoSynchronize, which is
            // reached through the type name rather than through Designer. Their handlers neither
            // rebuild the tree nor call SaveDesignerParam.
            var btAutoSyncNone = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = Loc.GetEnum("SelectionModeNone"),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.None,
            };

            // The header is the localized IfEmpty template with the localized name of the
            // Dictionary panel filled into its placeholder.
            var btAutoSyncIfDictionaryEmpty = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = string.Format(Loc.GetReport("IfEmpty"), Loc.Get("Panels", "Dictionary")),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.IfDictionaryEmpty,
            };

            var btAutoSyncAlways = new StiMenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = Loc.GetMain("Always"),
                IsChecked = StiOptions.Dictionary.AutoSynchronize == StiAutoSynchronizeMode.Always,
            };

            // As with sorting, each handler sets all three checked states itself, so only the
            // chosen mode stays checked.
            btAutoSyncNone.Click += (_, _) =>
            {
                btAutoSyncNone.IsChecked = true;
                btAutoSyncIfDictionaryEmpty.IsChecked = false;
                btAutoSyncAlways.IsChecked = false;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.None;
            };
            btAutoSyncIfDictionaryEmpty.Click += (_, _) =>
            {
                btAutoSyncNone.IsChecked = false;
                btAutoSyncIfDictionaryEmpty.IsChecked = true;
                btAutoSyncAlways.IsChecked = false;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.IfDictionaryEmpty;
            };
            btAutoSyncAlways.Click += (_, _) =>
            {
                btAutoSyncNone.IsChecked = false;
                btAutoSyncIfDictionaryEmpty.IsChecked = false;
                btAutoSyncAlways.IsChecked = true;
                StiOptions.Dictionary.AutoSynchronize = StiAutoSynchronizeMode.Always;
            };

            // The setting is written and saved through SaveDesignerParam as soon as the item is
            // toggled. The tree is not rebuilt, because this flag does not change its content.
            var btCreateFieldOnDoubleClick = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.CreateFieldOnDoubleClick,
                Header = Loc.Get("PropertyMain", "CreateFieldOnDoubleClick")
            };
            btCreateFieldOnDoubleClick.Checked += (_, _) => 
            {
                Designer.CreateFieldOnDoubleClick = true;
                Designer.SaveDesignerParam();
            };
            btCreateFieldOnDoubleClick.Unchecked += (_, _) => { 
                Designer.CreateFieldOnDoubleClick = false;
                Designer.SaveDesignerParam();
            };

            // Same pattern as the double-click option: toggling writes Designer.CreateLabel and
            // saves the designer parameters immediately.
            var btCreateLabel = new StiMenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = Designer.CreateLabel,
                Header = Loc.Get("PropertyMain", "CreateLabel")
            };
            btCreateLabel.Checked += (_, _) => 
            {
                Designer.CreateLabel = true;
                Designer.SaveDesignerParam();
            };
            btCreateLabel.Unchecked += (_, _) => { 
                Designer.CreateLabel = false;
                Designer.SaveDesignerParam();
            };

            // Menu layout: the three checkable flags first, then the Sort and Synchronize
            // submenus, each with its three choices.
            contextMenu.Items.Add(btUseAliases);
            contextMenu.Items.Add(btCreateFieldOnDoubleClick);
            contextMenu.Items.Add(btCreateLabel);

            contextMenu.Items.Add(btSortMenu);
            btSortMenu.Items.Add(btSortAsc);
            btSortMenu.Items.Add(btSortDesc);
            btSortMenu.Items.Add(btSortNone);

            contextMenu.Items.Add(btSynchronize);
            btSynchronize.Items.Add(btAutoSyncNone);
            btSynchronize.Items.Add(btAutoSyncIfDictionaryEmpty);
            btSynchronize.Items.Add(btAutoSyncAlways);

            // Setting IsOpen shows the menu at once, to the right of the panel's settings button
            // that serves as its placement target.
            contextMenu.Placement = PlacementMode.Right;
            contextMenu.PlacementTarget = rootControl.buttonSettings;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Works only when the selected node's Tag is a StiResource; any other selection returns
        /// without doing anything.
        /// </summary>
        internal async Task ProcessConnectionNewFromResourceAsync()
        {
            var itemTag = (rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem)?.Tag;
            if (!(itemTag is StiResource resource))
                return;

            // Resource types without a case below leave database null, and the method exits at the
            // null check.
            PriviVel database = null;

            switch (resource.Type)
            {
                case StiResourceType.Csv:
                {
                    database = new StiCsvDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;
                }
                case StiResourceType.Dbf:
                {
                    database = new StiDBaseDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;
                }
                case StiResourceType.Excel:
                {
                    database = new StiExcelDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;
                }
                case StiResourceType.Json:
                {
                    database = new StiJsonDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;
                }
                case StiResourceType.Xml:
                {
                    database = new StiXmlDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;
                }
                // A schema resource also produces a StiXmlDatabase, but the path goes into
                // PathSchema instead of PathData.
                case StiResourceType.XmlSchema:
                {
                    database = new StiXmlDatabase
                    {
                        PathSchema = $"resource://{resource.Name}"
                    };
                    break;
                }
            }

            if (database == null) return;

            // Spaces are removed before the name is passed to CreateConnectionName, so "Sales
            // Data" becomes "SalesData". The result is used as both Name and Alias.
            var name = StiNameCreation.CreateConnectionName(Designer.Report, resource.Name.Replace(" ", string.Empty));
            database.Name = name;
            database.Alias = name;

            StiWpfReportNewConnection.CreateNewConnectionResult res = null;

            // The connection editor works on the same database instance. Only an OK result creates
            // res; cancelling leaves res null, and nothing is added to the dictionary.
            var result = await StiWpfDataEditors.EditConnectionAsync(Designer, Designer.Report, database, true);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // With SkipSchemaWizard set to false, the later check sends this path to
                // StiSelectDataWindow rather than the SQL data-store editor.
                res = new StiWpfReportNewConnection.CreateNewConnectionResult
                {
                    Database = database,
                    SkipSchemaWizard = false
                };
            }

            if (res == null) return;
            var dictionary = Designer.Report.Dictionary;

            // The undo point is recorded before Databases.Add, so undoing removes the new
            // connection.
            Designer.UndoRedoSave(Loc.Get("FormDictionaryDesigner", "DatabaseNew"));
            dictionary.Databases.Add(res.Database);

            // Connect runs after the add, so the new database is included in the dictionary being
            // connected.
            dictionary.Connect(false, null, true);

            BuildDictionary();
            // The tree is rebuilt first, so a node for the new database exists to be selected.
            rootControl.dictionaryControl.SelectedDataByTag(res.Database);

            if (res.SkipSchemaWizard && res.Database is StiSqlDatabase sqlDatabase)
            {
                await StiWpfReportNewConnection.InvokeDataStoreSourceEditAsync(Designer, null, sqlDatabase);
            }
            else
            {
                // The data selection window is modal and owned by the designer's root window. The
                // tree is rebuilt again only if that window reports a positive result.
                var dataForm = new StiSelectDataWindow(Designer, Designer.Report, res.Database) { Owner = Designer.Parameters.GetRootWindow() };
                dataForm.ShowDialog();

                if (dataForm.ResDialogResult)
                {
                    BuildDictionary();
                    rootControl.dictionaryControl.SelectedAndExpandedDataByTag(res.Database, true);
                }
            }
        }


        /// <summary>
        /// Casts the selected item to StiTreeViewItem directly. Its Tag is expected to be a data
        /// source, a business object, or a column; any other Tag falls into the column branch and
        /// its cast.
        /// </summary>
        internal void ProcessColumnNew()
        {
            object tag = ((StiTreeViewItem)rootControl.dictionaryControl.treeViewData.SelectedItem).Tag;
            var editForm = new StiDataColumnEditWindow(this.Designer, false) { Owner = Designer.Parameters.GetRootWindow() };
            // The generated name fills Name, Alias and NameInSource, so a new plain column starts
            // with all three identical.
            string newColumnName = CreateColumnName(tag);
            editForm.textBoxName.Text = editForm.textBoxAlias.Text = newColumnName;
            editForm.textBoxNameInSource.Text = newColumnName;
            editForm.Title = StiHint.CreateHint(Loc.Get("FormDictionaryDesigner", "ColumnNew"));

            // Fills the type list and preselects the first wrapper whose Type is string as the
            // default column type.
            var items = StiTypeWrapper.GetTypeWrappers();
            foreach (var item in items) editForm.comboBoxType.Items.Add(item);
            foreach (StiTypeWrapper item in editForm.comboBoxType.Items)
            {
                if (item.Type == typeof(string))
                {
                    editForm.comboBoxType.SelectedItem = item;
                    break;
                }
            }

            // ShowDialog returns bool?, and only an explicit true adds the column.
            if (editForm.ShowDialog() == true)
            {
                Designer.UndoRedoSave(Loc.Get("FormDictionaryDesigner", "ColumnNew"));
                var column = new StiDataColumn(
                    editForm.textBoxNameInSource.Text,
                    editForm.textBoxName.Text,
                    editForm.textBoxAlias.Text,
                    ((StiTypeWrapper) editForm.comboBoxType.SelectedItem).Type)
                {
                    PrimaryKey = editForm.DataPrimaryKey
                };

                // parentColNode is the node under which the new column appears: the selected node
                // when it is a container, or the selected column's parent node.
                StiTreeViewItem parentColNode = null;
                if (tag is StiDataSource)
                {
                    parentColNode = (StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem;
                    ((StiDataSource) ((StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem).Tag).Columns.Add(column);
                }
                else if (tag is StiBusinessObject)
                {
                    parentColNode = (StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem;
                    ((StiBusinessObject) ((StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem).Tag).Columns.Add(column);
                }
                else
                {
                    // With a column selected, the new column becomes its sibling and goes to that
                    // column's data source, or else to its business object. If the column has
                    // neither, nothing is added, but the tree is still rebuilt.
                    parentColNode = ((StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem).Parent as StiTreeViewItem;

                    StiDataColumn tagColumn = (StiDataColumn) ((StiTreeViewItem) rootControl.dictionaryControl.treeViewData.SelectedItem).Tag;
                    if (tagColumn.DataSource != null) tagColumn.DataSource.Columns.Add(column);
                    else if (tagColumn.BusinessObject != null) tagColumn.BusinessObject.Columns.Add(column);
                }

                BuildDictionary();
                // Reselects the new column under parentColNode in the rebuilt tree.
                rootControl.dictionaryControl.SelectColumnNodeByTag(column, parentColNode);
            }
        }

        /// <summary>
        /// Mirrors ProcessColumnNew for calculated columns. The editor runs through the async modal
        /// launcher, confirmation is read from ResDialogResult, and the column takes its expression
        /// from textBoxValue instead of a source name.
        /// </summary>
        internal async Task ProcessCalcColumnNewAsync()
        {
            var selectedNode = rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            var tag = selectedNode.Tag;
            var editForm = new StiCalcDataColumnEditWindow(this.Designer, this.Designer.Report, false) { Owner = Designer.Parameters.GetRootWindow() };
            // Only Name and Alias are prefilled, because a calculated column has no name in
            // source.
            editForm.textBoxName.Text = editForm.textBoxAlias.Text = CreateColumnName(tag);
            editForm.Title = Loc.Get("FormDictionaryDesigner", "CalcColumnNew");

            var items = StiTypeWrapper.GetTypeWrappers();
            foreach (var item in items) editForm.comboBoxType.Items.Add(item);
            foreach (StiTypeWrapper item in editForm.comboBoxType.Items)
            {
                if (item.Type == typeof(string))
                {
                    editForm.comboBoxType.SelectedItem = item;
                    break;
                }
            }

            await StiModalDialogLauncher.ShowAsync(editForm);
            if (editForm.ResDialogResult)
            {
                Designer.UndoRedoSave(Loc.Get("FormDictionaryDesigner", "ColumnNew"));
                // Constructor arguments are name, alias, type and the value expression, in that
                // order.
                var column = new StiCalcDataColumn(
                    editForm.textBoxName.Text,
                    editForm.textBoxAlias.Text,
                    ((StiTypeWrapper) editForm.comboBoxType.SelectedItem).Type,
                    editForm.textBoxValue.Text);

                // Chosen as in ProcessColumnNew: the selected container node, or the parent of a
                // selected column.
                StiTreeViewItem parentColNode;
                if (tag is StiDataSource)
                {
                    parentColNode = selectedNode;
                    ((StiDataSource) selectedNode.Tag).Columns.Add(column);
                }
                else if (tag is StiBusinessObject)
                {
                    parentColNode = selectedNode;
                    ((StiBusinessObject) selectedNode.Tag).Columns.Add(column);
                }
                else
                {
                    // A selected column makes the new calculated column its sibling, added to the
                    // same data source or business object.
                    parentColNode = selectedNode.Parent as StiTreeViewItem;

                    StiDataColumn tagColumn = (StiDataColumn) selectedNode.Tag;
                    if (tagColumn.DataSource != null) tagColumn.DataSource.Columns.Add(column);
                    else if (tagColumn.BusinessObject != null) tagColumn.BusinessObject.Columns.Add(column);
                }

                // The tree is rebuilt before selection, so the node for the new column exists when
                // SelectColumnNodeByTag looks for it.
                BuildDictionary();
                rootControl.dictionaryControl.SelectColumnNodeByTag(column, parentColNode);
            }
        }
        #endregion
    }
}
