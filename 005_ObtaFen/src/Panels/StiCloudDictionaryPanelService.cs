/*
 * Hosts a report's dictionary tree inside a designer panel and keeps its toolbar buttons and its
 * context and main menu items in step with the selected node. Init builds the view and attaches
 * drag-and-drop handlers to its root grid. Activate runs once after that: it hooks the tree events
 * and the designer's RefreshDictionary event, then brings everything up to date. DictionaryCheck
 * recomputes button and menu state. It first resets the "new" items to visible and then narrows
 * them by the selected node's tag type, cloud flag, inheritance, sort order and the dictionary's
 * Restrictions. UpdateDictionaryEmptyState swaps the tree for a no-data view when the report's
 * dictionary holds nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using TreeView = Stimulsoft.Report.Wpf.ControlsV2.StiTreeView;
using TreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

namespace ObtaFen.Panels
{
    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService
    {
        #region FIelds.View
        /// <summary>
        /// Created in Init; every method that touches controls dereferences it, so Init must run
        /// before Activate, Localize's rebuild or DictionaryCheck.
        /// </summary>
        internal StiDictionaryPanelServiceView rootControl;
        #endregion

        #region Fields
        /// <summary>
        /// Set by the first Activate so handlers are attached only once; Localize skips rebuilding
        /// the tree until it is true.
        /// </summary>
        private bool isInit;
        private bool dragDropStart;
        private TreeViewItem dragNode;
        private Point startPoint;
        private Point oldCurrentPosition;
        private StiCloudSimpleAdorner simpleAdorner;
        private StiCloudMoveVariablesAdorner arrowAnimation;
        private TreeViewItem arrowAnimationItem;
        private StiCloudDictionaryAdorner arrowDictionaryAnimation;
        private StiCloudDictionaryDropFilesControl dropFilesControl;
        private TreeViewItem selectedNode;
        #endregion

        #region Methods
        /// <summary>
        /// Called on activation and whenever the selection may have changed. Blocks run in order
        /// and later ones overwrite earlier results: the "new" items are reset to visible, then
        /// Properties, Duplicate, Up/Down, Delete, Edit and the column and parameter items are set
        /// from the tag. Last, Restrictions can switch off Edit, Delete, Up and Down but never
        /// switch them on.
        /// </summary>
        internal void DictionaryCheck()
        {
            // Runs first so the no-data overlay matches the dictionary before button states are
            // computed.
            UpdateDictionaryEmptyState();
            var node = this.DictionaryControl.tvData.SelectedItem as TreeViewItem;

            // Reset the seven context-menu (ci) and main-menu (mi) "new" items to visible; only
            // the column, calc column and data parameter items are narrowed again further down.
            rootControl.ciDatabaseNew.Visibility = Visibility.Visible;
            rootControl.ciBusinessObjectNew.Visibility = Visibility.Visible;
            rootControl.ciColumnNew.Visibility = Visibility.Visible;
            rootControl.ciCalcColumnNew.Visibility = Visibility.Visible;
            rootControl.ciRelationNew.Visibility = Visibility.Visible;
            rootControl.ciVariableNew.Visibility = Visibility.Visible;
            rootControl.ciDataParameterNew.Visibility = Visibility.Visible;

            rootControl.miDatabaseNew.Visibility = Visibility.Visible;
            rootControl.miBusinessObjectNew.Visibility = Visibility.Visible;
            rootControl.miColumnNew.Visibility = Visibility.Visible;
            rootControl.miCalcColumnNew.Visibility = Visibility.Visible;
            rootControl.miRelationNew.Visibility = Visibility.Visible;
            rootControl.miVariableNew.Visibility = Visibility.Visible;
            rootControl.miDataParameterNew.Visibility = Visibility.Visible;

            // Stays null when nothing is selected or the tag does not implement IStiInherited, so
            // isInherited is then false.
            IStiInherited inheritedObj = null;
            if (node != null)
                inheritedObj = node.Tag as IStiInherited;

            bool isInherited = inheritedObj != null && inheritedObj.Inherited;

            // Category nodes without a tag and inherited items start with Properties and Duplicate
            // disabled; the blocks below only refine the enabled case.
            rootControl.ciProperties.IsEnabled = node != null && node.Tag != null && !isInherited;
            rootControl.ciDuplicate.IsEnabled = node != null && node.Tag != null && !isInherited;

            bool isShowProperties;

            // Duplicate is offered only for the five tag types whose ShowDuplicateFor flag is on;
            // every other case turns it off.
            if (rootControl.ciDuplicate.IsEnabled)
            {
                var tag = node?.Tag;

                if (tag is StiVariable && this.ShowDuplicateForVariable) SetDictionaryDuplicate(true);

                else if (tag is StiDataSource && this.ShowDuplicateForDataSource) SetDictionaryDuplicate(true);

                else if (tag is StiDataRelation && this.ShowDuplicateForDataRelation) SetDictionaryDuplicate(true);

                else if (tag is PriviVel && this.ShowDuplicateForDataConnection) SetDictionaryDuplicate(true);

                else if (tag is StiResource && this.ShowDuplicateForResource) SetDictionaryDuplicate(true);

                else SetDictionaryDuplicate(false);

            }
            else
            {
                SetDictionaryDuplicate(false);
            }

            // Narrows Properties to tag types whose StiOptions flag is set; tags not listed here,
            // such as StiResource or StiBusinessObjectCategory, end up disabled.
            if (rootControl.ciProperties.IsEnabled)
            {
                isShowProperties = false;

                var tag = node != null ? node.Tag : null;

                if (tag is StiVariable)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable) isShowProperties = true;
                }
                else if (tag is StiDataSource)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource) isShowProperties = true;
                }
                else if (tag is StiBusinessObject)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject) isShowProperties = true;
                }
                else if (tag is StiDataColumn)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn) isShowProperties = true;
                }
                else if (tag is StiDataRelation)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation) isShowProperties = true;
                }
                else if (tag is StiDataParameter)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter) isShowProperties = true;
                }
                else if (tag is PriviVel)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection) isShowProperties = true;
                }
                rootControl.ciProperties.IsEnabled = isShowProperties;
            }

            // Only columns, data sources and variables can be moved up or down; everything else,
            // including no selection, disables both buttons.
            if (node != null && (node.Tag is StiDataColumn || node.Tag is StiDataSource || node.Tag is StiVariable))
            {
                var dataColumn = node.Tag as StiDataColumn;
                var dataSource = node.Tag as StiDataSource;

                // Cloud data sources and the columns of cloud data sources cannot be reordered.
                if (dataSource != null && dataSource.IsCloud)
                {
                    rootControl.buttonUp.IsEnabled = false;
                    rootControl.buttonDown.IsEnabled = false;
                }
                else if (dataColumn != null && dataColumn.DataSource != null && dataColumn.DataSource.IsCloud)
                {
                    rootControl.buttonUp.IsEnabled = false;
                    rootControl.buttonDown.IsEnabled = false;
                }
                else
                {
                    // Counts the siblings before the first column so a column cannot move above
                    // them. Example: parent items [p1, p2, colA, colB] gives firstIndexColumn 2,
                    // so colA at index 2 has Up off and Down on (2 < 3). For data sources and
                    // variables it stays 0.
                    var firstIndexColumn = 0;
                    if (dataColumn != null)
                    {
                        foreach (TreeViewItem item in ((TreeViewItem)node.Parent).Items)
                        {
                            if (item.Tag is StiDataColumn) break;
                            firstIndexColumn++;
                        }
                    }

                    // Reordering only makes sense in unsorted order; any sort mode disables both
                    // buttons.
                    if (this.CurrentSort == StiDictionarySortOrder.None)
                    {
                        var index = ((TreeViewItem)node.Parent).Items.IndexOf(node);
                        rootControl.buttonUp.IsEnabled = index > firstIndexColumn;
                        rootControl.buttonDown.IsEnabled = index < ((TreeViewItem)node.Parent).Items.Count - 1;
                    }
                    else
                    {
                        rootControl.buttonUp.IsEnabled = false;
                        rootControl.buttonDown.IsEnabled = false;
                    }
                }
            }
            else
            {
                rootControl.buttonUp.IsEnabled = false;
                rootControl.buttonDown.IsEnabled = false;
            }

            // Delete
            if (node != null)
            {
                // A top-level node whose header equals the localized System Variables or Aggregate
                // Functions text is never deletable. Other top-level nodes and all nested nodes go
                // on to the type check.
                bool isDelete = false;
                if (this.DictionaryControl.tvData.Items.Contains(node))
                {
                    if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "SystemVariables") ||
                        StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "AggregateFunctions"))
                        SetDictionaryDelete(false);
                    else
                        isDelete = true;
                }
                else
                    isDelete = true;

                if (isDelete)
                {
                    // isShowProperties is reused as the delete flag. Non-inherited tags of the
                    // listed types are deletable, except cloud data sources and columns of cloud
                    // sources; a column with no DataSource stays not deletable. The Business
                    // Objects, Data Sources and Variables headers, matched by localized text, are
                    // deletable without an inheritance check.
                    object tag = node.Tag;

                    isShowProperties = false;
                    if (tag is StiVariable)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is StiDataSource)
                    {
                        var dataSource = (StiDataSource)tag;
                        if (!dataSource.IsCloud) isShowProperties = !isInherited;
                    }
                    else if (tag is StiBusinessObject)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is StiBusinessObjectCategory)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is StiDataColumn)
                    {
                        var column = (StiDataColumn)tag;
                        if (column != null 
                            && column.DataSource != null 
                            && !column.DataSource.IsCloud) isShowProperties = !isInherited;
                    }
                    else if (tag is StiResource)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is StiDataRelation)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is StiDataParameter)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (tag is PriviVel)
                    {
                        isShowProperties = !isInherited;
                    }
                    else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("Report", "BusinessObjects"))
                    {
                        isShowProperties = true;
                    }
                    else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "DataSources"))
                    {
                        isShowProperties = true;
                    }
                    else if (StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Variables"))
                    {
                        isShowProperties = true;
                    }
                    else if (tag is StiCloudDictionaryControl.DataInfo)
                    {
                        // A DataInfo tag is deletable when it is the data sources category, but
                        // IsCloud is checked second and so wins.
                        var info = (StiCloudDictionaryControl.DataInfo)tag;
                        if (info.IsDataSourcesCategory) isShowProperties = true;

                        if (info.IsCloud) isShowProperties = false;
                    }
                    SetDictionaryDelete(isShowProperties);
                }
            }
            else
            {
                SetDictionaryDelete(false);
            }

            // Edit
            isShowProperties = false;
            // Edit uses the same type rules as Delete without the header-text and DataInfo cases;
            // a resource also sets isResource, which drives the save and convert items below.
            var tagValue = node?.Tag;
            var isResource = false;

            if (tagValue is StiVariable)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is StiDataSource)
            {
                var dataSource = (StiDataSource)tagValue;
                if (!dataSource.IsCloud) isShowProperties = !isInherited;
            }
            else if (tagValue is StiBusinessObject)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is StiBusinessObjectCategory)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is StiDataColumn)
            {
                var column = (StiDataColumn)tagValue;
                if (column != null 
                    && column.DataSource != null 
                    && !column.DataSource.IsCloud) isShowProperties = !isInherited;
            }
            else if (tagValue is StiDataRelation)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is StiDataParameter)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is PriviVel)
            {
                isShowProperties = !isInherited;
            }
            else if (tagValue is StiResource)
            {
                isShowProperties = !isInherited;
                isResource = true;
            }
            SetDictionaryEdit(isShowProperties);

            // The make-active item appears only for a relation that is currently inactive.
            if (tagValue != null && tagValue is StiDataRelation)
                SetMakeThisRelationActive(!((StiDataRelation)tagValue).Active);
            else
                SetMakeThisRelationActive(false);

            rootControl.ciSaveResource.Visibility = isResource ? Visibility.Visible : Visibility.Collapsed;

            // For a resource whose type can become a data source, both "new data source from
            // resource" items are shown with a built header. Example: localized text "New Data
            // Source..." and a resource named Orders give "New Data Source [Orders]". The icon is
            // looked up as "Resource" plus the icon name, or left null when there is none. Each
            // item is touched only when it is not null.
            if (isResource)
            {
                var resource = (StiResource)tagValue;
                if (StiResourceTypeHelper.IsPossibleToConvertToDataSource(resource.Type))
                {
                    var iconName = StiResourceTypeHelper.GetDataSourceIconName(resource.Type);
                    var header = $"{StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty)} [{resource.Name}]"; 
                    var image = iconName == null ? null : StiDesignerWpfImages.Resource16.GetByName("Resource" + iconName);
                    
                    if (rootControl.ciDatabaseNewFromResource != null)
                    {
                        rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Visible;
                        rootControl.ciDatabaseNewFromResource.Header = header;
                        rootControl.ciDatabaseNewFromResource.Icon = image;
                    }

                    if (rootControl.miDatabaseNewFromResource != null)
                    {
                        rootControl.miDatabaseNewFromResource.Visibility = Visibility.Visible;
                        rootControl.miDatabaseNewFromResource.Header = header;
                        rootControl.miDatabaseNewFromResource.Icon = image;
                    }
                }
                else
                {
                    if (rootControl.ciDatabaseNewFromResource != null) rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                    if (rootControl.miDatabaseNewFromResource != null) rootControl.miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (rootControl.ciDatabaseNewFromResource != null) rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                if (rootControl.miDatabaseNewFromResource != null) rootControl.miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
            }


            object nodeTag = null;
            if (node != null) 
                nodeTag = node.Tag;

            // The column and calc column items are shown only for non-cloud data sources, business
            // objects, and columns whose data source is not cloud or is null. This overrides the
            // visible reset at the top.
            Visibility visibility = Visibility.Collapsed;
            if (nodeTag is StiDataSource)
            {
                var datasource = (StiDataSource)nodeTag;
                if (!datasource.IsCloud) visibility = Visibility.Visible;
            }
            else if (nodeTag is StiBusinessObject)
            {
                visibility = Visibility.Visible;
            }
            else if (nodeTag is StiDataColumn)
            {
                var column = (StiDataColumn)nodeTag;
                if (column != null && column.DataSource != null && column.DataSource.IsCloud)
                    visibility = Visibility.Collapsed;
                else
                    visibility = Visibility.Visible;
            }
            
            rootControl.miColumnNew.Visibility = visibility;
            rootControl.miCalcColumnNew.Visibility = visibility;
            rootControl.ciColumnNew.Visibility = visibility;
            rootControl.ciCalcColumnNew.Visibility = visibility;


            // The first two branches keep the parameter items hidden for cloud sources and their
            // columns before the StiSqlSource test can run. Otherwise a SQL source, column,
            // parameter or the localized Parameters header shows them only when GetSqlSource finds
            // a SQL source for the node.
            visibility = Visibility.Collapsed;
            if (nodeTag is StiDataSource && ((StiDataSource)nodeTag).IsCloud)
            {
                visibility = Visibility.Collapsed;
            }
            else if (nodeTag is StiDataColumn && ((StiDataColumn)nodeTag).DataSource != null && ((StiDataColumn)nodeTag).DataSource.IsCloud)
            {
                visibility = Visibility.Collapsed;
            }
            else if (nodeTag is StiSqlSource || nodeTag is StiDataColumn || nodeTag is StiDataParameter || 
                (node != null && StiTreeViewHelper.GetTextFromNode(node) == StiLocalization.Get("PropertyMain", "Parameters")))
            {
                var sqlSource = GetSqlSource(node);
                if (sqlSource != null)
                    visibility = Visibility.Visible;
            }
            rootControl.miDataParameterNew.Visibility = visibility;
            rootControl.ciDataParameterNew.Visibility = visibility;


            // View Data and its separator appear for any data source, cloud ones included, and for
            // business objects.
            visibility = Visibility.Collapsed;
            if (nodeTag is StiDataSource)
            {
                visibility = Visibility.Visible;
            }
            else if (nodeTag is StiBusinessObject)
            {
                visibility = Visibility.Visible;
            }
            rootControl.ciViewData.Visibility = visibility;
            rootControl.separatorViewData.Visibility = visibility;

            // Maps the tag to a name and StiDataType for the Restrictions lookup. Example: column
            // Id of data source Orders gives "Orders.Id" with Column, and a PriviVel tag gives its
            // Name with Database. Tags of other types, or a column with neither owner, leave name
            // null and skip this block.
            if (node != null)
            {
                string name = null;
                StiDataType dataType = StiDataType.Column;

                var column = node.Tag as StiDataColumn;
                if (column != null)
                {
                    if (column.DataSource != null)
                        name = column.DataSource.Name + "." + column.Name;
                    else if (column.BusinessObject != null)
                        name = column.BusinessObject.Name + "." + column.Name;
                    dataType = StiDataType.Column;
                }
                var dataSource = node.Tag as StiDataSource;
                if (dataSource != null)
                {
                    name = dataSource.Name;
                    dataType = StiDataType.DataSource;
                }
                var relation = node.Tag as StiDataRelation;
                if (relation != null)
                {
                    name = relation.Name;
                    dataType = StiDataType.Relation;
                }
                var database = node.Tag as PriviVel;
                if (database != null)
                {
                    name = database.Name;
                    dataType = StiDataType.Database;
                }
                var variable = node.Tag as StiVariable;
                if (variable != null)
                {
                    name = variable.Name;
                    dataType = StiDataType.Variable;
                }

                if (name != null)
                {
                    // Edit and Delete are re-checked only when their buttons are currently
                    // enabled, so a restriction can disable them but never re-enable a button
                    // turned off above.
                    if (rootControl.buttonEdit.IsEnabled)
                        SetDictionaryEdit(this.Designer.Report.Dictionary.Restrictions.IsAllowEdit(name, dataType));

                    if (rootControl.buttonDelete.IsEnabled)
                        SetDictionaryDelete(this.Designer.Report.Dictionary.Restrictions.IsAllowDelete(name, dataType));

                    // Reads the sort order through the designer's DictionaryPanelService, which
                    // Init set to this instance; a sorted tree forces both move buttons off.
                    if (this.Designer.DictionaryPanelService.CurrentSort == StiDictionarySortOrder.None)
                    {
                        var moveEnabled = this.Designer.Report.Dictionary.Restrictions.IsAllowMove(name, dataType);

                        if (rootControl.buttonUp.IsEnabled)
                            rootControl.buttonUp.IsEnabled = moveEnabled;

                        if (rootControl.buttonDown.IsEnabled)
                            rootControl.buttonDown.IsEnabled = moveEnabled;

                    }
                    else
                    {
                        rootControl.buttonUp.IsEnabled = false;
                        rootControl.buttonDown.IsEnabled = false;
                    }
                }
            }

        }

        /// <summary>
        /// Zero means unlocked: the toolbar is enabled and the edit context menu shown. Any other
        /// value disables the toolbar and collapses that menu.
        /// </summary>
        internal void CheckLockState(int value)
        {
            LockState = value == 0;

            rootControl.toolBar.IsEnabled = this.LockState;
            rootControl.contextMenuEdit.Visibility = this.LockState ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starts true, so the toolbar is usable until CheckLockState receives a nonzero value.
        /// </summary>
        internal bool LockState { get; private set; } = true;
        #endregion

        #region Fields
        /// <summary>
        /// While true, an empty dictionary shows the no-data overlay and Show More button instead
        /// of the tree.
        /// </summary>
        private bool isShowMore = true;
        #endregion

        #region Methods
        public StiCloudDictionaryPanelService()
        {
            // Starts unsorted, so the move buttons can be enabled from the first DictionaryCheck.
            this.CurrentSort = StiDictionarySortOrder.None;
        }
        #endregion

        #region override
        public override string ServiceName => StiLocalization.Get("Panels", "Dictionary");

        public override bool IsEnabled => this.Designer.ShowPanelDictionary;

        public override System.Windows.Controls.Image Logo => StiDesignerWpfImages.Panels.Dictionary().ToDesignerImage();


        /// <summary>
        /// Shortcut to the tree control inside the view; only valid after Init has created
        /// rootControl.
        /// </summary>
        public StiCloudDictionaryControl DictionaryControl => rootControl.dictionaryControl;



        internal StiXmlDatabase MoveToResourceXmlDatabase { get; set; }

        internal StiDictionarySortOrder CurrentSort { get; set; }

        /// <summary>
        /// Treats a missing designer or report as empty. Otherwise the dictionary is empty only
        /// when variables, databases, data sources, business objects and resources all have zero
        /// entries; relations are not counted.
        /// </summary>
        public bool IsEmptyDictionary
        {
            get
            {
                if (this.Designer == null || this.Designer.Report == null)
                    return true;

                StiDictionary dictionary = this.Designer.Report.Dictionary;
                return dictionary.Variables.Count == 0 &&
                    dictionary.Databases.Count == 0 &&
                    dictionary.DataSources.Count == 0 &&
                    dictionary.BusinessObjects.Count == 0 &&    
                    dictionary.Resources.Count == 0;
            }
        }

        /// <summary>
        /// Base localization always runs, but the view and tree are rebuilt only after Activate.
        /// Rebuilding matters because DictionaryCheck matches category nodes by comparing header
        /// text with the current StiLocalization strings.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (!isInit)
                return;

            rootControl?.Localize();
            rootControl?.dictionaryControl?.Build(this.Report, false);
        }

        /// <summary>
        /// Order matters: handlers are attached, then state is checked, then RefreshDictionary is
        /// subscribed. OnRefreshDictionary is then invoked directly with null arguments to sync at
        /// once. Localize runs last and now rebuilds the tree, because isInit is already true.
        /// </summary>
        public override void Activate()
        {
            if (isInit) return;
            isInit = true;

            rootControl.dictionaryControl.tvData.MouseDoubleClick += tvDataMouseDoubleClick;
            rootControl.dictionaryControl.tvData.SelectedItemChanged += tvDataSelectedItemChanged;

            rootControl.dictionaryControl.tvData.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(OnTvDataPreviewMouseMove), false);
            rootControl.dictionaryControl.tvData.KeyDown += OnTvDataKeyDown;

            DictionaryCheck();

            this.Designer.RefreshDictionary += OnRefreshDictionary;

            UpdateDictionaryEmptyState();

            OnRefreshDictionary(null, null);

            Localize();
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            // Registers this instance with the designer, which DictionaryCheck later reads back
            // for CurrentSort.
            designer.DictionaryPanelService = this;

            rootControl = new StiDictionaryPanelServiceView(this);
            rootControl.dictionaryControl.Designer = designer;
            rootControl.dictionaryControl.BorderBrush = null;
            rootControl.dictionaryControl.NodesMemory = designer.WpfNodesMemory;

            rootControl.dictionaryControl.CanBuildDatabase = true;
            rootControl.dictionaryControl.CanBuildParameters = true;

            rootControl.dictionaryControl.CanDragDrop = true;
            rootControl.gridRoot.AllowDrop = true;

            // Drag handlers sit on the root grid rather than the tree. The Preview variants
            // tunnel, so they run before child elements handle the drop or drag-over.
            rootControl.gridRoot.PreviewDrop += OnTvDataPreviewDrop;
            rootControl.gridRoot.PreviewDragOver += OnTvDataPreviewDragOver;
            rootControl.gridRoot.DragEnter += OnTvDataPreviewDragEnter;
            rootControl.gridRoot.DragLeave += OnTvDataPreviewDragLeave;

            // Places the view in the docking item; without this the panel shows nothing.
            this.DockingItem.Body = rootControl;
        }

        /// <summary>
        /// Shows the no-data overlay only when a report exists, its dictionary is empty, the
        /// ShowConnectionNewMenuItem option is on and isShowMore is true. Opacity 0 hides the tree
        /// without collapsing it; every other case restores the tree and hides the overlay.
        /// </summary>
        internal void UpdateDictionaryEmptyState()
        {
            if (IsEmptyDictionary && this.Report != null)
            {
                if (StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem && isShowMore)
                {
                    rootControl.noDataControl.Visibility = Visibility.Visible;
                    rootControl.buttonShowMore.Visibility = Visibility.Visible;
                    rootControl.dictionaryControl.Opacity = 0;
                }
                else
                {
                    rootControl.noDataControl.Visibility = Visibility.Collapsed;
                    rootControl.buttonShowMore.Visibility = Visibility.Collapsed;
                    rootControl.dictionaryControl.Opacity = 1;
                }
            }
            else
            {
                rootControl.noDataControl.Visibility = Visibility.Collapsed;
                rootControl.buttonShowMore.Visibility = Visibility.Collapsed;
                rootControl.dictionaryControl.Opacity = 1;
            }
        }

        /// <summary>
        /// A variable with a null or empty name counts as a category node; any other tag returns
        /// false. node itself must not be null, since its Tag is read directly.
        /// </summary>
        private bool IsCategoryVariable(TreeViewItem node)
        {
            var variable = node.Tag as StiVariable;
            if (variable == null) return false;
            if (string.IsNullOrEmpty(variable.Name)) return true;
            return false;
        }
        #endregion
    }
}
