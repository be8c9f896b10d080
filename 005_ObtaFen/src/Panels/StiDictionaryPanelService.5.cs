/*
 * Handles the dictionary panel's commands for the report designer. Most commands that change the
 * dictionary first ask for confirmation or a file, then save an undo point with
 * Designer.UndoRedoSave, then change Designer.Report.Dictionary, and finally call BuildDictionary
 * so the tree matches the new contents. Selection-based commands read the Tag of the selected
 * StiTreeViewItem in treeViewData. Duplication goes through ProcessDublicate to two helpers that
 * share GetUniqueName for numbered copy names. Saving and exporting write files only and record no
 * undo point.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

#endregion

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods
        /// <summary>
        /// Only a Yes answer saves an undo point, synchronizes the dictionary and rebuilds the
        /// tree; any other answer leaves everything unchanged.
        /// </summary>
        internal void ProcessSynchronize()
        {
            if (StiMessageBox.Show(Designer.Parameters.GetRootWindow(), StiLocalization.Get("Questions", "qnSynchronize"), StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The undo point is taken before Synchronize so the whole synchronization can be
                // reverted as one step.
                Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "Synchronize"));
                Designer.Report.Dictionary.Synchronize();
                BuildDictionary();
            }
        }

        internal void ProcessViewData()
        {
            // Precondition: a tree item must be selected, because this line runs outside the try
            // block and reads Tag directly.
            var dataObj = ((this.rootControl.dictionaryControl.treeViewData.SelectedItem) as StiTreeViewItem).Tag;
            try
            {
                // Only data sources and business objects open the viewer; any other Tag falls
                // through and does nothing.
                if (dataObj is StiDataSource || dataObj is StiBusinessObject)
                {
                    // Picks the constructor overload that matches the Tag's runtime type.
                    var wind = (dataObj is StiDataSource)
                        ? new StiViewDataWindow(this.Designer, dataObj as StiDataSource)
                        : new StiViewDataWindow(this.Designer, dataObj as StiBusinessObject);

                    wind.Owner = Designer.Parameters.GetRootWindow();
                    wind.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures while creating or showing the viewer are logged and shown to the user,
                // not rethrown.
                StiLogService.Write(GetType(), ex);
                StiWpfExceptionProvider.Show(ex);
            }
            finally
            {
                // Runs whether viewing succeeded or failed; when the Tag is a StiVirtualSource its
                // dictionary is disconnected, otherwise the cast yields null and nothing happens.
                var vsource = dataObj as StiVirtualSource;
                vsource?.Dictionary.Disconnect();
            }
        }

        /// <summary>
        /// Switches the designer to the properties panel and shows the selected item's Tag in its
        /// property grid; does nothing when no properties panel service exists.
        /// </summary>
        internal void ProcessProperties()
        {
            if (Designer.PropertiesPanelService != null)
            {
                // The panel is made active, activated and selected before SelectedObject is
                // assigned, so the grid is showing when it receives the object.
                Designer.ActivePanelService = Designer.PropertiesPanelService;
                Designer.PropertiesPanelService.Activate();
                Designer.PropertiesPanelService.SelectPanel();
                Designer.PropertiesPanelService.PropertyGridShell.SelectedObject = ((this.rootControl.dictionaryControl.treeViewData.SelectedItem) as StiTreeViewItem).Tag;
            }
        }

        /// <summary>
        /// After a Yes answer the undo point is saved first, so DeleteFromDictionary's removal can
        /// be undone.
        /// </summary>
        internal void ProcessDelete()
        {
            if (StiMessageBox.Show(this.Designer.Parameters.GetRootWindow(), StiLocalization.Get("Questions", "qnRemove"), 
                StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete"));
                DeleteFromDictionary();
            }
        }

        /// <summary>
        /// After confirmation, empties the report's dictionary and rebuilds the tree.
        /// </summary>
        internal void ProcessDictNew()
        {
            if (StiMessageBox.Show(Designer.Parameters.GetRootWindow(), StiLocalization.Get("Questions", "qnDictionaryNew"), StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileNew"));
                Designer.Report.Dictionary.Clear();
                BuildDictionary();
            }
        }

        /// <summary>
        /// Loads the chosen dictionary file into the report's dictionary.
        /// </summary>
        internal void ProcessDictOpen()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Open);
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileOpen"));
                openFileDialog.RestoreDirectory = true;

                // Cancelling or an empty file name leaves both the dictionary and the undo history
                // untouched.
                if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileOpen"));
                    Designer.Report.Dictionary.Load(openFileDialog.FileName);
                    BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Writes the dictionary to a file; the report itself does not change, so no undo point is
        /// saved.
        /// </summary>
        internal void ProcessDictSave()
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Save);
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileSaveAs"));
                // The suggested file name is the localized dictionary window title.
                saveFileDialog.FileName = StiLocalization.Get("FormDictionaryDesigner", "title");
                saveFileDialog.DefaultExt = "dct";

                if (saveFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    // FilterIndex is 1-based while the service list is 0-based, so the second
                    // filter (FilterIndex 2) uses element 1; the filter string and the service
                    // list must list formats in the same order.
                    Designer.Report.Dictionary.Save(StiSLService.GetDictionarySLServices(StiSLActions.Save)[saveFileDialog.FilterIndex - 1], saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Merges a dictionary file into the current one, using the same filter-to-service mapping
        /// as saving.
        /// </summary>
        internal void ProcessDictMergeClick()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = StiSLService.GetDictionaryFilters(StiSLActions.Merge);
                // Removes ampersands from the menu caption, which mark the access key in menu
                // text.
                openFileDialog.Title = StiLocalization.Get("MainMenu", "menuFileMerge").Replace("&", "");
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMerge"));
                    // FilterIndex - 1 selects the merge service for the format chosen in the
                    // dialog.
                    Designer.Report.Dictionary.Merge(StiSLService.GetDictionarySLServices(StiSLActions.Merge)[openFileDialog.FilterIndex - 1], openFileDialog.FileName);
                    BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Reads an .xsd file into an empty DataSet and merges the schema it describes into the
        /// dictionary.
        /// </summary>
        internal void ProcessDictXmlMerge()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema"));

                    // EnforceConstraints is off so constraints declared in the schema are not
                    // enforced on the DataSet.
                    var dataSet = new System.Data.DataSet("Test") { EnforceConstraints = false };
                    dataSet.ReadXmlSchema(openFileDialog.FileName);

                    Designer.Report.Dictionary.MergeXMLSchema(dataSet);
                    BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Same flow as the XML schema merge, but passes the schema to ImportXMLSchema instead of
        /// MergeXMLSchema.
        /// </summary>
        internal void ProcessDictXmlImport()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "DataSet XML schema (*.xsd)|*.xsd";
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileImportXMLSchema"));

                    var dataSet = new System.Data.DataSet("Test") { EnforceConstraints = false };
                    dataSet.ReadXmlSchema(openFileDialog.FileName);

                    Designer.Report.Dictionary.ImportXMLSchema(dataSet);
                    BuildDictionary();
                }
            }
        }

        /// <summary>
        /// Asks for the target file first, then for a DataSet name; if either dialog is cancelled
        /// nothing is written.
        /// </summary>
        internal void ProcessDictXmlExport()
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = StiLocalization.Get("FileFilters", "DataSetXmlSchema");
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileExportXMLSchema"));
                saveFileDialog.FileName = "schema";
                saveFileDialog.DefaultExt = "xml";

                if (saveFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    var form = new StiDataSetNameWindow(this.Designer) { Owner = Designer.Parameters.GetRootWindow() };
                    // ShowDialog returns a nullable bool, so only an explicit true proceeds.
                    if (form.ShowDialog() == true)
                    {
                        // ExportXMLSchema builds a DataSet named with the entered text, and its
                        // schema is written to the chosen file.
                        Designer.Report.Dictionary.ExportXMLSchema(form.textBoxDataSetName.Text).WriteXmlSchema(saveFileDialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Tree selection handler: forwards the Tag of the newly selected item to the designer and
        /// notifies listeners.
        /// </summary>
        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if ((e.NewValue != null) && (((StiTreeViewItem)e.NewValue).Tag != null))
            {
                this.Designer.SelectedObject = ((StiTreeViewItem)e.NewValue).Tag;
                this.Designer.InvokeSelectedObjectsChanged();
            }

            // DictionaryCheck runs on every selection change, including when the new item is null
            // or has no Tag.
            DictionaryCheck();
        }

        /// <summary>
        /// Saves the selected resource's content through StiResourceEditWindow.SaveResource; any
        /// other selection, or none, does nothing.
        /// </summary>
        internal void ProcessSaveResource()
        {
            var item = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            var resource = item?.Tag as StiResource;
            if (resource != null)
            {
                StiResourceEditWindow.SaveResource(resource.Type, resource.Content, resource.Name);
            }
        }

        /// <summary>
        /// Makes the selected relation the only active one among the parent relations of its child
        /// source.
        /// </summary>
        internal void ProcessMakeThisRelationActive()
        {
            var item = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            if (item != null && item.Tag is StiDataRelation)
            {
                var relation = (StiDataRelation)item.Tag;
                // Every other relation in the child source's parent relation list is deactivated;
                // ToList gives List.ForEach to run on.
                relation.ChildSource.ParentRelationList(false).Where(r => r != relation).ToList().ForEach(r => r.Active = false);
                relation.Active = true;

                // After the rebuild the relation's node is selected again, so the selection stays
                // on the relation that was changed.
                this.BuildDictionary();
                this.rootControl.dictionaryControl.SelectNodeByTag(relation);
            }
        }

        /// <summary>
        /// Builds a name not yet used in the collection for the given type. The localized copy
        /// suffix is appended to baseName and that is tried first, then the same text followed by
        /// 2, 3 and so on. For example, if the suffix text were "Copy" and "OrdersCopy" were taken,
        /// "Orders" would give "OrdersCopy2".
        /// </summary>
        private static string GetUniqueName(StiReport report, StiDataType type, string baseName, bool isVariableCategories = false)
        {
            var offset = 2;
            var copyOf = "CopyOf";            
            var result = baseName = baseName + Loc.Get("Report", copyOf);

            while (true)
            {
                // A variable name counts as free only when isVariableCategories is false; in
                // category mode the check below uses category names instead. Connections are
                // checked with Contains(result, false).
                if ((type == StiDataType.Resource && !report.Dictionary.Resources.Contains(result)) ||
                    (type == StiDataType.DataSource && !report.Dictionary.DataSources.Contains(result)) ||
                    (type == StiDataType.Relation && !report.Dictionary.Relations.Contains(result)) ||
                    (type == StiDataType.Connection && !report.Dictionary.Databases.Contains(result, false)) ||
                    (type == StiDataType.Variable && !report.Dictionary.Variables.Contains(result) && !isVariableCategories))
                {
                    break;
                }

                if (type == StiDataType.Variable && !report.Dictionary.Variables.ContainsCategory(result) && isVariableCategories)
                {
                    break;
                }

                // offset starts at 2, so the first numbered candidate ends in 2, and each
                // collision moves to the next number.
                result = $"{baseName}{offset++}";
            }
            return result;
        }

        /// <summary>
        /// Duplicates a variable category by adding a new StiVariable whose name is a category name
        /// not yet in use. RequestFromUser and ReadOnly are copied, and a fresh key is generated.
        /// </summary>
        private void InvokeVariableCategoryDuplicate(StiVariable variable)
        {
            try
            {
                Designer.UndoRedoSave($"{Loc.Get("Buttons", "Duplicate")} - '{ variable.Category}'");

                var newVariable = new StiVariable(GetUniqueName(Designer.Report, StiDataType.Variable, variable.Category, true))
                {
                    RequestFromUser = variable.RequestFromUser,
                    ReadOnly = variable.ReadOnly,
                    Key = StiKeyHelper.GenerateKey()
                };
                Designer.Report.Dictionary.Variables.Add(newVariable);

                BuildDictionary();

                // Rebuilds the tree and then selects the new entry so the copy is shown to the
                // user.
                DictionaryControl.SelectedVariablesByTag(newVariable);
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and not rethrown; the undo point saved above
                // stays recorded.
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Duplicates a variable, data source, relation, connection or resource by cloning it. The
        /// clone gets a new key and a unique name, and it is added to the matching dictionary
        /// collection.
        /// </summary>
        private void InvokeElementDuplicate(StiDataType type, object element)
        {
            try
            {
                Designer.UndoRedoSave($"{Loc.Get("Buttons", "Duplicate")} - '{(element as IStiName).Name}'");

                var elementObj = element as IStiName;
                var elementAlias = element as IStiAlias;
                var newElement = (element as System.ICloneable).Clone();

                var newElementObj = newElement as IStiName;
                var newElementAlias = newElement as IStiAlias;
                var newElementCell = newElement as IStiAppCell;

                // A new key keeps the copy apart from the original; the fallback selection below
                // finds the copy by this key.
                newElementCell.SetKey(StiKeyHelper.GenerateKey());
                newElementObj.Name = GetUniqueName(Designer.Report, type, elementObj.Name);
                // The alias follows the new name only if it matched the old name: Name "Orders"
                // with Alias "Orders" gives an alias equal to the copy's new name, while Alias
                // "Customer Orders" is kept as is.
                newElementAlias.Alias = elementObj.Name == elementAlias.Alias
                    ? newElementObj.Name : elementAlias.Alias;

                // Each supported type goes to its own collection; any other type throws
                // NotSupportedException, which the catch below shows to the user.
                if (type == StiDataType.Variable)
                    Designer.Report.Dictionary.Variables.Add(newElement as StiVariable);

                else if (type == StiDataType.DataSource)
                    Designer.Report.Dictionary.DataSources.Add(newElement as StiDataSource);

                else if (type == StiDataType.Relation)
                    Designer.Report.Dictionary.Relations.Add(newElement as StiDataRelation);

                else if (type == StiDataType.Connection)
                    Designer.Report.Dictionary.Databases.Add(newElement as PriviVel);

                else if (type == StiDataType.Resource)
                    Designer.Report.Dictionary.Resources.Add(newElement as StiResource);

                else
                    throw new NotSupportedException($"The {type} is not supported in the StiActions.Dictionary.InvokeElementDuplicate method!");

                BuildDictionary();

                // After the rebuild, variables, resources and data sources are selected with their
                // dedicated helpers, and relations and connections are selected by the new key.
                if (type == StiDataType.Variable)
                {
                    DictionaryControl.SelectedVariablesByTag(newElementCell);
                }
                else if (type == StiDataType.Resource)
                {
                    DictionaryControl.SelectedResourcesByTag(newElementCell);
                }
                else if (type == StiDataType.DataSource)
                {
                    DictionaryControl.SelectedDataSourceByTag(newElementCell as StiDataSource);
                }
                else
                {
                    DictionaryControl.SelectNodeByKey(newElementCell.GetKey());
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Chooses the duplicate routine from the Tag's runtime type. The category test must come
        /// before the plain variable test, because a category is also a StiVariable. With no
        /// selection or an unsupported Tag, nothing happens.
        /// </summary>
        internal void ProcessDublicate()
        {
            var item = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            var val = item?.Tag;

            if (val is StiVariable && (val as StiVariable).IsCategory)
            {
                InvokeVariableCategoryDuplicate(val as StiVariable);
                return;
            }
            if (val is StiVariable)
            {
                InvokeElementDuplicate(StiDataType.Variable, val);
                return;
            }
            if (val is StiDataSource)
            {
                InvokeElementDuplicate(StiDataType.DataSource, val);
                return;
            }
            if (val is StiDataRelation)
            {
                InvokeElementDuplicate(StiDataType.Relation, val);
                return;
            }
            if (val is PriviVel)
            {
                InvokeElementDuplicate(StiDataType.Connection, val);
                return;
            }
            if (val is StiResource)
            {
                InvokeElementDuplicate(StiDataType.Resource, val);
            }
        }
        #endregion
    }
}
