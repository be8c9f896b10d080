/*
 * Implements the dictionary panel's commands for exporting an XML schema, saving a resource,
 * making a relation active, tracking tree selection and duplicating dictionary items. Each command
 * reads the tag of the selected tree node to find the report object it acts on. The commands that
 * change the dictionary then call BuildDictionary to rebuild the tree and reselect the affected
 * object afterwards, since the rebuild replaces the nodes. Duplication runs ProcessDublicate, then
 * one of two Invoke methods, then GetUniqueName for a name that is not yet taken.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        internal void ProcessDictXmlExport()
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                dialog.Filter = $"{StiLocalization.Get("FileFilters", "DataSetXmlSchema")}";
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint($"{StiLocalization.Get("MainMenu", "menuFileExportXMLSchema")}");
                dialog.FileName = $"schema";
                dialog.DefaultExt = "xml";
                // The file name is chosen first and the data set name second, so cancelling either
                // dialog writes nothing.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    var window = new StiCloudDataSetNameWindow(this.Designer) { Owner = this.Designer.Parameters.GetRootWindow() };
                    if (window.ShowDialog() == true)
                    {
                        var schema = this.Designer.Report.Dictionary.ExportXMLSchema(window.textBoxDataSetName.Text);
                        schema.WriteXmlSchema(dialog.FileName);
                    }
                }
            }
        }

        private void tvDataSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // Only nodes that carry a tag become the designer's selection, but DictionaryCheck
            // runs on every selection change, including a cleared one.
            if (e.NewValue != null && ((StiTreeViewItem)e.NewValue).Tag != null)
            {
                this.Designer.SelectedObject = ((StiTreeViewItem)e.NewValue).Tag;
                this.Designer.InvokeSelectedObjectsChanged();
            }

            DictionaryCheck();
        }

        internal void ProcessSaveResource()
        {
            var treeView = rootControl.dictionaryControl.tvData;

            var currentItem = treeView.SelectedItem as StiTreeViewItem;
            var item = currentItem?.Tag;
            var resource = item as StiResource;
            // Nodes tagged with anything other than a resource, and an empty selection, make this
            // a no-op.
            if (resource != null)
            {
                StiCloudResourceEditWindow.SaveResource(resource.Type, resource.Content, resource.Name);
            }
        }

        internal void ProcessMakeThisRelationActive()
        {
            var treeView = rootControl.dictionaryControl.tvData;

            var currentItem = treeView.SelectedItem as StiTreeViewItem;
            if (currentItem != null && currentItem.Tag is StiDataRelation)
            {
                var relation = (StiDataRelation)currentItem.Tag;

                // Every other parent relation of the same child source is switched off first, so
                // this relation ends up as the only active one among them.
                relation.ChildSource.ParentRelationList(false)
                    .Where(r => r != relation)
                    .ToList()
                    .ForEach(r => r.Active = false);

                relation.Active = true;

                // Rebuilding replaces the tree nodes, so the relation is reselected by its tag
                // afterwards.
                BuildDictionary();

                rootControl.dictionaryControl.SelectNodeByTag(relation);
            }
        }

        private static string GetUniqueName(StiReport report, StiDataType type, string baseName, bool isVariableCategories = false)
        {
            var id = 2;
            // The copy suffix is appended to baseName itself, so later numbered tries keep it:
            // with a suffix S, "Orders" is tried as "OrdersS", then "OrdersS2", "OrdersS3" and so
            // on.
            var newDataName = baseName += Loc.Get("Report", "CopyOf");

            // Each type is checked against its own collection; for variables, the flag chooses
            // whether names are checked against variables or against categories.
            while ((type == StiDataType.Resource && report.Dictionary.Resources.Contains(newDataName) ||
                    type == StiDataType.DataSource && report.Dictionary.DataSources.Contains(newDataName) ||
                    type == StiDataType.Relation && report.Dictionary.Relations.Contains(newDataName) ||
                    type == StiDataType.Database && report.Dictionary.Databases.Contains(newDataName) ||
                    type == StiDataType.Variable && (report.Dictionary.Variables.Contains(newDataName) && !isVariableCategories)) ||
                   (type == StiDataType.Variable && (report.Dictionary.Variables.ContainsCategory(newDataName) && isVariableCategories)))
            {
                newDataName = $"{baseName}{id++}";
            }

            return newDataName;
        }

        private void InvokeVariableCategoryDuplicate(StiVariable variable)
        {
            try
            {
                // The undo snapshot is taken before the dictionary changes, so one undo removes
                // the duplicate.
                Designer.UndoRedoSave($"{Loc.Get("Buttons", "Duplicate")} - '{variable.Category}'");

                var newVariableName = GetUniqueName(this.Designer.Report, StiDataType.Variable, variable.Category, true);

                // Only one new variable is created, with the unique category name and a fresh key;
                // the variables in the source category are not copied.
                var newVariable = new StiVariable(newVariableName)
                {
                    Key = StiKeyHelper.GenerateKey()
                };

                this.Designer.Report.Dictionary.Variables.Add(newVariable);
                BuildDictionary();

                // Selection happens after the rebuild, because the rebuild replaces the tree
                // nodes.
                DictionaryControl.SelectedVariablesByTag(newVariable);
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        private void InvokeElementDuplicate(StiDataType type, object element)
        {
            try
            {
                Designer.UndoRedoSave($"{Loc.Get("Buttons", "Duplicate")} - '{(element as IStiName).Name}'");

                var oldElement = element as IStiName;
                var oldAliasElement = element as IStiAlias;
                // The element must implement ICloneable, IStiName, IStiAlias and IStiAppCell; if
                // it lacks one, a null reference is thrown, then caught and shown below.
                var newElement = (element as ICloneable).Clone();
                var newNameElement = newElement as IStiName;
                var newAliasElement = newElement as IStiAlias;
                var newKeyElement = newElement as IStiAppCell;

                // The clone gets a new key so that it does not share the original's key; the key
                // lookup in the last selection branch relies on this.
                newKeyElement.SetKey(StiKeyHelper.GenerateKey());

                newNameElement.Name = GetUniqueName(this.Designer.Report, type, oldElement.Name);

                // An alias that equalled the old name follows the new name; for example, name and
                // alias "Orders" both become the unique name. A distinct alias such as "Sales
                // Orders" is kept as it is.
                newAliasElement.Alias = oldElement.Name == oldAliasElement.Alias ? newNameElement.Name : oldAliasElement.Alias;

                if (type == StiDataType.Variable)
                    this.Designer.Report.Dictionary.Variables.Add(newElement as StiVariable);
                else if (type == StiDataType.DataSource)
                    this.Designer.Report.Dictionary.DataSources.Add(newElement as StiDataSource);
                else if (type == StiDataType.Relation)
                    this.Designer.Report.Dictionary.Relations.Add(newElement as StiDataRelation);
                else if (type == StiDataType.Database)
                    this.Designer.Report.Dictionary.Databases.Add(newElement as PriviVel);
                else if (type == StiDataType.Resource)
                    this.Designer.Report.Dictionary.Resources.Add(newElement as StiResource);
                else
                    throw new NotSupportedException($"The {type} is not supported in the StiActions.Dictionary.InvokeElementDuplicate method!");

                // The dictionary is rebuilt before the copy is selected, because the selection
                // helpers search the rebuilt tree.
                this.BuildDictionary();

                if (type == StiDataType.Variable) DictionaryControl.SelectedVariablesByTag(newKeyElement);
                else if (type == StiDataType.Resource) DictionaryControl.SelectedResourcesByTag(newKeyElement);
                else if (type == StiDataType.DataSource) DictionaryControl.SelectedDataSourceByTag(newKeyElement as StiDataSource);
                else DictionaryControl.SelectNodeByKey(newKeyElement.GetKey());
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        internal void ProcessDublicate()
        {
            var treeView = rootControl.dictionaryControl.tvData;

            var currentItem = treeView.SelectedItem as StiTreeViewItem;
            var item = currentItem?.Tag;

            // The category test must come first because a category is also a StiVariable and would
            // otherwise be copied as an ordinary variable.
            if (item is StiVariable && (item as StiVariable).IsCategory)
            {
                InvokeVariableCategoryDuplicate(item as StiVariable);
            }
            else if (item is StiVariable)
            {
                InvokeElementDuplicate(StiDataType.Variable, item);
            }
            else if (item is StiDataSource)
            {
                InvokeElementDuplicate(StiDataType.DataSource, item);
            }
            else if (item is StiDataRelation)
            {
                InvokeElementDuplicate(StiDataType.Relation, item);
            }
            else if (item is PriviVel)
            {
                InvokeElementDuplicate(StiDataType.Database, item);
            }
            else if (item is StiResource)
            {
                // A node whose tag matches none of these types, or an empty selection, is ignored.
                InvokeElementDuplicate(StiDataType.Resource, item);
            }
        }
    }
}
