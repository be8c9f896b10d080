using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Panels
{
    /// <summary>
    /// The panel part of the dictionary panel: its fields, its toolbar and menus, the hosted
    /// dictionary control, the build of the tree and the commands that the other pieces call.
    /// The handlers of the items are in the other pieces.
    /// </summary>
    public partial class StiDictionaryPanelService : StiPanelService
    {
        #region Fields
        private Bar toolBarMain;
        private Panel panelContent;
        private StiDictionaryNoDataControl controlNoData;
        private StiDictionaryDropFilesControl controlDropFiles;

        private ButtonItem buttonNew;
        private ButtonItem buttonActions;
        private ButtonItem buttonEdit;
        private ButtonItem buttonDelete;
        private ButtonItem buttonUp;
        private ButtonItem buttonDown;
        private ButtonItem buttonSort;
        private ButtonItem buttonSettings;
        private ButtonItem contextMenu;

        private ButtonItem itemConnectionNew;
        private ButtonItem itemConnectionNewFromResource;
        private ButtonItem itemDataTransformationNew;
        private ButtonItem itemDbUserSourceNew;
        private ButtonItem itemBusinessObjectNew;
        private ButtonItem itemColumnNew;
        private ButtonItem itemCalcColumnNew;
        private ButtonItem itemDataParameterNew;
        private ButtonItem itemRelationNew;
        private ButtonItem itemDataSourcesNew;
        private ButtonItem itemRelationsImport;
        private ButtonItem itemCategoryNew;
        private ButtonItem itemVariableNew;
        private ButtonItem itemUserFunctionNew;
        private ButtonItem itemResourceNew;

        private ButtonItem itemSynchronize;
        private ButtonItem itemDataMonitor;
        private ButtonItem itemViewData;
        private ButtonItem itemEmbedAllData;
        private ButtonItem itemSaveResource;
        private ButtonItem itemMakeThisRelationActive;

        private ButtonItem itemSortNone;
        private ButtonItem itemSortAsc;
        private ButtonItem itemSortDesc;
        private ButtonItem itemAutoSyncNone;
        private ButtonItem itemAutoSyncIfDictionaryEmpty;
        private ButtonItem itemAutoSyncAlways;

        private ButtonItem itemCreateField;
        private ButtonItem itemCreateLabel;
        private ButtonItem itemUseAliases;
        private ButtonItem itemSearch;

        private Panel panelOperation;
        private CircularProgress progressOperation;
        private Label labelOperation;
        private Timer showProgressTimer;
        private bool isProgressActive;
        private List<string> processGuidList = new List<string>();

        /// <summary>
        /// The "no data" view shows while the dictionary is empty, until its Show More button is
        /// pressed.
        /// </summary>
        private bool isShowMore = true;

        /// <summary>
        /// The dictionary item that Ctrl+C keeps for Ctrl+V.
        /// </summary>
        private object copiedItem;
        #endregion

        #region Properties
        public override string ServiceName => StiLocalization.Get("Panels", "Dictionary");

        public override DockStyle DockStyle => DockStyle.Right;

        public StiDictionaryControl DictionaryControl { get; private set; }

        /// <summary>
        /// The node selected in the dictionary's tree.
        /// </summary>
        private TreeNode SelectedNode => DictionaryControl?.tvData.SelectedNode;

        /// <summary>
        /// The dictionary item of the selected node (data source, column, variable...).
        /// </summary>
        private object SelectedTag => SelectedNode?.Tag;

        /// <summary>
        /// Tells whether the node stands for a category of variables: the tree tags such a node with the
        /// category's own variable.
        /// </summary>
        private static bool IsCategoryVariable(TreeNode node) => node?.Tag is StiVariable variable && variable.IsCategory;

        /// <summary>
        /// The XML database that a data editor moves into the report's resources, kept for the
        /// wizard that takes it.
        /// </summary>
        internal StiXmlDatabase MoveToResourceXmlDatabase { get; set; }

        /// <summary>
        /// The sort order of the dictionary tree, kept in the settings.
        /// </summary>
        internal StiDictionarySortOrder CurrentSort
        {
            get
            {
                return (StiDictionarySortOrder)StiSettings.GetInt("Designer", "DictSortType", (int)StiDictionarySortOrder.None, false);
            }
            set
            {
                StiSettings.Set("Designer", "DictSortType", (int)value, false);
            }
        }

        [StiServiceParam]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCreateLabel
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCreateLabel;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCreateLabel = value;
            }
        }

        /// <summary>
        /// The dictionary is empty when it holds no variables, connections, data sources,
        /// business objects or resources.
        /// </summary>
        private bool IsEmptyDictionary
        {
            get
            {
                if (this.Report == null)
                    return true;

                var dictionary = this.Report.Dictionary;
                return dictionary.Variables.Count == 0 &&
                    dictionary.Databases.Count == 0 &&
                    dictionary.DataSources.Count == 0 &&
                    dictionary.BusinessObjects.Count == 0 &&
                    dictionary.Resources.Count == 0;
            }
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the dictionary panel of the designer options (the panel of the designer
        /// started first).
        /// </summary>
        public static StiDictionaryPanelService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Returns the dictionary panel of the designer, or of the designer options when the
        /// designer is null.
        /// </summary>
        public static StiDictionaryPanelService GetService(StiDesignerControl designer)
        {
            if (designer == null)
                return StiDesignerOptions.Panels.OfType<StiDictionaryPanelService>().FirstOrDefault();

            return designer.GetDictionaryService();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the tree again from the report's dictionary. Without a report it does nothing.
        /// </summary>
        public void BuildDictionary()
        {
            if (this.Report == null || this.DictionaryControl == null)
                return;

            // The dictionary keeps the order chosen in the sort menu.
            if (this.CurrentSort != StiDictionarySortOrder.None)
                this.Report.Dictionary.SortItems(this.CurrentSort == StiDictionarySortOrder.Asc ? StiSortOrder.Asc : StiSortOrder.Desc);

            this.DictionaryControl.CanBuildFormats = false;
            this.DictionaryControl.Build(this.Report);
            this.UpdateDictionaryEmptyState();
            this.Designer.Refresh();
        }

        /// <summary>
        /// Shows the "no data" view in place of the tree while the dictionary is empty, new
        /// connections are allowed and Show More has not been pressed.
        /// </summary>
        internal void UpdateDictionaryEmptyState()
        {
            if (this.controlNoData == null || this.DictionaryControl == null)
                return;

            var showNoData = this.IsEmptyDictionary && this.Report != null &&
                StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem && this.isShowMore;

            this.controlNoData.Visible = showNoData;
            this.controlNoData.ButtonShowMore.Visible = showNoData;
            this.DictionaryControl.panelSearch.Visible = !showNoData && this.Designer.DictionarySearch;
            this.DictionaryControl.tvData.Visible = !showNoData;
            // The view and the dictionary control both fill the panel: the view stands in front.
            if (showNoData) this.controlNoData.BringToFront();
        }

        /// <summary>
        /// A new connection: the connection picked and edited is added to the dictionary (a name another connection
        /// has is made unique), connected, and its tables are offered (the SQL source form where the picker skipped
        /// that wizard).
        /// </summary>
        public async Task InvokeConnectionNewAsync()
        {
            var result = await StiReportNewConnection.CreateNewConnectionAsync(this.Designer, this.Report);
            if (result == null)
                return;

            var database = result.Database;
            if (this.MoveToResourceXmlDatabase != null)
            {
                database = this.MoveToResourceXmlDatabase;
                this.MoveToResourceXmlDatabase = null;
            }

            if (StiNameCreation.IsConnectionNameExists(this.Report, database.Name))
            {
                var newName = StiNameCreation.CreateConnectionName(this.Report, database.Name);
                if (database.Name == database.Alias)
                    database.Alias = newName;
                database.Name = newName;
            }

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));

            var dictionary = this.Report.Dictionary;
            dictionary.Databases.Add(database);
            dictionary.Connect(false, null, true);

            this.BuildDictionary();
            this.DictionaryControl.SelectNodeByTag(database);

            if (result.SkipSchemaWizard && database is StiSqlDatabase sqlDatabase)
            {
                StiReportNewConnection.InvokeDataStoreSourceEdit(this.Designer, this.Report, sqlDatabase, true);
            }
            else
            {
                using (var form = new StiSelectDataForm(this.Report, database))
                {
                    this.Designer.AddOwnedForm(form);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        this.BuildDictionary();
                        this.DictionaryControl.SelectNodeByTag(database);
                    }
                }
            }
        }

        public virtual async void InvokeConnectionNew()
        {
            await this.InvokeConnectionNewAsync();
        }

        /// <summary>
        /// A connection to a resource of the report: the resource's file type gives the kind of
        /// the file connection, whose path names the resource.
        /// </summary>
        public async Task InvokeConnectionNewFromResouceAsync()
        {
            var resource = this.DictionaryControl.tvData.SelectedNode?.Tag as StiResource;
            if (resource == null)
                return;

            StiFileDatabase database = null;
            switch (resource.Type)
            {
                case StiResourceType.Xml:
                case StiResourceType.Xsd:
                    database = CreateNewDatabase(typeof(StiXmlDatabase));
                    break;

                case StiResourceType.Json:
                    database = CreateNewDatabase(typeof(StiJsonDatabase));
                    break;

                case StiResourceType.Csv:
                    database = CreateNewDatabase(typeof(StiCsvDatabase));
                    break;

                case StiResourceType.Excel:
                    database = CreateNewDatabase(typeof(StiExcelDatabase));
                    break;

                case StiResourceType.Dbf:
                    database = CreateNewDatabase(typeof(StiDBaseDatabase));
                    break;

                case StiResourceType.Gis:
                    database = CreateNewDatabase(typeof(StiGisDatabase));
                    break;
            }
            if (database == null)
                return;

            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew"));

            database.Name = database.Alias = StiNameCreation.CreateConnectionName(this.Report, resource.Name);
            database.PathData = Stimulsoft.Report.Helpers.StiHyperlinkProcessor.ResourceIdent + resource.Name;
            this.Report.Dictionary.Databases.Add(database);

            await database.CreateDataSourcesAsync(this.Report.Dictionary);
            this.BuildDictionary();
            this.DictionaryControl.SelectNodeByTag(database);
        }

        public virtual void InvokeDataTransformationNew()
        {
            var transformation = new StiDataTransformation { Dictionary = this.Report.Dictionary };
            transformation.Name = transformation.Alias = StiNameCreation.CreateName(this.Report, "DataTransformation");

            new Stimulsoft.Report.Components.Design.StiDataTransformationDesigner(this.Designer).DesignComponent(transformation);
        }

        public virtual void InvokeBusinessObjectNew()
        {
            ItemBusinessObjectNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeRelationNew()
        {
            ItemRelationNew_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Moves a dictionary item before or after its sibling (the Up and Down buttons, a drop in
        /// the tree) in the tree and in its collection.
        /// </summary>
        private void MoveNode(TreeNode fromNode, TreeNode toNode)
        {
            // A variable dropped on a non-variable node (the root "Variables" node) loses its
            // category. A variable dropped on another variable takes that variable's place and
            // category, which moves it between categories.
            if (fromNode.Tag is StiVariable)
            {
                var targetVar = toNode.Tag as StiVariable;
                var var = fromNode.Tag as StiVariable;

                if (targetVar == null)
                {
                    var.Category = string.Empty;
                }
                else
                {
                    int index = this.Report.Dictionary.Variables.IndexOf(targetVar);
                    this.Report.Dictionary.Variables.Remove(var);
                    this.Report.Dictionary.Variables.Insert(index, var);
                    var.Category = targetVar.Category;
                }
                BuildDictionary();
                this.DictionaryControl.SelectNodeByTag(var);

                return;
            }

            if (fromNode.Parent == toNode.Parent && fromNode != toNode &&
                (!(fromNode.Tag is StiDataColumn) || toNode.Tag is StiDataColumn))
            {
                this.DictionaryControl.tvData.BeginUpdate();

                int targetIndex = toNode.Parent.Nodes.IndexOf(toNode);

                toNode.Parent.Nodes.Remove(fromNode);
                toNode.Parent.Nodes.Insert(targetIndex, fromNode);

                // Only data sources and columns have their collection order changed. Other node
                // kinds are reordered in the tree alone until the next rebuild.
                if (fromNode.Tag is StiDataSource)
                {
                    int index = this.Report.Dictionary.DataSources.IndexOf(toNode.Tag as StiDataSource);

                    Report.Dictionary.DataSources.Remove(fromNode.Tag as StiDataSource);
                    Report.Dictionary.DataSources.Insert(index, fromNode.Tag as StiDataSource);
                }
                else if (fromNode.Tag is StiDataColumn)
                {
                    var dataSource = ((StiDataColumn)fromNode.Tag).DataSource;
                    int index = dataSource.Columns.IndexOf(toNode.Tag as StiDataColumn);

                    dataSource.Columns.Remove(fromNode.Tag as StiDataColumn);
                    dataSource.Columns.Insert(index, fromNode.Tag as StiDataColumn);
                }

                this.DictionaryControl.tvData.SelectedNode = fromNode;
                this.DictionaryControl.tvData.EndUpdate();
            }
        }

        /// <summary>
        /// The tag of the sibling after the node, or before it when the node is the last; the
        /// node's own tag when it has no siblings.
        /// </summary>
        private object GetNextNodeTag(TreeNode node)
        {
            if (node.Parent != null)
            {
                int nextIndex = node.Parent.Nodes.IndexOf(node);
                if (nextIndex < node.Parent.Nodes.Count - 1)
                    node = node.Parent.Nodes[nextIndex + 1];
                else if (nextIndex > 0)
                    node = node.Parent.Nodes[nextIndex - 1];
            }

            return node.Tag;
        }

        /// <summary>
        /// Enables the toolbar and menu items for the selected node.
        /// </summary>
        private void DictionaryCheck()
        {
            var sn = this.DictionaryControl.tvData.SelectedNode;
            var inherited = sn?.Tag as IStiInherited;
            bool isInherited = inherited != null && inherited.Inherited;
            var tag = sn?.Tag;

            if (sn != null && (tag is StiDataColumn || tag is StiDataSource || tag is StiVariable) && sn.Parent != null &&
                this.CurrentSort == StiDictionarySortOrder.None)
            {
                int id = 0;
                if (tag is StiDataColumn)
                {
                    foreach (TreeNode tn in sn.Parent.Nodes)
                    {
                        if (tn.Tag is StiDataColumn) break;
                        id++;
                    }
                }
                this.buttonUp.Enabled = sn.Index > id;
                this.buttonDown.Enabled = sn.Index < sn.Parent.Nodes.Count - 1;
            }
            else
            {
                this.buttonUp.Enabled = false;
                this.buttonDown.Enabled = false;
            }

            if (sn != null && tag != null)
                this.buttonDelete.Enabled = !isInherited && IsDeleteShown(tag);

            else if (sn != null && this.DictionaryControl.tvData.Nodes.Contains(sn))
                this.buttonDelete.Enabled = sn.Text != StiLocalization.Get("PropertyMain", "SystemVariables") &&
                    sn.Text != StiLocalization.Get("PropertyMain", "AggregateFunctions");

            else
                this.buttonDelete.Enabled = sn != null;

            this.buttonEdit.Enabled = tag != null && !isInherited && IsEditShown(tag);

            this.itemColumnNew.Enabled = this.itemCalcColumnNew.Enabled = tag is StiDataSource || tag is StiBusinessObject || tag is StiDataColumn;
            this.itemDataParameterNew.Enabled = sn != null && GetSqlSource(sn) != null;
            this.itemViewData.Enabled = tag is StiDataSource || tag is StiBusinessObject;
            this.itemRelationNew.Enabled = this.Report != null && this.Report.Dictionary.DataSources.Count > 0;
            this.itemSaveResource.Enabled = tag is StiResource;
            this.itemConnectionNewFromResource.Enabled = tag is StiResource;
            this.itemMakeThisRelationActive.Enabled = tag is StiDataRelation;
        }

        private bool IsEditShown(object tag)
        {
            if (tag is StiVariable) return ShowEditForVariable;
            if (tag is StiResource) return ShowEditForResource;
            if (tag is StiDataTransformation) return ShowEditForDataTransformation;
            if (tag is StiDataSource) return ShowEditForDataSource;
            if (tag is StiBusinessObject) return ShowEditForBusinessObject;
            if (tag is StiDataColumn) return ShowEditForDataColumn;
            if (tag is StiDataRelation) return ShowEditForDataRelation;
            if (tag is StiDataParameter) return ShowEditForDataParameter;
            if (tag is PriviVel) return ShowEditForDataConnection;
            return true;
        }

        private bool IsDeleteShown(object tag)
        {
            if (tag is StiVariable) return ShowDeleteForVariable;
            if (tag is StiResource) return ShowDeleteForResource;
            if (tag is StiDataTransformation) return ShowDeleteForDataTransformation;
            if (tag is StiDataSource) return ShowDeleteForDataSource;
            if (tag is StiBusinessObject) return ShowDeleteForBusinessObject;
            if (tag is StiDataColumn) return ShowDeleteForDataColumn;
            if (tag is StiDataRelation) return ShowDeleteForDataRelation;
            if (tag is StiDataParameter) return ShowDeleteForDataParameter;
            if (tag is PriviVel) return ShowDeleteForDataConnection;
            return true;
        }

        private bool IsClipboardShown(object tag)
        {
            if (tag is StiVariable) return ShowClipboardForVariable;
            if (tag is StiResource) return ShowClipboardForResource;
            if (tag is StiDataSource) return ShowClipboardForDataSource;
            if (tag is StiDataRelation) return ShowClipboardForDataRelation;
            if (tag is PriviVel) return ShowClipboardForDataConnection;
            return false;
        }

        /// <summary>
        /// The tree's context menu, made afresh on each popup from the items that serve the node as DictionaryCheck
        /// left them: the new items, View Data, Edit and Delete, then Expand All and Collapse All.
        /// </summary>
        private void ContextMenu_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // The menu is the node's under the mouse: a right click leaves the selection as it was.
            var tree = this.DictionaryControl.tvData;
            var node = tree.GetNodeAt(tree.PointToClient(Cursor.Position));
            if (node != null) tree.SelectedNode = node;

            this.contextMenu.SubItems.Clear();
            e.Cancel = !StiOptions.Designer.Panels.Dictionary.ShowContextMenu;

            var items = this.buttonNew.SubItems.OfType<ButtonItem>().Concat(new[] { this.itemViewData, this.buttonEdit, this.buttonDelete });
            foreach (var item in items.Where(i => i.Visible && i.Enabled))
            {
                var copy = CreateItem(null, (s, a) => item.RaiseClick());
                copy.Image = item.Image;
                copy.Text = string.IsNullOrEmpty(item.Text) ? item.Tooltip : item.Text;
                copy.BeginGroup = item.BeginGroup || item == this.itemViewData || item == this.buttonEdit;
                this.contextMenu.SubItems.Add(copy);
            }

            var expandAll = CreateItem(null, (s, a) => tree.ExpandAll());
            expandAll.Text = StiLocalization.Get("Report", "ExpandAll");
            expandAll.Visible = this.ShowExpandAllMenuItem;
            expandAll.BeginGroup = true;
            var collapseAll = CreateItem(null, (s, a) => tree.CollapseAll());
            collapseAll.Text = StiLocalization.Get("Report", "CollapseAll");
            collapseAll.Visible = this.ShowCollapseAllMenuItem;
            this.contextMenu.SubItems.AddRange(new BaseItem[] { expandAll, collapseAll });
        }
        #endregion

        #region Handlers
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteFromDictionary();
            }
            catch (Exception e1)
            {
                StiExceptionProvider.Show(e1);
            }
        }

        /// <summary>
        /// Keeps the selected variable, data source, relation, resource or connection for Paste.
        /// </summary>
        private void ButtonCopy_Click(object sender, EventArgs e)
        {
            var tag = this.DictionaryControl.tvData.SelectedNode?.Tag;
            if (tag is ICloneable && IsClipboardShown(tag))
                this.copiedItem = tag;
        }

        /// <summary>
        /// Adds a copy of the kept item to the dictionary under a new name.
        /// </summary>
        private void ButtonPaste_Click(object sender, EventArgs e)
        {
            if (this.copiedItem == null || this.Report == null)
                return;

            try
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste"));

                var item = ((ICloneable)this.copiedItem).Clone();
                var dictionary = this.Report.Dictionary;

                if (item is IStiName named)
                {
                    named.Name = StiNameCreation.CreateName(this.Report, named.Name);
                    if (item is IStiAlias aliased) aliased.Alias = named.Name;
                }

                if (item is StiVariable variable) dictionary.Variables.Add(variable);
                else if (item is StiDataSource dataSource) dictionary.DataSources.Add(dataSource);
                else if (item is StiDataRelation relation) dictionary.Relations.Add(relation);
                else if (item is StiResource resource) dictionary.Resources.Add(resource);
                else if (item is PriviVel database) dictionary.Databases.Add(database);

                this.BuildDictionary();
                this.DictionaryControl.SelectNodeByTag(item);
            }
            catch (Exception e1)
            {
                StiExceptionProvider.Show(e1);
            }
        }

        /// <summary>
        /// Opens the editor of the selected connection, data source, business object, relation, column, parameter,
        /// variable or category (015's older panel held this handler as its Edit item).
        /// </summary>
        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            // Editing is refused while the Edit button is hidden, which also covers keyboard and
            // double-click routes into this handler.
            if (this.DictionaryControl.tvData.SelectedNode != null && this.buttonEdit.Enabled)
            {
                if (this.DictionaryControl.tvData.SelectedNode.Tag is PriviVel)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DatabaseEdit"));

                    PriviVel database = this.DictionaryControl.tvData.SelectedNode.Tag as PriviVel;
                    if (database.Edit(this.Report.Dictionary, false) == DialogResult.OK)
                    {
                        this.Report.Dictionary.Connect(false);
                        this.BuildDictionary();
                        // Connections are root-level nodes, so only the top-level nodes are
                        // searched to reselect the edited one.
                        foreach (TreeNode node in this.DictionaryControl.tvData.Nodes)
                        {
                            if (node.Tag == database)
                            {
                                this.DictionaryControl.tvData.SelectedNode = node;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                    }
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiDataSource)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));
                    StiDataSource datasource = this.DictionaryControl.tvData.SelectedNode.Tag as StiDataSource;

                    StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
                    StiDataAdapterService service = null;
                    StiBusinessObjectAdapterService busServise = null;
                    // The first adapter whose data source type equals the source's exact type is
                    // used. A business object adapter is remembered as the fallback for business
                    // object sources that no adapter claims exactly.
                    foreach (StiDataAdapterService servise in serviceContainer)
                    {
                        if (servise is StiBusinessObjectAdapterService)
                            busServise = servise as StiBusinessObjectAdapterService;

                        if (servise.GetDataSourceType() == datasource.GetType()) 
                        {
                            service = servise;
                            break;
                        }
                    }

                    //ищем адаптер
                    if (service == null && datasource is StiBusinessObjectSource)
                        service = busServise;

                    if (service != null)
                    {
                        if (service.Edit(this.Designer.Report.Dictionary, datasource))
                        {
                            //обновлять без подтверждения
                            this.Designer.Report.Dictionary.Connect(false);
                            this.BuildDictionary();
                            return;
                        }
                    }
                    else
                    {
                        StiLogService.Write(this.GetType(), "Data Adapter not found");
                        MessageBox.Show("Data Adapter not found");
                    }

                    if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiBusinessObject)
                {
                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectEdit"));
                    var businessObject = this.DictionaryControl.tvData.SelectedNode.Tag as StiBusinessObject;
                    using (var form = new StiBusinessObjectEditForm(businessObject, false))
                    {
                        if (this.Designer != null) this.Designer.AddOwnedForm(form);
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.BuildDictionary();
                            this.DictionaryControl.SelectNodeByTag(businessObject);
                        }
                        else if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                    }
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiDataRelation)
                {
                    var dataRel = this.DictionaryControl.tvData.SelectedNode.Tag as StiDataRelation;
                    using (var form = new StiDataRelationEditForm(true, this.Report))
                    {
                        if (this.Designer != null) this.Designer.AddOwnedForm(form);
                        form.AddRelationDataSources(this.Designer.Report.Dictionary.DataSources.ToList());
                        form.RelationChildDataSource = dataRel.ChildSource;
                        form.RelationParentDataSource = dataRel.ParentSource;
                        form.RelationNameInSource = dataRel.NameInSource;
                        form.RelationOriginalName = dataRel.Name;
                        form.RelationName = dataRel.Name;
                        form.RelationAlias = dataRel.Alias;
                        form.RelationParentColumns = dataRel.ParentColumns;
                        form.RelationChildColumns = dataRel.ChildColumns;
                        form.RelationIsActive = dataRel.Active;
                        form.RelationJoinType = dataRel.JoinType;
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "RelationEdit"));

                            // Save a Copy adds a new, inactive relation and leaves the original as
                            // it was. A name taken in the child source gets CopyOf (then CopyOf2, ...).
                            if (form.CopyModeActivated)
                            {
                                dataRel = form.GetRelation();
                                dataRel.Active = false;
                                var copyOf = StiLocalization.Get("Report", "CopyOf");
                                for (int i = 1; dataRel.ChildSource.ParentRelationList(false).Any(r => r.Name == dataRel.Name); i++)
                                    dataRel.Name = form.RelationName + copyOf + (i > 1 ? i.ToString() : "");
                                if (form.RelationAlias == form.RelationName) dataRel.Alias = dataRel.Name;
                                this.Designer.Report.Dictionary.Relations.Add(dataRel);
                            }
                            else form.WriteRelation(dataRel);
                            this.BuildDictionary();
                            this.DictionaryControl.SelectNodeByTag(dataRel);
                        }
                    }
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiCalcDataColumn)
                {
                    var dataColumn = this.DictionaryControl.tvData.SelectedNode.Tag as StiCalcDataColumn;
                    using (var form = new StiCalcDataColumnEditForm(this.Designer.Report, true))
                    {
                        if (this.Designer != null) this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnEdit"));
                        form.textBoxName.Text = dataColumn.Name;
                        form.textBoxAlias.Text = dataColumn.Alias;
                        form.CodeEditor.Text = dataColumn.Value;

                        // A column type outside the standard list is added, so the box can still
                        // show and keep it.
                        form.comboBoxType.Items.AddRange(StiTypeWrapper.GetTypeWrappers());
                        var wrapper = form.comboBoxType.Items.Cast<StiTypeWrapper>().FirstOrDefault(w =>
                            dataColumn.Type != null && w.Type.ToString() == dataColumn.Type.ToString() ||
                            dataColumn.Type == null && w.Type == typeof(object));
                        if (wrapper == null)
                        {
                            wrapper = new StiTypeWrapper(dataColumn.Type);
                            form.comboBoxType.Items.Add(wrapper);
                        }
                        form.comboBoxType.SelectedItem = wrapper;

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                            dataColumn.Name = form.textBoxName.Text;
                            dataColumn.Alias = form.textBoxAlias.Text;
                            dataColumn.Value = form.CodeEditor.Text;
                            dataColumn.Type = ((StiTypeWrapper)form.comboBoxType.SelectedItem).Type;
                            this.BuildDictionary();
                        }
                    }
                }
                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiDataParameter)
                {
                    StiDataParameter dataParameter = this.DictionaryControl.tvData.SelectedNode.Tag as StiDataParameter;
                    using (StiDataParameterEditForm form = new StiDataParameterEditForm(this.Designer.Report, true))
                    {
                        if (this.Designer != null)this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));

                        form.tbName.Text = dataParameter.Name;
                        form.CodeEditor.Text = dataParameter.Expression;

                        Type parType = ((StiSqlSource)dataParameter.DataSource).GetParameterTypesEnum();
                        Array array = Enum.GetValues(parType);
                        object[] objectArray = new object[array.Length];
                        array.CopyTo(objectArray, 0);
                        form.cbType.Items.AddRange(objectArray);
                        form.cbType.Sorted = true;

                        int index = 0;                        
                        foreach (object o in form.cbType.Items)
                        {
                            if ((int)o == dataParameter.Type)
                            {
                                form.cbType.SelectedIndex = index;
                                break;
                            }
                            index++;
                        }

                        form.ShowDialog();
                        if (form.DialogResult == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "DataParameterEdit"));

                            dataParameter.Name = form.tbName.Text;
                            dataParameter.Expression = form.CodeEditor.Text;
                            dataParameter.Type = (int)form.cbType.SelectedItem;

                            this.BuildDictionary();
                        }
                    }
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiDataColumn)
                {
                    var dataColumn = this.DictionaryControl.tvData.SelectedNode.Tag as StiDataColumn;
                    using (var form = new StiDataColumnEditForm(true, this.Designer.Report))
                    {
                        if (this.Designer != null) this.Designer.AddOwnedForm(form);
                        form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));
                        form.DataNameInSource = dataColumn.NameInSource;
                        form.DataName = dataColumn.Name;
                        form.DataAlias = dataColumn.Alias;
                        // A column type outside the standard list is added, so the box can still
                        // show and keep it.
                        var wrappers = StiTypeWrapper.GetTypeWrappers().ToList();
                        var index = wrappers.FindIndex(w =>
                            dataColumn.Type != null && w.Type.ToString() == dataColumn.Type.ToString() ||
                            dataColumn.Type == null && w.Type == typeof(object));
                        if (index == -1)
                        {
                            wrappers.Add(new StiTypeWrapper(dataColumn.Type));
                            index = wrappers.Count - 1;
                        }
                        form.AddTypeWrappers(wrappers.ToArray());
                        form.SetDataTypeIndex(index);

                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit"));

                            dataColumn.NameInSource = form.DataNameInSource;
                            dataColumn.Name = form.DataName;
                            dataColumn.Alias = form.DataAlias;
                            dataColumn.Type = form.DataType;
                            dataColumn.PrimaryKey = form.DataPrimaryKey;
                            this.BuildDictionary();
                        }
                    }
                }

                else if (this.DictionaryControl.tvData.SelectedNode.Tag is StiVariable)
                {
                    StiVariable dataColumn = this.DictionaryControl.tvData.SelectedNode.Tag as StiVariable;
                    // A variable with an empty Name is a category entry, so it gets the category
                    // dialog. Only named variables get the variable editor.
                    if (dataColumn.Name.Length > 0)
                    {
                        StiVariable var = (StiVariable)this.DictionaryControl.tvData.SelectedNode.Tag;
                        if (var.Name.Length > 0)
                        {
                            using (StiVariableEditForm form = new StiVariableEditForm(this.Designer.Report, var))
                            {
                                if (this.Designer != null)this.Designer.AddOwnedForm(form);
                                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));

                                Type type = var.Type;
                                // Any image subclass is shown as the generic Image type in the
                                // type list.
                                if (StiTypeFinder.FindType(type, typeof(Image))) type = typeof(Image);

                                form.tbVariableName.Text = var.Name;
                                form.tbVariableAlias.Text = var.Alias;          
                                form.cbType.Items.AddRange(StiType.GetTypes().Items);
                                form.cbType.Text = StiType.GetTypes()[type].Name;
                                
                                form.cbReadOnly.Checked = var.ReadOnly;
                                form.checkBoxFunction.Checked = var.Function;

                                if (var.Function)
                                {
                                    form.buttonEditExpression.Text = var.Value;
                                }
                                else
                                {
                                    bool datetime = type == typeof(DateTime);
                                    bool timespan = type == typeof(TimeSpan);

                                    if (type == typeof(DateTime?)) datetime = true;
                                    if (type == typeof(TimeSpan?)) timespan = true;

                                    if (datetime || timespan)
                                    {
                                        object varValue = var.ValueObject;
                                        if (varValue is DateTime || varValue is TimeSpan ||
                                            varValue is DateTime?|| varValue is TimeSpan?)
                                        {
                                            if (timespan)
                                            {
                                                // The picker holds a full DateTime, so a TimeSpan is
                                                // shown as today's date at that time of day.
                                                // Fractions of a second are dropped.
                                                DateTime date = DateTime.Now;
                                                TimeSpan time = (TimeSpan)varValue;
                                                date = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
                                                form.dateTimePickerDefaultValue.Value = date;
                                            }
                                            if (datetime) form.dateTimePickerDefaultValue.Value = (DateTime)varValue;
                                        }
                                        else
                                        {
                                            form.dateTimePickerDefaultValue.Value = DateTime.Now;
                                            form.checkBoxNotAssigned.Checked = true;
                                        }
                                    }
                                    else if (StiTypeFinder.FindType(var.Type, typeof(Image)))
                                    {
                                        form.pictureBox.Image = var.ValueObject as Image;
                                        form.cbType.Text = StiType.GetTypes()[typeof(Image)].Name;
                                    }
                                    else form.tbDefaultValue.Text = var.Value;
                                }
                                form.ShowDialog();

                                if (form.DialogResult == DialogResult.OK)
                                {
                                    this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "VariableEdit"));
                                    
                                    type = StiType.GetTypes()[form.cbType.Text].Type;
                                    var.Name = form.tbVariableName.Text;
                                    var.Alias = form.tbVariableAlias.Text;
                                    var.Type = type;
                                    var.ReadOnly = form.cbReadOnly.Checked;
                                    var.Function = form.checkBoxFunction.Checked;

                                    if (var.Function)
                                    {
                                        var.Value = form.buttonEditExpression.Text;
                                    }
                                    else
                                    {
                                        bool datetime = type == typeof(DateTime);
                                        bool timespan = type == typeof(TimeSpan);

                                        if (type == typeof(DateTime?)) datetime = true;
                                        if (type == typeof(TimeSpan?)) timespan = true;

                                        if (datetime || timespan)
                                        {
                                            if (form.checkBoxNotAssigned.Checked)
                                            {
                                                var.ValueObject = null;
                                            }
                                            else
                                            {
                                                if (datetime) var.ValueObject = form.dateTimePickerDefaultValue.Value;
                                                if (timespan) var.ValueObject = form.dateTimePickerDefaultValue.Value.TimeOfDay;
                                            }
                                        }
                                        else if (type == typeof(Image))
                                        {
                                            if (form.pictureBox.Image == null)
                                            {
                                                var.Type = typeof(Image);
                                                var.ValueObject = null;
                                            }
                                            else
                                            {
                                                var.Type = form.pictureBox.Image.GetType();
                                                var.ValueObject = form.pictureBox.Image;
                                            }
                                        } 
                                        else var.Value = form.tbDefaultValue.Text;
                                    }
                                    this.BuildDictionary();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The ampersand marks a menu accelerator in the localized text, so it is
                        // stripped for the undo caption.
                        this.Designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit").Replace("&", ""));
                        using (StiCategoryEditForm form = new StiCategoryEditForm())
                        {
                            if (this.Designer != null)this.Designer.AddOwnedForm(form);
                            form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CategoryEdit"));
                            form.tbCategoryName.Text = this.DictionaryControl.tvData.SelectedNode.Text;
                            string oldCategory = this.DictionaryControl.tvData.SelectedNode.Text;

                            form.ShowDialog();
                            if (form.DialogResult == DialogResult.OK)
                            {
                                // Renaming a category renames it on every variable in the old
                                // category.
                                this.Designer.Report.Dictionary.Variables.RenameCategory(oldCategory, form.tbCategoryName.Text);
                                this.DictionaryControl.tvData.SelectedNode.Text = form.tbCategoryName.Text;

                                this.BuildDictionary();

                                return;
                            }
                        }
                        if (this.Designer.UndoRedo != null && this.Designer.UndoRedo.CanUndo) this.Designer.UndoRedo.UndoStackPop();
                    }
                }
            }
        }

        #endregion

        #region Methods.Create
        private ButtonItem CreateItem(string image, EventHandler click)
        {
            var item = new StiButtonItemX
            {
                Image = string.IsNullOrEmpty(image) ? null : StiReportDesignImages.GetImage(image, StiImageSize.Small),
                ButtonStyle = eButtonStyle.ImageAndText
            };
            if (click != null)
                item.Click += click;

            return item;
        }

        private ButtonItem CreateCheckItem(bool isChecked, EventHandler checkedChanged)
        {
            var item = new StiButtonItemX
            {
                AutoCheckOnClick = true,
                Checked = isChecked
            };
            item.CheckedChanged += checkedChanged;
            return item;
        }

        private ButtonItem CreateToolButton(string image, EventHandler click)
        {
            var item = CreateItem(image, click);
            item.ButtonStyle = eButtonStyle.Default;
            return item;
        }

        /// <summary>
        /// The toolbar: New with the new items, Actions, Edit, Delete, Up, Down, the sort order
        /// and the settings (create field on double click, create label, use aliases, search and
        /// the auto synchronization).
        /// </summary>
        private void CreateToolbar()
        {
            this.toolBarMain = new Bar
            {
                AccessibleRole = AccessibleRole.ToolBar,
                Dock = DockStyle.Top,
                GrabHandleStyle = eGrabHandleStyle.None,
                PaddingTop = 2,
                PaddingRight = 2,
                PaddingBottom = 2,
                ItemSpacing = 1,
                CanHide = false,
                CanCustomize = false,
                Name = "toolBarDictionary"
            };

            this.itemConnectionNew = CreateItem("Dictionary.ConnectionNew", ItemConnectionNew_Click);
            this.itemConnectionNewFromResource = CreateItem("Dictionary.ConnectionNew", ItemConnectionNewFromResource_Click);
            this.itemDataTransformationNew = CreateItem("Dictionary.DataTransformationNew", ItemDataTransformationNew_Click);
            this.itemDbUserSourceNew = CreateItem("Dictionary.DataSourceNew", ItemDbUserSourceNew_Click);
            this.itemBusinessObjectNew = CreateItem("Dictionary.BusinessObjectNew", ItemBusinessObjectNew_Click);
            this.itemColumnNew = CreateItem("Dictionary.ColumnNew", ItemColumnNew_Click);
            this.itemCalcColumnNew = CreateItem("Dictionary.CalcColumnNew", ItemCalcColumnNew_Click);
            this.itemDataParameterNew = CreateItem("Dictionary.ParameterNew", ItemDataParameterNew_Click);
            this.itemRelationNew = CreateItem("Dictionary.RelationNew", ItemRelationNew_Click);
            this.itemDataSourcesNew = CreateItem("Dictionary.DataSourceNew", ItemDataSourcesNew_Click);
            this.itemRelationsImport = CreateItem("Dictionary.RelationImport", ItemRelationsImport_Click);
            this.itemCategoryNew = CreateItem("Dictionary.CategoryNew", ItemCategoryNew_Click);
            this.itemVariableNew = CreateItem("Dictionary.VariableNew", ItemVariableNew_Click);
            this.itemUserFunctionNew = CreateItem("Dictionary.FunctionNew", ItemUserFunctionNew_Click);
            this.itemResourceNew = CreateItem("Dictionary.ResourceNew", ItemResourceNew_Click);

            this.buttonNew = CreateToolButton("Dictionary.New", null);
            this.buttonNew.AutoExpandOnClick = true;
            this.buttonNew.SubItems.AddRange(new BaseItem[]
            {
                this.itemConnectionNew, this.itemConnectionNewFromResource, this.itemDataSourcesNew,
                this.itemDbUserSourceNew, this.itemDataTransformationNew, this.itemBusinessObjectNew,
                this.itemRelationNew, this.itemColumnNew, this.itemCalcColumnNew, this.itemDataParameterNew,
                this.itemCategoryNew, this.itemVariableNew, this.itemUserFunctionNew, this.itemResourceNew
            });
            this.itemConnectionNew.Visible = StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem;
            this.itemDataSourcesNew.Visible = StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            this.itemBusinessObjectNew.Visible = StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem;
            this.itemRelationNew.Visible = StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem;
            this.itemBusinessObjectNew.BeginGroup = true;
            this.itemColumnNew.BeginGroup = true;
            this.itemCategoryNew.BeginGroup = true;

            this.itemSynchronize = CreateItem("Dictionary.Synchronize", ItemSynchronize_Click);
            this.itemDataMonitor = CreateItem("Dictionary.DataMonitor", ItemDataMonitor_Click);
            this.itemViewData = CreateItem("Dictionary.ViewData", ItemViewData_Click);
            this.itemEmbedAllData = CreateItem("Dictionary.EmbedAllData", ItemEmbedAllData_Click);
            this.itemSaveResource = CreateItem("Dictionary.SaveResource", ItemSaveResource_Click);
            this.itemMakeThisRelationActive = CreateItem(null, ItemMakeThisRelationActive_Click);
            this.itemRelationsImport.BeginGroup = true;

            this.buttonActions = CreateToolButton("Dictionary.Actions", null);
            this.buttonActions.AutoExpandOnClick = true;
            this.buttonActions.SubItems.AddRange(new BaseItem[]
            {
                this.itemSynchronize, this.itemDataMonitor, this.itemViewData, this.itemEmbedAllData,
                this.itemSaveResource, this.itemMakeThisRelationActive, this.itemRelationsImport
            });

            this.buttonEdit = CreateToolButton("Edit", ButtonEdit_Click);
            this.buttonDelete = CreateToolButton("Remove", ButtonDelete_Click);
            this.buttonUp = CreateToolButton("MoveUp", ButtonUp_Click);
            this.buttonDown = CreateToolButton("MoveDown", ButtonDown_Click);
            this.buttonUp.BeginGroup = true;

            var sort = this.CurrentSort;
            this.itemSortNone = CreateItem(null, ItemSortNone_Click);
            this.itemSortAsc = CreateItem(null, ItemSortAsc_Click);
            this.itemSortDesc = CreateItem(null, ItemSortDesc_Click);
            this.itemSortNone.Checked = sort == StiDictionarySortOrder.None;
            this.itemSortAsc.Checked = sort == StiDictionarySortOrder.Asc;
            this.itemSortDesc.Checked = sort == StiDictionarySortOrder.Desc;

            this.buttonSort = CreateToolButton("Dictionary.Sort", null);
            this.buttonSort.AutoExpandOnClick = true;
            this.buttonSort.SubItems.AddRange(new BaseItem[] { this.itemSortNone, this.itemSortAsc, this.itemSortDesc });

            var autoSync = StiOptions.Dictionary.AutoSynchronize;
            this.itemAutoSyncNone = CreateItem(null, ItemAutoSyncNone_Click);
            this.itemAutoSyncIfDictionaryEmpty = CreateItem(null, ItemAutoSyncIfDictionaryEmpty_Click);
            this.itemAutoSyncAlways = CreateItem(null, ItemAutoSyncAlways_Click);
            this.itemAutoSyncNone.Checked = autoSync == StiAutoSynchronizeMode.None;
            this.itemAutoSyncIfDictionaryEmpty.Checked = autoSync == StiAutoSynchronizeMode.IfDictionaryEmpty;
            this.itemAutoSyncAlways.Checked = autoSync == StiAutoSynchronizeMode.Always;
            this.itemAutoSyncNone.BeginGroup = true;

            this.itemCreateField = CreateCheckItem(this.Designer.CreateFieldOnDoubleClick, ItemOption_CheckedChanged);
            this.itemCreateLabel = CreateCheckItem(this.Designer.CreateLabel, ItemOption_CheckedChanged);
            this.itemUseAliases = CreateCheckItem(this.Designer.UseAliases, ItemOption_CheckedChanged);
            this.itemSearch = CreateCheckItem(this.Designer.DictionarySearch, ItemOption_CheckedChanged);
            this.itemCreateField.Visible = this.ShowCreateFieldOnDoubleClick;
            this.itemCreateLabel.Visible = this.ShowCreateLabel;
            this.itemUseAliases.Visible = this.ShowUseAliases;

            this.buttonSettings = CreateToolButton("Dictionary.Settings", null);
            this.buttonSettings.AutoExpandOnClick = true;
            this.buttonSettings.SubItems.AddRange(new BaseItem[]
            {
                this.itemCreateField, this.itemCreateLabel, this.itemUseAliases, this.itemSearch,
                this.itemAutoSyncNone, this.itemAutoSyncIfDictionaryEmpty, this.itemAutoSyncAlways
            });

            this.toolBarMain.Items.AddRange(new BaseItem[]
            {
                this.buttonNew, this.buttonActions, this.buttonEdit, this.buttonDelete,
                this.buttonUp, this.buttonDown, this.buttonSort, this.buttonSettings
            });
        }
        #endregion

        #region Methods.Override
        public override void Localize()
        {
            base.Localize();

            if (this.toolBarMain == null)
                return;

            this.buttonNew.Tooltip = StiLocalization.Get("FormDictionaryDesigner", "NewItem");
            this.buttonActions.Tooltip = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            this.buttonEdit.Tooltip = StiLocalization.Get("MainMenu", "menuEditEdit");
            this.buttonDelete.Tooltip = StiLocalization.Get("MainMenu", "menuEditDelete");
            this.buttonUp.Tooltip = StiLocalization.Get("Buttons", "Up");
            this.buttonDown.Tooltip = StiLocalization.Get("Buttons", "Down");
            this.buttonSort.Tooltip = StiLocalization.Get("FormDictionaryDesigner", "SortItems");
            this.buttonSettings.Tooltip = StiLocalization.Get("FormOptions", "title");

            this.itemConnectionNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DatabaseNew");
            this.itemConnectionNewFromResource.Text = StiLocalization.Get("FormDictionaryDesigner", "NewConnectionFromResource");
            this.itemDataSourcesNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourcesNew");
            this.itemDbUserSourceNew.Text = StiLocalization.Get("Wizards", "NewUserSource");
            this.itemDataTransformationNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DataTransformationNew");
            this.itemBusinessObjectNew.Text = StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectNew");
            this.itemRelationNew.Text = StiLocalization.Get("FormDictionaryDesigner", "RelationNew");
            this.itemColumnNew.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
            this.itemCalcColumnNew.Text = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew");
            this.itemDataParameterNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
            this.itemCategoryNew.Text = StiLocalization.Get("FormDictionaryDesigner", "CategoryNew");
            this.itemVariableNew.Text = StiLocalization.Get("FormDictionaryDesigner", "VariableNew");
            this.itemUserFunctionNew.Text = StiLocalization.Get("MainMenu", "menuEditFunctionNew");
            this.itemResourceNew.Text = StiLocalization.Get("FormDictionaryDesigner", "ResourceNew");

            this.itemSynchronize.Text = StiLocalization.Get("FormDictionaryDesigner", "Synchronize");
            this.itemDataMonitor.Text = StiLocalization.Get("FormDictionaryDesigner", "DataMonitor");
            this.itemViewData.Text = StiLocalization.Get("FormDictionaryDesigner", "ViewData");
            this.itemEmbedAllData.Text = StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources");
            this.itemSaveResource.Text = StiLocalization.Get("Buttons", "Save");
            this.itemMakeThisRelationActive.Text = StiLocalization.Get("FormDictionaryDesigner", "MakeThisRelationActive");
            this.itemRelationsImport.Text = StiLocalization.Get("FormDictionaryDesigner", "RelationsImport");

            this.itemSortNone.Text = StiLocalization.Get("FormDictionaryDesigner", "SortNone");
            this.itemSortAsc.Text = StiLocalization.Get("FormDictionaryDesigner", "SortAsc");
            this.itemSortDesc.Text = StiLocalization.Get("FormDictionaryDesigner", "SortDesc");

            this.itemCreateField.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateField");
            this.itemCreateLabel.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateLabel");
            this.itemUseAliases.Text = StiLocalization.Get("FormDictionaryDesigner", "UseAliases");
            this.itemSearch.Text = StiLocalization.Get("FormDictionaryDesigner", "Search");
            this.itemAutoSyncNone.Text = StiLocalization.Get("FormDictionaryDesigner", "AutoSynchronizeNone");
            this.itemAutoSyncIfDictionaryEmpty.Text = StiLocalization.Get("FormDictionaryDesigner", "AutoSynchronizeIfEmpty");
            this.itemAutoSyncAlways.Text = StiLocalization.Get("FormDictionaryDesigner", "AutoSynchronizeAlways");

            this.controlNoData?.Localize();
            this.DictionaryControl?.Localize();
        }

        /// <summary>
        /// Hosts the toolbar, the dictionary control, the "no data" view and the drop area in the
        /// panel's container, and follows the designer's dictionary refreshes.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            this.DockingItem.Image = StiReportDesignImages.GetImage("Panels.Dictionary", StiImageSize.Small);

            CreateToolbar();

            this.DictionaryControl = new StiDictionaryControl
            {
                Dock = DockStyle.Fill,
                Designer = designer,
                NodesMemory = designer.NodesMemory,
                CanBuildDatabase = true,
                CanBuildParameters = true,
                CanDragDrop = true
            };
            this.DictionaryControl.tvData.AllowDrop = true;
            this.DictionaryControl.tvData.DoubleClick += TreeViewData_DoubleClick;
            this.DictionaryControl.tvData.KeyDown += TreeViewData_KeyDown;
            this.DictionaryControl.tvData.KeyPress += TreeViewData_KeyPress;
            this.DictionaryControl.tvData.AfterLabelEdit += TreeViewData_AfterLabelEdit;
            this.DictionaryControl.tvData.AfterSelect += TreeViewData_AfterSelect;
            this.DictionaryControl.tvData.NodeMouseClick += TreeViewData_NodeMouseClick;
            this.DictionaryControl.tvData.DragOver += TreeViewData_DragOver;
            this.DictionaryControl.tvData.DragEnter += TreeViewData_DragEnter;
            this.DictionaryControl.tvData.DragDrop += TreeViewData_DragDropAsync;

            this.contextMenu = CreateItem(null, null);
            this.contextMenu.PopupOpen += ContextMenu_PopupOpen;
            designer.ContextMenuBar.Items.Add(this.contextMenu);
            designer.ContextMenuBar.SetContextMenuEx(this.DictionaryControl.tvData, this.contextMenu);

            this.controlNoData = new StiDictionaryNoDataControl
            {
                Dock = DockStyle.Fill,
                Visible = false
            };
            this.controlNoData.NewConnectionClick += ItemConnectionNew_Click;
            this.controlNoData.ButtonShowMore.Click += ButtonShowMore_Click;

            this.controlDropFiles = new StiDictionaryDropFilesControl
            {
                Dock = DockStyle.Fill,
                Visible = false
            };

            this.panelContent = new Panel
            {
                Dock = DockStyle.Fill,
                AllowDrop = StiOptions.Designer.AllowUseDragDrop
            };
            this.panelContent.Controls.Add(this.DictionaryControl);
            this.panelContent.Controls.Add(this.controlNoData);
            this.panelContent.Controls.Add(this.controlDropFiles);
            this.panelContent.DragOver += TreeViewData_DragOver;
            this.panelContent.DragEnter += TreeViewData_DragEnter;
            this.panelContent.DragDrop += TreeViewData_DragDropAsync;
            this.panelContent.DragLeave += PanelContent_DragLeave;

            this.DockingContainer.Controls.Add(this.panelContent);
            this.DockingContainer.Controls.Add(this.toolBarMain);

            designer.RefreshDictionary += Designer_RefreshDictionary;

            Localize();
            DictionaryCheck();
        }

        public override void Dispose()
        {
            DisposeProgress();

            if (this.Designer != null)
                this.Designer.RefreshDictionary -= Designer_RefreshDictionary;

            DisposeComponent(this.DictionaryControl);
            DisposeComponent(this.controlNoData);
            DisposeComponent(this.controlDropFiles);
            DisposeComponent(this.panelContent);
            DisposeComponent(this.toolBarMain);

            this.DictionaryControl = null;
            this.controlNoData = null;
            this.controlDropFiles = null;
            this.panelContent = null;
            this.toolBarMain = null;

            base.Dispose();
        }
        #endregion
    }
}
