using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The dictionary panel's commands that make and edit its items: each opens the item's window and, when the
    /// window is accepted, takes an undo point, writes the item into the report's dictionary and rebuilds the tree.
    /// </summary>
    public partial class StiWpfDictionaryPanelService
    {
        #region Methods.Helpers
        private object SelectedTag => (this.DictionaryControl.tvData.SelectedItem as StiTreeViewItem)?.Tag;

        private StiDataSource SelectedDataSource
        {
            get
            {
                var tag = SelectedTag;
                return tag as StiDataSource ?? (tag as StiDataColumn)?.DataSource ?? (tag as StiDataParameter)?.DataSource;
            }
        }

        private bool ShowWindow(Window window)
        {
            window.Owner = StiWindowHelper.FindWindow(this.Designer);
            return window.ShowDialog() == true;
        }

        private void Rebuild(object selected)
        {
            this.BuildDictionary();
            if (selected != null) this.DictionaryControl.SelectNodeByTag(selected);
        }

        private static void FillTypes(ComboBox comboBox, Type selected)
        {
            comboBox.Items.Clear();
            foreach (var wrapper in StiTypeWrapper.GetTypeWrappers())
            {
                comboBox.Items.Add(wrapper);
                if (wrapper.Type == selected) comboBox.SelectedItem = wrapper;
            }
        }

        private static Type SelectedType(ComboBox comboBox) => (comboBox.SelectedItem as StiTypeWrapper)?.Type ?? typeof(string);
        #endregion

        #region Methods.New
        public virtual void InvokeDataSourceNew() => ciConnectionNew_Click(null, EventArgs.Empty);

        private void ciConnectionNew_Click(object sender, EventArgs e)
        {
            var result = StiReportNewConnection.CreateNewConnection(this.Designer, this.Designer.Report);
            if (result?.Database == null) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
            this.Designer.Report.Dictionary.Databases.Add(result.Database);

            if (!result.SkipSchemaWizard)
                ShowWindow(new StiSelectDataWindow(this.Designer, this.Designer.Report, result.Database));

            this.BuildDictionary();
            this.DictionaryControl.SelectedAndExpandedDataByTag(result.Database, true);
        }

        private void ciConnectionNewFromResource_Click(object sender, EventArgs e)
        {
            var resource = SelectedTag as StiResource;
            string ext = null;
            switch (resource?.Type)
            {
                case StiResourceType.Xml: ext = ".xml"; break;
                case StiResourceType.Json: ext = ".json"; break;
                case StiResourceType.Csv: ext = ".csv"; break;
                case StiResourceType.Excel: ext = ".xlsx"; break;
                case StiResourceType.Dbf: ext = ".dbf"; break;
            }
            var database = ext != null ? NewDatabaseFromExtension(resource.Name + ext) : null;
            if (database == null) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));
            database.Name = database.Alias = StiNameCreation.CreateConnectionName(this.Designer.Report, resource.Name);
            database.PathData = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.ResourceIdent + resource.Name;
            this.Designer.Report.Dictionary.Databases.Add(database);

            ShowWindow(new StiSelectDataWindow(this.Designer, this.Designer.Report, database));
            Rebuild(database);
        }

        private void ciBusinessObjectNew_Click(object sender, EventArgs e)
        {
            var dictionary = this.Designer.Report.Dictionary;
            var parent = SelectedTag as StiBusinessObject;
            var businessObject = new StiBusinessObject(parent?.Category ?? string.Empty,
                StiLocalization.Get("PropertyMain", "BusinessObject"), StiLocalization.Get("PropertyMain", "BusinessObject"), null);
            if (parent != null) businessObject.ParentBusinessObject = parent;

            if (!ShowWindow(new StiBusinessObjectEditWindow(this.Designer, dictionary, businessObject, true))) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectNew"));
            if (parent != null) parent.BusinessObjects.Add(businessObject);
            else dictionary.BusinessObjects.Add(businessObject);
            Rebuild(businessObject);
        }

        private void ciColumnNew_Click(object sender, EventArgs e)
        {
            var source = SelectedDataSource;
            if (source == null) return;

            var window = new StiDataColumnEditWindow(false);
            window.textBoxNameInSource.Text = window.tbName.Text = window.tbAlias.Text = StiLocalization.Get("PropertyMain", "Column");
            FillTypes(window.cbType, typeof(string));
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
            var column = new StiDataColumn(window.textBoxNameInSource.Text, window.tbName.Text, window.tbAlias.Text, SelectedType(window.cbType));
            source.Columns.Add(column);
            Rebuild(column);
        }

        private void ciCalcColumnNew_Click(object sender, EventArgs e)
        {
            var source = SelectedDataSource;
            if (source == null) return;

            var window = new StiCalcDataColumnEditWindow(this.Designer.Report, false);
            window.tbName.Text = window.tbAlias.Text = StiLocalization.Get("PropertyMain", "Column");
            FillTypes(window.cbType, typeof(string));
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));
            var column = new StiCalcDataColumn(window.tbName.Text, window.tbAlias.Text, SelectedType(window.cbType), window.tbValue.Text);
            source.Columns.Add(column);
            Rebuild(column);
        }

        private void ciDataParameterNew_Click(object sender, EventArgs e)
        {
            var sqlSource = SelectedDataSource as StiSqlSource;
            if (sqlSource == null) return;

            var window = new StiDataParameterEditWindow(this.Designer.Report, false);
            window.tbName.Text = StiLocalization.Get("PropertyMain", "Parameter");
            foreach (var value in Enum.GetValues(sqlSource.GetParameterTypesEnum()))
                window.cbType.Items.Add(value);
            if (window.cbType.Items.Count > 0) window.cbType.SelectedIndex = 0;
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew"));
            var parameter = sqlSource.AddParameter();
            parameter.Name = window.tbName.Text;
            parameter.Expression = window.tbValue.Text;
            if (window.cbType.SelectedItem != null) parameter.Type = (int)window.cbType.SelectedItem;
            Rebuild(parameter);
        }

        private void ciRelationNew_Click(object sender, EventArgs e)
        {
            var window = new StiDataRelationEditWindow(false);
            var source = SelectedDataSource;
            window.ReadRelation(new StiDataRelation(StiLocalization.Get("PropertyMain", "Relation"), StiLocalization.Get("PropertyMain", "Name"),
                StiLocalization.Get("PropertyMain", "Name"), source, source, new string[0], new string[0]));
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationNew"));
            var relation = window.GetRelation();
            this.Designer.Report.Dictionary.Relations.Add(relation);
            Rebuild(relation);
        }

        private void ciCategoryNew_Click(object sender, EventArgs e)
        {
            var window = new StiCategoryEditWindow(this.Designer, StiLocalization.Get("PropertyMain", "Category"), false);
            if (!ShowWindow(window)) return;

            // A category is kept as a variable made of the category's name alone.
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryNew"));
            var variable = new StiVariable(window.NewCategoryName);
            this.Designer.Report.Dictionary.Variables.Add(variable);
            Rebuild(variable);
        }

        private void ciVariableNew_Click(object sender, EventArgs e)
        {
            var report = this.Designer.Report;
            var window = new StiVariableEditWindow(report, false);
            window.tbVariableName.Text = window.tbVariableAlias.Text = StiNameCreation.CreateName(report, StiLocalization.Get("PropertyMain", "Variable"));
            window.Type = typeof(string);
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableNew"));
            var variable = new StiVariable { Category = (SelectedTag as StiVariable)?.Category ?? string.Empty };
            WriteVariable(window, variable);
            report.Dictionary.Variables.Add(variable);
            Rebuild(variable);
        }

        private void ciResourceNew_Click(object sender, EventArgs e)
        {
            var report = this.Designer.Report;
            var window = new Dictionary.StiResourceEditWindow(report, false, StiResourceType.Image, null);
            window.SetBaseName(StiNameCreation.CreateResourceName(report, StiLocalization.Get("PropertyMain", "Resource")));
            if (!ShowWindow(window)) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));
            var resource = new StiResource(window.textBoxName.Text, window.textBoxAlias.Text, window.ResourceType, window.ResourceBuffer,
                window.checkBoxAvailableInTheViewer.IsChecked == true);
            report.Dictionary.Resources.Add(resource);
            Rebuild(resource);
        }
        #endregion

        #region Methods.Actions
        private void ciSynchronize_Click(object sender, EventArgs e)
        {
            if (StiMessageBox.Show(StiWindowHelper.FindWindow(this.Designer), StiLocalization.Get("Questions", "qnSynchronize"),
                StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "Synchronize"));
            this.Designer.Report.Dictionary.Synchronize();
            this.BuildDictionary();
        }

        private void ciViewData_Click(object sender, EventArgs e)
        {
            var tag = SelectedTag;
            var window = tag is StiBusinessObject businessObject
                ? new StiViewDataWindow(businessObject)
                : SelectedDataSource != null ? new StiViewDataWindow(SelectedDataSource) : null;
            if (window == null) return;

            window.Owner = StiWindowHelper.FindWindow(this.Designer);
            window.Show();
        }

        private void ciMakeThisRelationActive_Click(object sender, EventArgs e)
        {
            var relation = SelectedTag as StiDataRelation;
            if (relation == null) return;

            // One relation between the same two sources is the active one.
            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "MakeThisRelationActive"));
            foreach (var other in this.Designer.Report.Dictionary.Relations.ToList()
                .Where(r => r.ParentSource == relation.ParentSource && r.ChildSource == relation.ChildSource))
                other.Active = other == relation;
            Rebuild(relation);
        }

        private void buttonSaveResourceClick(object sender, RoutedEventArgs e)
        {
            var resource = SelectedTag as StiResource;
            if (resource?.Content != null)
                Dictionary.StiResourceEditWindow.SaveResource(resource.Type, resource.Content, resource.Name);
        }
        #endregion

        #region Methods.Edit
        private void ciEdit_Click(object sender, EventArgs e)
        {
            var report = this.Designer.Report;
            var tag = SelectedTag;

            switch (tag)
            {
                case PriviVel database:
                    if (StiWpfDataEditors.EditConnection(database, report.Dictionary, this.Designer, report, false) == System.Windows.Forms.DialogResult.OK)
                        Rebuild(database);
                    break;

                case StiCalcDataColumn calcColumn:
                    {
                        var window = new StiCalcDataColumnEditWindow(report, true);
                        window.tbName.Text = calcColumn.Name;
                        window.tbAlias.Text = calcColumn.Alias;
                        window.tbValue.Text = calcColumn.Value;
                        FillTypes(window.cbType, calcColumn.Type);
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"));
                        var target = window.CopyModeActivated ? (StiCalcDataColumn)calcColumn.Clone() : calcColumn;
                        target.Name = window.tbName.Text;
                        target.Alias = window.tbAlias.Text;
                        target.Value = window.tbValue.Text;
                        target.Type = SelectedType(window.cbType);
                        if (window.CopyModeActivated) calcColumn.DataSource.Columns.Add(target);
                        Rebuild(target);
                        break;
                    }

                case StiDataColumn column:
                    {
                        var window = new StiDataColumnEditWindow(true);
                        window.textBoxNameInSource.Text = column.NameInSource;
                        window.tbName.Text = column.Name;
                        window.tbAlias.Text = column.Alias;
                        FillTypes(window.cbType, column.Type);
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));
                        var target = window.CopyModeActivated ? (StiDataColumn)column.Clone() : column;
                        target.NameInSource = window.textBoxNameInSource.Text;
                        target.Name = window.tbName.Text;
                        target.Alias = window.tbAlias.Text;
                        target.Type = SelectedType(window.cbType);
                        if (window.CopyModeActivated) column.DataSource.Columns.Add(target);
                        Rebuild(target);
                        break;
                    }

                case StiDataParameter parameter:
                    {
                        var window = new StiDataParameterEditWindow(report, true);
                        window.tbName.Text = parameter.Name;
                        window.tbValue.Text = parameter.Expression;
                        if (parameter.DataSource is StiSqlSource sqlSource)
                            foreach (var value in Enum.GetValues(sqlSource.GetParameterTypesEnum()))
                            {
                                window.cbType.Items.Add(value);
                                if ((int)value == parameter.Type) window.cbType.SelectedItem = value;
                            }
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));
                        parameter.Name = window.tbName.Text;
                        parameter.Expression = window.tbValue.Text;
                        if (window.cbType.SelectedItem != null) parameter.Type = (int)window.cbType.SelectedItem;
                        Rebuild(parameter);
                        break;
                    }

                case StiDataSource dataSource:
                    {
                        var adapter = StiDataAdapterService.GetDataAdapter(dataSource);
                        if (adapter != null && new StiWpfDataEditors().DataStoreAdapterEdit(adapter, report.Dictionary, dataSource))
                            Rebuild(dataSource);
                        break;
                    }

                case StiDataRelation relation:
                    {
                        var window = new StiDataRelationEditWindow(true);
                        window.ReadRelation(relation);
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));
                        if (window.CopyModeActivated)
                        {
                            relation = window.GetRelation();
                            report.Dictionary.Relations.Add(relation);
                        }
                        else window.WriteRelation(relation);
                        Rebuild(relation);
                        break;
                    }

                case StiVariable variable when string.IsNullOrEmpty(variable.Name):
                    {
                        var window = new StiCategoryEditWindow(this.Designer, variable.Category, true);
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit"));
                        foreach (StiVariable item in report.Dictionary.Variables)
                            if (item.Category == variable.Category) item.Category = window.NewCategoryName;
                        Rebuild(variable);
                        break;
                    }

                case StiVariable variable:
                    {
                        var window = new StiVariableEditWindow(report, true);
                        ReadVariable(window, variable);
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));
                        var target = window.CopyModeActivated ? new StiVariable { Category = variable.Category } : variable;
                        WriteVariable(window, target);
                        if (window.CopyModeActivated) report.Dictionary.Variables.Add(target);
                        Rebuild(target);
                        break;
                    }

                case StiResource resource:
                    {
                        var window = new Dictionary.StiResourceEditWindow(report, true, resource.Type, resource.Content);
                        window.textBoxName.Text = resource.Name;
                        window.textBoxAlias.Text = resource.Alias;
                        window.checkBoxAvailableInTheViewer.IsChecked = resource.AvailableInTheViewer;
                        if (!ShowWindow(window)) return;

                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceEdit"));
                        var target = window.CopyModeActivated ? new StiResource() : resource;
                        target.Name = window.textBoxName.Text;
                        target.Alias = window.textBoxAlias.Text;
                        target.Type = window.ResourceType;
                        target.Content = window.ResourceBuffer;
                        target.AvailableInTheViewer = window.checkBoxAvailableInTheViewer.IsChecked == true;
                        if (window.CopyModeActivated) report.Dictionary.Resources.Add(target);
                        Rebuild(target);
                        break;
                    }

                case StiBusinessObject businessObject:
                    if (ShowWindow(new StiBusinessObjectEditWindow(this.Designer, report.Dictionary, businessObject, false)))
                    {
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectEdit"));
                        Rebuild(businessObject);
                    }
                    break;
            }
        }

        private static void ReadVariable(StiVariableEditWindow window, StiVariable variable)
        {
            window.tbVariableName.Text = variable.Name;
            window.tbVariableAlias.Text = variable.Alias;
            window.tbDescription.Text = variable.Description;
            window.Type = variable.Type;
            window.InitBy = variable.InitBy;
            window.tbDefaultValue.Text = variable.Value;
            window.cbReadOnly.IsChecked = variable.ReadOnly;
            if (variable.ValueObject is System.Drawing.Image image) window.Image = image;
        }

        private static void WriteVariable(StiVariableEditWindow window, StiVariable variable)
        {
            variable.Name = window.tbVariableName.Text;
            variable.Alias = window.tbVariableAlias.Text;
            variable.Description = window.tbDescription.Text;
            variable.Type = window.Type ?? typeof(string);
            variable.InitBy = window.InitBy;
            variable.ReadOnly = window.cbReadOnly.IsChecked == true;
            if (typeof(System.Drawing.Image).IsAssignableFrom(variable.Type)) variable.ValueObject = window.Image;
            else variable.Value = window.tbDefaultValue.Text;
        }
        #endregion
    }
}
