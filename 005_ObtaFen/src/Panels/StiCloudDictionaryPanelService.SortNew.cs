/*
 * Builds the dictionary panel's gear menu and creates new dictionary items (connections from
 * embedded resources, data columns, calculated columns, SQL parameters) based on the selected tree
 * node. The menu toggles write straight to Designer properties and persist them with
 * SaveDesignerParam or the "DictSortType" setting. Each creation path reads the selected node's
 * Tag, shows an editor window, and only on confirmation records an undo step and changes the
 * report dictionary. It then calls BuildDictionary and reselects the new item by its object, so
 * every change must happen before the rebuild for the new node to be found.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MenuItem = Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region Popup as context menu presented
        /// <summary>
        /// Creates a fresh context menu on every call, so each check mark is read from the current
        /// Designer and CurrentSort values rather than kept between openings. StaysOpenOnClick on
        /// the checkable items keeps the menu open, so several options can be changed in one visit.
        /// </summary>
        internal void ProcessSortItems()
        {
            // The menu holds option toggles first, then a sort group; the order in which items are
            // added at the end decides what the user sees.
            StiContextMenu cmGear = new StiContextMenu();

            #region Create field on double click
            MenuItem miCreateField = new MenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = this.Designer.CreateFieldOnDoubleClick,
                Header = StiLocalization.Get("PropertyMain", "CreateFieldOnDoubleClick")
            };

            // Checked and Unchecked each save designer parameters right away, so the choice
            // persists without any further confirm step.
            miCreateField.Checked += (object s, RoutedEventArgs e) =>
            {
                this.Designer.CreateFieldOnDoubleClick = true;
                this.Designer.SaveDesignerParam();
            };

            miCreateField.Unchecked += (object s, RoutedEventArgs e) =>
            {
                this.Designer.CreateFieldOnDoubleClick = false;
                this.Designer.SaveDesignerParam();
            };
            #endregion
            #region Create label on double click
            MenuItem miCreateLabel = new MenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = this.Designer.CreateLabel,
                Header = StiLocalization.Get("PropertyMain", "CreateLabel")
            };

            // Same pattern as the field option: each state change updates the Designer flag and
            // saves designer parameters immediately.
            miCreateLabel.Checked += (object s, RoutedEventArgs e) =>
            {
                this.Designer.CreateLabel = true;
                this.Designer.SaveDesignerParam();
            };

            miCreateLabel.Unchecked += (object s, RoutedEventArgs e) =>
            {
                this.Designer.CreateLabel = false;
                this.Designer.SaveDesignerParam();
            };
            #endregion
            #region Use aliases
            MenuItem miUseAliases = new MenuItem
            {
                IsCheckable = true,
                StaysOpenOnClick = true,
                IsChecked = this.Designer.UseAliases,
                Header = StiLocalization.Get("PropertyMain", "UseAliases")
            };

            // Aliases change how tree nodes are labelled, so the dictionary tree is rebuilt after
            // the flag changes; errors are shown through StiExceptionProvider instead of escaping
            // the event handler.
            miUseAliases.Checked += (object s, RoutedEventArgs e) =>
            {
                try
                {
                    // Guards the handler against a missing Designer; in that case the click does
                    // nothing.
                    if (this.Designer != null)
                    {
                        this.Designer.UseAliases = true;
                        if (!this.Designer.UseAliases)
                        {
                            this.Designer.TextAliasesHash.Clear();
                        }
                        BuildDictionary();
                    }
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            };

            // Mirror of the Checked handler with the flag set to false; the alias hash is cleared
            // before BuildDictionary runs.
            miUseAliases.Unchecked += (object s, RoutedEventArgs e) =>
            {
                try
                {
                    if (this.Designer != null)
                    {
                        this.Designer.UseAliases = false;
                        if (!this.Designer.UseAliases)
                        {
                            this.Designer.TextAliasesHash.Clear();
                        }
                        BuildDictionary();
                    }
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                }
            };
            #endregion
            #region Sorting
            // Header rows are not hit-test visible, so they work only as non-clickable section
            // captions inside the menu.
            HeaderMenuItem miHeaderChart = new HeaderMenuItem
            {
                IsHitTestVisible = false,
                Height = 24,
                Header = StiLocalization.Get("Chart", "Common")
            };
            HeaderMenuItem miHeaderSort = new HeaderMenuItem
            {
                IsHitTestVisible = false,
                Height = 24,
                Header = StiLocalization.Get("PropertyMain", "Sort")
            };
            // The three sort items act as a radio group: exactly one starts checked, matching
            // CurrentSort, and each Click handler sets all three check states by hand.
            MenuItem btSortAsc = new MenuItem
            {
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.SortAZ()),
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = StiLocalization.Get("FormBand", "Ascending"),
                IsChecked = this.CurrentSort == StiDictionarySortOrder.Asc
            };
            MenuItem btSortDesc = new MenuItem
            {
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.SortZA()),
                IsCheckable = true,
                StaysOpenOnClick = true,
                Header = StiLocalization.Get("FormBand", "Descending"),
                IsChecked = this.CurrentSort == StiDictionarySortOrder.Desc
            };
            MenuItem btSortNone = new MenuItem
            {
                StaysOpenOnClick = true,
                IsCheckable = true,
                Header = StiLocalization.Get("FormBand", "NoSort"),
                IsChecked = this.CurrentSort == StiDictionarySortOrder.None
            };

            // Clicking a checkable item toggles it, so the handler forces the clicked item back to
            // checked and clears the other two; clicking Ascending twice still leaves it checked.
            btSortAsc.Click += (object s, RoutedEventArgs e) =>
            {
                btSortAsc.IsChecked = true;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = false;

                this.CurrentSort = StiDictionarySortOrder.Asc;

                // The undo step is recorded before SortItems, so undo brings back the item order
                // from before this sort.
                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                Report.Dictionary.SortItems(StiSortOrder.Asc);
                BuildDictionary();
                // Stores the enum as an int under Designer/DictSortType, so the chosen order can
                // be read back later.
                StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.Asc);
            };

            btSortDesc.Click += (object s, RoutedEventArgs e) =>
            {
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = true;
                btSortNone.IsChecked = false;

                this.CurrentSort = StiDictionarySortOrder.Desc;

                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"));
                Report.Dictionary.SortItems(StiSortOrder.Desc);
                BuildDictionary();
                StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.Desc);
            };

            // Only acts when the order actually changes: if CurrentSort is already None, the click
            // only resets the check marks.
            btSortNone.Click += (object s, RoutedEventArgs e) =>
            {
                btSortAsc.IsChecked = false;
                btSortDesc.IsChecked = false;
                btSortNone.IsChecked = true;

                if (this.CurrentSort != StiDictionarySortOrder.None)
                {
                    this.CurrentSort = StiDictionarySortOrder.None;

                    // No SortItems call and no undo step are made here; the tree is rebuilt with
                    // the dictionary's items in their current order.
                    BuildDictionary();
                    this.Designer.SaveDesignerParam();
                    StiSettings.Set("Designer", "DictSortType", (int)StiDictionarySortOrder.None);
                }
            };
            #endregion

            cmGear.Items.Add(miHeaderChart);
            cmGear.Items.Add(miUseAliases);
            cmGear.Items.Add(miCreateField);
            cmGear.Items.Add(miCreateLabel);
            cmGear.Items.Add(miHeaderSort);
            cmGear.Items.Add(btSortAsc);
            cmGear.Items.Add(btSortDesc);
            cmGear.Items.Add(btSortNone);
            // Opens the menu directly below the settings button; setting IsOpen shows it at once
            // without a mouse right-click.
            cmGear.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            cmGear.PlacementTarget = rootControl.buttonSettings;
            cmGear.IsOpen = true;
        }
        #endregion

        #region  process
        /// <summary>
        /// Creates a file-based connection that points at the selected embedded report resource,
        /// lets the user edit it, and then adds it to the dictionary. It returns quietly when no
        /// resource node is selected or the resource type has no matching database.
        /// </summary>
        internal async Task ProcessConnectionNewFromResourceAsync()
        {
            var treeViewItem = rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            // Both a missing selection and a non-resource Tag end the method before any dialog
            // opens.
            if (treeViewItem == null || !(treeViewItem.Tag is StiResource))
                return;

            var resource = (StiResource)treeViewItem.Tag;

            string name;
            StiFileDatabase database;
            switch (resource.Type)
            {
                case StiResourceType.Csv:
                    database = new StiCsvDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;

                case StiResourceType.Dbf:
                    database = new StiDBaseDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;

                case StiResourceType.Excel:
                    database = new StiExcelDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;

                case StiResourceType.Json:
                    database = new StiJsonDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;

                case StiResourceType.Xml:
                    database = new StiXmlDatabase
                    {
                        PathData = $"resource://{resource.Name}"
                    };
                    break;

                // XSD resources are schemas, so they fill PathSchema of an XML database instead of
                // PathData.
                case StiResourceType.Xsd:
                    database = new StiXmlDatabase
                    {
                        PathSchema = $"resource://{resource.Name}"
                    };
                    break;
                default:
                    return;
            }

            // Spaces are stripped before name creation, e.g. "Sales Data" is passed as
            // "SalesData"; the same generated name becomes both Name and Alias.
            name = StiNameCreation.CreateConnectionName(
                Designer.Report,
                resource.Name.Replace(" ", string.Empty));
            database.Name = name;
            database.Alias = name;

            StiCloudReportNewConnection.CreateNewConnectionResult result = null;
            // The connection editor works on the database object directly; only DialogResult.OK
            // produces a result, and any other outcome leaves result null and ends the method.
            var res = await StiCloudDataEditors.EditConnectionAsync(Designer, Designer.Report, database, true, null);

            if (res == DialogResult.OK)
            {
                result = new StiCloudReportNewConnection.CreateNewConnectionResult
                {
                    Database = database,
                    SkipSchemaWizard = false
                };
            }

            if (result == null)
                return;

            StiDictionary dictionary = Designer.Report.Dictionary;

            // The undo step is taken before the database is added, so undo removes the new
            // connection.
            Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
            dictionary.Databases.Add(result.Database);
            // Connects the dictionary after adding the database and before rebuilding the tree and
            // selecting the new database node.
            dictionary.Connect(false);
            BuildDictionary();
            rootControl.dictionaryControl.SelectedDataByTag(result.Database);

            // SQL databases flagged to skip the schema wizard go to the data-source editor;
            // otherwise a data-selection window opens, owned by the designer's root window.
            if (result.SkipSchemaWizard && result.Database is StiSqlDatabase)
            {
                await StiCloudReportNewConnection.InvokeDataStoreSourceEditAsync(
                    Designer,
                    null,
                    (StiSqlDatabase)result.Database,
                    null);
            }
            else
            {
                var window = new StiCloudSelectDataWindow(Designer, Designer.Report, result.Database)
                {
                    Owner = Designer.Parameters.GetRootWindow()
                };

                window.ShowDialog();

                // The tree is rebuilt a second time only when the selection window reports
                // success, so that data sources created there appear and the database node is
                // expanded.
                if (window.ResDialogResult)
                {
                    BuildDictionary();
                    this.rootControl.dictionaryControl.SelectedAndExpandedDataByTag(result.Database, true);
                }
            }
        }

        /// <summary>
        /// Adds a plain data column next to or under the selected node after a modal edit window is
        /// confirmed.
        /// </summary>
        internal void ProcessColumnNew()
        {
            // The Tag is captured before the dialog opens, so later branches use the node that was
            // selected when the command started.
            object tag = ((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Tag;
            StiCloudDataColumnEditWindow samDataColumnEditForm = new StiCloudDataColumnEditWindow(base.Designer, false)
            {
                Owner = base.Designer.Parameters.GetRootWindow()
            };
            StiTextBox nameInSourceTextBox = samDataColumnEditForm.textBoxNameInSource;
            // Name and alias start as the localized word for "Column"; the next line sets
            // name-in-source to the same text and assigns alias again.
            samDataColumnEditForm.textBoxName.Text = (samDataColumnEditForm.textBoxAlias.Text = StiLocalization.Get("PropertyMain", "Column"));
            nameInSourceTextBox.Text = (samDataColumnEditForm.textBoxAlias.Text = StiLocalization.Get("PropertyMain", "Column"));
            samDataColumnEditForm.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
            // Fills the type list from all type wrappers, then selects the string wrapper as the
            // default; if none matches, no type is preselected.
            foreach (StiTypeWrapper item in StiTypeWrapper.GetTypeWrappers())
            {
                samDataColumnEditForm.comboBoxType.Items.Add(item);
            }
            foreach (StiTypeWrapper t in samDataColumnEditForm.comboBoxType.Items)
            {
                if (t.Type == typeof(string))
                {
                    samDataColumnEditForm.comboBoxType.SelectedItem = t;
                    break;
                }
            }
            // Nothing changes in the dictionary unless the dialog returns true.
            if (samDataColumnEditForm.ShowDialog() == true)
            {
                base.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
                StiDataColumn column = new StiDataColumn(samDataColumnEditForm.textBoxNameInSource.Text, samDataColumnEditForm.textBoxName.Text, samDataColumnEditForm.textBoxAlias.Text, ((StiTypeWrapper)samDataColumnEditForm.comboBoxType.SelectedItem).Type);
                StiTreeViewItem parentNode = null;
                // A data source or business object node receives the column itself and becomes the
                // parent for reselection; any other node is treated as a column, and the new
                // column is added to that column's DataSource with the node's tree parent as the
                // parent.
                if (tag is StiDataSource)
                {
                    parentNode = (StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem;
                    ((StiDataSource)((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Tag).Columns.Add(column);
                }
                else if (tag is StiBusinessObject)
                {
                    parentNode = (StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem;
                    ((StiBusinessObject)((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Tag).Columns.Add(column);
                }
                else
                {
                    parentNode = ((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Parent as StiTreeViewItem;
                    ((StiDataColumn)((StiTreeViewItem)this.rootControl.dictionaryControl.tvData.SelectedItem).Tag).DataSource.Columns.Add(column);
                }
                // The rebuild must come before SelectColumnNodeByTag, which looks up the new
                // column under parentNode.
                BuildDictionary();
                this.rootControl.dictionaryControl.SelectColumnNodeByTag(column, parentNode);
            }
        }

        /// <summary>
        /// Adds a calculated column whose value is the expression typed in the edit window;
        /// placement follows the same data source, business object or sibling column rule as plain
        /// columns.
        /// </summary>
        internal async Task ProcessCalcColumnNewAsync()
        {
            // The selected node is read up front and used after the dialog, so a selection change
            // while the window is open does not move the column.
            StiTreeViewItem selectedNode = rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;

            var tag = selectedNode.Tag;

            var editForm = new StiCloudCalcDataColumnEditWindow(Designer, Designer.Report, false)
            {
                Owner = Designer.Parameters.GetRootWindow()
            };
            editForm.textBoxName.Text = editForm.textBoxAlias.Text = StiLocalization.Get("PropertyMain", "Column");
            editForm.Title = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew");

            // String is preselected as the column type when it appears among the wrappers.
            StiTypeWrapper[] list = StiTypeWrapper.GetTypeWrappers();
            foreach (StiTypeWrapper r in list)
            {
                editForm.comboBoxType.Items.Add(r);
            }
            foreach (StiTypeWrapper r in editForm.comboBoxType.Items)
            {
                if (r.Type == typeof(string))
                {
                    editForm.comboBoxType.SelectedItem = r;
                    break;
                }
            }

            // The window is awaited through the modal launcher, and its outcome is read from
            // ResDialogResult rather than a return value.
            await StiModalDialogLauncher.ShowAsync(editForm);

            if (editForm.ResDialogResult)
            {
                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
                // The text of textBoxValue becomes the calculated column's expression.
                StiCalcDataColumn column = new StiCalcDataColumn(
                    editForm.textBoxName.Text,
                    editForm.textBoxAlias.Text,
                    ((StiTypeWrapper)editForm.comboBoxType.SelectedItem).Type,
                    editForm.textBoxValue.Text);

                StiTreeViewItem parentNode = null;
                if (tag is StiDataSource)
                {
                    parentNode = selectedNode;
                    ((StiDataSource)((StiTreeViewItem)selectedNode).Tag).Columns.Add(column);
                }
                else if (tag is StiBusinessObject)
                {
                    parentNode = selectedNode;
                    ((StiBusinessObject)((StiTreeViewItem)selectedNode).Tag).Columns.Add(column);
                }
                else
                {
                    parentNode = ((StiTreeViewItem)selectedNode).Parent as StiTreeViewItem;
                    ((StiDataColumn)((StiTreeViewItem)selectedNode).Tag).DataSource.Columns.Add(column);
                }
                BuildDictionary();
                rootControl.dictionaryControl.SelectColumnNodeByTag(column, parentNode);
            }
        }

        /// <summary>
        /// Adds a parameter to the SQL source found for the selected node; when no source is found
        /// the method does nothing.
        /// </summary>
        internal async Task ProcessDataParameterNewAsync()
        {
            StiSqlSource source = GetSqlSource(rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem);
            if (source != null)
            {
                // The parameter is added to the source before the dialog, so that its default Type
                // can preselect the combo box; cancelling removes it again.
                StiDataParameter parameter = source.AddParameter();

                var parameterWindow = new StiCloudDataParameterEditWindow(Designer, Designer.Report, false)
                {
                    Owner = Designer.Parameters.GetRootWindow()
                };
                parameterWindow.textBoxName.Text = StiLocalization.Get("PropertyMain", "Parameter");
                parameterWindow.Title = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));
                var editForm = parameterWindow;

                editForm.BuildVeriables();

                // The source supplies its own parameter-type enum, and its values are copied into
                // an object array before being added to the combo box.
                Type enumType = ((StiSqlSource)parameter.DataSource).GetParameterTypesEnum();
                var items = Enum.GetValues(enumType);
                var itemsArray = new object[items.Length];

                items.CopyTo(itemsArray, 0);

                foreach (var item in itemsArray)
                {
                    editForm.comboBoxType.Items.Add(item);
                }

                // Finds the combo index whose enum value, cast to int, equals the parameter's
                // current Type; e.g. a Type of 3 selects the item whose value is 3.
                int i = 0;
                foreach (var item in editForm.comboBoxType.Items)
                {
                    if ((int)item == parameter.Type)
                    {
                        editForm.comboBoxType.SelectedIndex = i;
                        break;
                    }

                    i++;
                }

                await StiModalDialogLauncher.ShowAsync(editForm);
                if (editForm.ResDialogResult)
                {
                    Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));
                    parameter.Name = editForm.textBoxName.Text;
                    // The selected enum value is stored back as its int, matching how Type was
                    // compared above.
                    parameter.Type = (int)editForm.comboBoxType.SelectedItem;
                    // The first tab holds a literal value. On the other tab a selected variable
                    // becomes the expression "{Name}" (a variable named Year gives "{Year}"); with
                    // no variable selected, the text value is used instead.
                    if (editForm.tabControl.SelectedIndex == 0)
                    {
                        parameter.Expression = editForm.textBoxValue.Text;
                    }
                    else
                    {
                        if (editForm.treeViewVariables.SelectedItem == null)
                        {
                            parameter.Expression = editForm.textBoxValue.Text;
                        }
                        else
                        {
                            StiVariable variable = (StiVariable)((StiTreeViewItem)editForm.treeViewVariables.SelectedItem).Tag;
                            parameter.Expression = "{" + variable.Name + "}";
                        }
                    }

                    // The tree is rebuilt before SelectNodeByTag so that the new parameter node
                    // exists.
                    BuildDictionary();
                    rootControl.dictionaryControl.SelectNodeByTag(parameter);
                }
                else
                {
                    // On cancel, the parameter added earlier is taken out again, leaving the
                    // source as it was.
                    source.Parameters.Remove(parameter);
                }
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Forwards the relation menu click to ProcessRelationNew.
        /// </summary>
        private void ciRelationNewClick(object sender, RoutedEventArgs e)
        {
            this.ProcessRelationNew();
        }
        #endregion
    }
}
