/*
 * Drives the report designer's Dictionary panel. Init builds the view, configures its tree, hooks
 * drop events on the root grid, registers this instance as the designer's DictionaryPanelService
 * and docks the view. Activate then wires the tree's mouse, selection and key handlers just once.
 * DictionaryCheck reads the selected tree node and sets which toolbar buttons, context-menu items
 * (ci…) and main-menu items (mi…) are visible or enabled. UpdateDictionaryEmptyState swaps the
 * tree for a "no data" overlay when the report's dictionary holds nothing. Init must run before
 * Activate, Localize or DictionaryCheck, because they all go through rootControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Report.Helpers;
using ObtaFen.Animation;

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Fields
        /// <summary>
        /// The panel's view, created in Init; nearly every member reaches buttons, menus and the
        /// tree through it, so it must exist before they run.
        /// </summary>
        internal StiDictionaryPanelServiceView rootControl;

        /// <summary>
        /// Set by the first Activate call; stops later Activate calls from wiring handlers twice
        /// and keeps Localize from touching the view before then.
        /// </summary>
        private bool isInit;

        private bool dragDropStart = false;
        private StiTreeViewItem dragNode = null;
        private Point startPoint = new Point();
        private Point oldCurrentPosition = new Point();

        private StiSimpleAdorner simpleAdorner = null;
        private StiMoveVariablesAdorner arrowAnimation = null;
        private StiTreeViewItem arrowAnimationItem = null;
        private StiDictionaryAdorner arrowDictionaryAnimation = null;

        private StiDictionaryDropFilesControl dropFilesControl;

        /// <summary>
        /// DictionaryCheck declares a local with this same name, so its reads and writes use the
        /// tree's current selection and not this field.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem selectedNode;

        #endregion

        #region Methods
        /// <summary>
        /// Recomputes every selection-dependent command state from the tree's current selection.
        /// Each section first sets a default and then narrows it. The restriction section at the
        /// end only keeps or lowers Edit, Delete, Up and Down, and it reads the states chosen
        /// earlier, so it has to stay last.
        /// </summary>
        internal void DictionaryCheck()
        {
            // Refreshes the empty-dictionary overlay first, so it matches the current dictionary
            // whatever the selection is.
            UpdateDictionaryEmptyState();

            #region LoadContextMenu
            // Null when nothing is selected; each later section handles that case and falls back
            // to disabled or collapsed.
            var selectedNode = (this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem);

            // Every "new" item starts visible. The column, calculated-column and data-parameter
            // items may be collapsed further down; the database, business-object, relation,
            // variable and function items stay visible here whatever is selected.
            this.rootControl.ciDatabaseNew.Visibility = Visibility.Visible;
            this.rootControl.ciBusinessObjectNew.Visibility = Visibility.Visible;
            this.rootControl.ciColumnNew.Visibility = Visibility.Visible;
            this.rootControl.ciCalcColumnNew.Visibility = Visibility.Visible;
            this.rootControl.ciRelationNew.Visibility = Visibility.Visible;
            this.rootControl.ciVariableNew.Visibility = Visibility.Visible;
            this.rootControl.ciFunctionNew.Visibility = Visibility.Visible;
            this.rootControl.ciDataParameterNew.Visibility = Visibility.Visible;

            this.rootControl.miDatabaseNew.Visibility = Visibility.Visible;
            this.rootControl.miBusinessObjectNew.Visibility = Visibility.Visible;
            this.rootControl.miColumnNew.Visibility = Visibility.Visible;
            this.rootControl.miCalcColumnNew.Visibility = Visibility.Visible;
            this.rootControl.miRelationNew.Visibility = Visibility.Visible;
            this.rootControl.miVariableNew.Visibility = Visibility.Visible;
            this.rootControl.miDataParameterNew.Visibility = Visibility.Visible;

            // An item whose IStiInherited.Inherited is true counts as read-only, which turns off
            // Properties, Duplicate, Delete and Edit for it.
            IStiInherited inheritedItem = null;
            if (selectedNode != null) inheritedItem = selectedNode.Tag as IStiInherited;
            bool isInheritedItem = inheritedItem != null && inheritedItem.Inherited;

            // Properties and Duplicate both need a node carrying a tag that is not inherited, so
            // category nodes with a null tag get neither.
            this.rootControl.ciProperties.IsEnabled = (selectedNode != null) && ((selectedNode.Tag != null) && !isInheritedItem);
            this.rootControl.ciDuplicate.IsEnabled = (selectedNode != null) && ((selectedNode.Tag != null) && !isInheritedItem);

            // Duplicate is offered only for variables, data sources, relations, PriviVel
            // connections and resources, each behind its own ShowDuplicateFor flag. Any other tag,
            // such as a data column, leaves it off even though ciDuplicate was enabled just above.
            if (this.rootControl.ciDuplicate.IsEnabled)
            {
                var tag = selectedNode?.Tag;

                if (tag is StiVariable && ShowDuplicateForVariable) SetDictionaryDuplicate(true);
                else if (tag is StiDataSource && ShowDuplicateForDataSource) SetDictionaryDuplicate(true);
                else if (tag is StiDataRelation && ShowDuplicateForDataRelation) SetDictionaryDuplicate(true);
                else if (tag is PriviVel && ShowDuplicateForDataConnection) SetDictionaryDuplicate(true);
                else if (tag is StiResource && ShowDuplicateForResource) SetDictionaryDuplicate(true);
                else SetDictionaryDuplicate(false);
            }
            else SetDictionaryDuplicate(false);


            // Narrows Properties to the listed tag types, each behind its StiOptions flag. Tags
            // outside the list, such as a user function or a resource, leave isShow false and so
            // disable Properties.
            if (this.rootControl.ciProperties.IsEnabled)
            {
                bool isShow = false;
                var tag = selectedNode?.Tag;

                if (tag is StiVariable)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForVariable) isShow = true;
                }
                else if (tag is StiDataSource)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataSource) isShow = true;
                }
                else if (tag is StiBusinessObject)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForBusinessObject) isShow = true;
                }
                else if (tag is StiDataColumn)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataColumn) isShow = true;
                }
                else if (tag is StiDataRelation)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataRelation) isShow = true;
                }
                else if (tag is StiDataParameter)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataParameter) isShow = true;
                }
                else if (tag is PriviVel)
                {
                    if (StiOptions.Designer.Panels.Dictionary.ShowPropertiesForDataConnection) isShow = true;
                }

                this.rootControl.ciProperties.IsEnabled = isShow;
            }

            #region Move Up/Down
            // Only data columns, data sources and variables can be moved up or down; every other
            // node disables both buttons.
            if (selectedNode != null && ((selectedNode.Tag is StiDataColumn) || (selectedNode.Tag is StiDataSource) || (selectedNode.Tag is StiVariable)))
            {
                var columnTag = selectedNode.Tag as StiDataColumn;
                var dataSourceTag = selectedNode.Tag as StiDataSource;
                // Cloud data sources and columns of cloud data sources cannot be reordered.
                if ((dataSourceTag != null) && (dataSourceTag.IsCloud))
                {
                    this.rootControl.buttonUp.IsEnabled = false;
                    this.rootControl.buttonDown.IsEnabled = false;
                }

                else if ((columnTag != null) && (columnTag.DataSource != null) && (columnTag.DataSource.IsCloud))
                {
                    this.rootControl.buttonUp.IsEnabled = false;
                    this.rootControl.buttonDown.IsEnabled = false;
                }

                else
                {
                    // For a column, counts the non-column children that come before the first
                    // column under the same parent, so the column can never move above them.
                    // Example: parent children [X, colA, colB] gives offset 1, so colA at index 1
                    // has Up off (1 > 1 is false) and Down on (1 < 2).
                    int itemOffset = 0;
                    if (columnTag != null)
                    {
                        foreach (StiTreeViewItem item in ((selectedNode.Parent as StiTreeViewItem)).Items)
                        {
                            if (item.Tag is StiDataColumn) break;
                            else itemOffset++;
                        }
                    }

                    // Manual moves work only while the tree is unsorted; any other sort order
                    // turns both buttons off.
                    if (CurrentSort == StiDictionarySortOrder.None)
                    {
                        // Up needs the node to sit below the offset; Down needs it not to be the
                        // parent's last child.
                        int index = (selectedNode.Parent as StiTreeViewItem).Items.IndexOf(selectedNode);
                        this.rootControl.buttonUp.IsEnabled = index > itemOffset;
                        this.rootControl.buttonDown.IsEnabled = index < (selectedNode.Parent as StiTreeViewItem).Items.Count - 1;
                    }

                    else
                    {
                        this.rootControl.buttonUp.IsEnabled = false;
                        this.rootControl.buttonDown.IsEnabled = false;
                    }
                }
            }
            else
            {
                this.rootControl.buttonUp.IsEnabled = false;
                this.rootControl.buttonDown.IsEnabled = false;
            }
            #endregion

            #region Delete
            if (selectedNode != null)
            {
                // Top-level nodes whose caption equals the localized "System Variables" or
                // "Aggregate Functions" text can never be deleted. The check compares captions, so
                // it depends on the tree being built from the same localization strings.
                if (this.rootControl.dictionaryControl.treeViewData.Items.Contains(selectedNode) &&
                    (StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("PropertyMain", "SystemVariables") ||
                    StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("PropertyMain", "AggregateFunctions"))
                    )
                {
                    SetDictionaryDelete(false);
                }
                else
                {
                    // isEnabled stays false unless a branch sets it. Typed items are deletable
                    // when not inherited, but cloud data sources, and columns whose data source is
                    // cloud or missing, stay non-deletable.
                    object tag = selectedNode.Tag;
                    bool isEnabled = false;

                    if (tag is StiVariable)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiUserFunction)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiDataSource)
                    {
                        StiDataSource dataSource = (StiDataSource)selectedNode.Tag;
                        if (!dataSource.IsCloud)
                        {
                            isEnabled = !isInheritedItem;
                        }
                    }
                    else if (selectedNode.Tag is StiBusinessObject)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiBusinessObjectCategory)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiDataColumn)
                    {
                        StiDataColumn dataColumn = (StiDataColumn)selectedNode.Tag;
                        if (dataColumn != null && dataColumn.DataSource != null && !dataColumn.DataSource.IsCloud)
                        {
                            isEnabled = !isInheritedItem;
                        }
                    }
                    else if (selectedNode.Tag is StiResource)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiDataRelation)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is StiDataParameter)
                    {
                        isEnabled = !isInheritedItem;
                    }
                    else if (selectedNode.Tag is PriviVel)
                    {
                        isEnabled = !isInheritedItem;
                    }

                    else if (StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("Report", "BusinessObjects"))
                        isEnabled = true;

                    else if (StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("PropertyMain", "DataSources"))
                        isEnabled = true;

                    else if (StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("PropertyMain", "Variables"))
                        isEnabled = true;

                    else if (tag is StiDictionaryControl.DataInfo)
                    {
                        if (((StiDictionaryControl.DataInfo)tag).IsDataSourcesCategory)
                            isEnabled = true;

                        if (((StiDictionaryControl.DataInfo)tag).IsCloud)
                            isEnabled = false;
                    }

                    SetDictionaryDelete(isEnabled);
                }
            }
            else
            {
                SetDictionaryDelete(false);
            }
            #endregion

            // Edit follows the delete rules for typed items, with no caption or DataInfo branches,
            // so category nodes are never editable. A resource additionally sets isResource for
            // the resource section.
            bool isEditEnabled = false;
            var editTag = selectedNode?.Tag;

            bool isResource = false;
            if (editTag is StiVariable)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiUserFunction)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiDataSource)
            {
                StiDataSource dataSource = (StiDataSource)editTag;
                if (!dataSource.IsCloud)
                {
                    isEditEnabled = !isInheritedItem;
                }
            }
            else if (editTag is StiBusinessObject)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiBusinessObjectCategory)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiDataColumn)
            {
                StiDataColumn dataColumn = (StiDataColumn)editTag;
                if (dataColumn != null && dataColumn.DataSource != null && !dataColumn.DataSource.IsCloud)
                {
                    isEditEnabled = !isInheritedItem;
                }
            }
            else if (editTag is StiDataRelation)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiDataParameter)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is PriviVel)
            {
                isEditEnabled = !isInheritedItem;
            }
            else if (editTag is StiResource)
            {
                isEditEnabled = !isInheritedItem;
                isResource = true;
            }

            SetDictionaryEdit(isEditEnabled);

            // "Make this relation active" is offered only for a relation that is not already
            // active.
            if (editTag != null && editTag is StiDataRelation)
                SetMakeThisRelationActive(!((StiDataRelation)editTag).Active);

            else
                SetMakeThisRelationActive(false);

            #region Resource
            // Save Resource appears only when a resource is selected.
            this.rootControl.ciSaveResource.Visibility = isResource ? Visibility.Visible : Visibility.Collapsed;
            if (isResource)
            {
                var resource = (StiResource)editTag;
                // For a resource type that can become a data source, both "new data source from
                // resource" items are shown with a header made from the localized menu text,
                // without its "...", plus the resource name. Example: "New Data Source..." with
                // resource Orders gives "New Data Source [Orders]".
                if (StiResourceTypeHelper.IsPossibleToConvertToDataSource(resource.Type))
                {
                    var iconName = StiResourceTypeHelper.GetDataSourceIconName(resource.Type);
                    var header = string.Format("{0} [{1}]",
                        StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty), resource.Name);
                    // The icon is looked up as "Resource" plus the type's icon name; a null icon
                    // name leaves the item without an icon.
                    var icon = iconName == null ? null : StiControlsWpfImages.Dictionary.GetByName("Resource" + iconName, StiImageSize.Small);

                    if (this.rootControl.ciDatabaseNewFromResource != null)
                    {
                        this.rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Visible;
                        this.rootControl.ciDatabaseNewFromResource.Header = header;
                        this.rootControl.ciDatabaseNewFromResource.Icon = icon;
                    }

                    if (this.rootControl.miDatabaseNewFromResource != null)
                    {
                        this.rootControl.miDatabaseNewFromResource.Visibility = Visibility.Visible;
                        this.rootControl.miDatabaseNewFromResource.Header = header;
                        this.rootControl.miDatabaseNewFromResource.Icon = icon;
                    }
                }
                else
                {
                    if (this.rootControl.ciDatabaseNewFromResource != null)
                        this.rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;

                    if (this.rootControl.miDatabaseNewFromResource != null)
                        this.rootControl.miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.rootControl.ciDatabaseNewFromResource != null)
                    this.rootControl.ciDatabaseNewFromResource.Visibility = Visibility.Collapsed;

                if (this.rootControl.miDatabaseNewFromResource != null)
                    this.rootControl.miDatabaseNewFromResource.Visibility = Visibility.Collapsed;
            }
            #endregion

            #region Column
            // New Column and New Calculated Column show for non-cloud data sources, business
            // objects, and columns unless the column's data source is cloud. A column with no data
            // source therefore shows them, although it cannot be edited or deleted above.
            object tagNew = null;
            if (selectedNode != null)
            {
                tagNew = selectedNode.Tag;
            }
            var col = Visibility.Collapsed;
            if (tagNew is StiDataSource)
            {
                StiDataSource dataSource = (StiDataSource)tagNew;
                if (!dataSource.IsCloud)
                {
                    col = Visibility.Visible;
                }
            }
            else if (tagNew is StiBusinessObject)
            {
                col = Visibility.Visible;
            }
            else if (tagNew is StiDataColumn)
            {
                StiDataColumn dataColumn = (StiDataColumn)tagNew;
                if (dataColumn != null && dataColumn.DataSource != null && dataColumn.DataSource.IsCloud)
                {
                    col = Visibility.Collapsed;
                }
                else
                {
                    col = Visibility.Visible;
                }
            }
            this.rootControl.miColumnNew.Visibility = col;
            this.rootControl.miCalcColumnNew.Visibility = col;

            this.rootControl.ciColumnNew.Visibility = col;
            this.rootControl.ciCalcColumnNew.Visibility = col;

            // DataParameter
            var parameter = Visibility.Collapsed;

            // Cloud sources and their columns are excluded first. SQL sources, columns, parameters
            // and the "Parameters" caption node then show New Data Parameter only when
            // GetSqlSource finds an SQL source for the node.
            if (tagNew is StiDataSource && ((StiDataSource)tagNew).IsCloud)
            {
                parameter = Visibility.Collapsed;
            }
            else if (tagNew is StiDataColumn && ((StiDataColumn)tagNew).DataSource != null && ((StiDataColumn)tagNew).DataSource.IsCloud)
            {
                parameter = Visibility.Collapsed;
            }

            else if (tagNew is StiSqlSource ||
                tagNew is StiDataColumn ||
                tagNew is StiDataParameter ||
                (selectedNode != null && StiTreeViewHelper.GetTextFromNode(selectedNode) == StiLocalization.Get("PropertyMain", "Parameters")))
            {
                var sqlSource = GetSqlSource(selectedNode);
                if (sqlSource != null)
                {
                    parameter = Visibility.Visible;
                }
            }

            this.rootControl.miDataParameterNew.Visibility = parameter;
            this.rootControl.ciDataParameterNew.Visibility = parameter;

            // ViewData
            var viewData = Visibility.Collapsed;

            // View Data and its separator show for any data source, cloud ones included, and for
            // business objects.
            if (tagNew is StiDataSource)
            {
                viewData = Visibility.Visible;
            }
            else if (tagNew is StiBusinessObject)
            {
                viewData = Visibility.Visible;
            }

            this.rootControl.ciViewData.Visibility = viewData;
            this.rootControl.separatorViewData.Visibility = viewData;
            #endregion
            #endregion

            #region Insert Text
            // Builds the dictionary name and StiDataType of the selection for the restriction
            // checks. A column is qualified by its owner, e.g. source Orders with column Id gives
            // "Orders.Id"; a column with neither owner leaves name null and skips the checks.
            if (selectedNode != null)
            {
                string name = null;
                var ID = StiDataType.Column;

                var dataColumn = (selectedNode.Tag as StiDataColumn);
                if (dataColumn != null)
                {
                    if (dataColumn.DataSource != null)
                    {
                        name = dataColumn.DataSource.Name + "." + dataColumn.Name;
                    }
                    else if (dataColumn.BusinessObject != null)
                    {
                        name = dataColumn.BusinessObject.Name + "." + dataColumn.Name;
                    }

                    ID = StiDataType.Column;
                }

                var dataSource = (selectedNode.Tag as StiDataSource);
                if (dataSource != null)
                {
                    name = dataSource.Name;
                    ID = StiDataType.DataSource;
                }

                var dataRelation = (selectedNode.Tag as StiDataRelation);
                if (dataRelation != null)
                {
                    name = dataRelation.Name;
                    ID = StiDataType.Relation;
                }

                var database = (selectedNode.Tag as PriviVel);
                if (database != null)
                {
                    name = database.Name;
                    ID = StiDataType.Database;
                }

                var variable = (selectedNode.Tag as StiVariable);
                if (variable != null)
                {
                    name = variable.Name;
                    ID = StiDataType.Variable;
                }

                if (name != null)
                {
                    // The restrictions are consulted only for commands already enabled above, so
                    // they can keep or remove a command but never turn one back on.
                    if (this.rootControl.buttonEdit.IsEnabled)
                    {
                        this.SetDictionaryEdit(Designer.Report.Dictionary.Restrictions.IsAllowEdit(name, ID));
                    }

                    if (this.rootControl.buttonDelete.IsEnabled)
                    {
                        this.SetDictionaryDelete(Designer.Report.Dictionary.Restrictions.IsAllowDelete(name, ID));
                    }

                    // Designer.DictionaryPanelService is this instance, registered in Init, so
                    // this reads the same CurrentSort as the move section.
                    if (Designer.DictionaryPanelService.CurrentSort == StiDictionarySortOrder.None)
                    {
                        var isAdd = Designer.Report.Dictionary.Restrictions.IsAllowMove(name, ID);
                        if (this.rootControl.buttonUp.IsEnabled)
                        {
                            this.rootControl.buttonUp.IsEnabled = isAdd;
                        }

                        if (this.rootControl.buttonDown.IsEnabled)
                        {
                            this.rootControl.buttonDown.IsEnabled = isAdd;
                        }
                    }
                    else
                    {
                        this.rootControl.buttonUp.IsEnabled = false;
                        this.rootControl.buttonDown.IsEnabled = false;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Starts true. CheckLockState sets it to true only for 0; any other value disables the
        /// whole toolbar and hides the edit context menu.
        /// </summary>
        internal bool LockState { get; private set; } = true;

        internal void CheckLockState(int value)
        {
            this.LockState = value == 0;
            this.rootControl.toolBar.IsEnabled = this.LockState;
            this.rootControl.contextMenuEdit.Visibility = LockState ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Properties
        public override Type ServiceType
        {
            get
            {
                return typeof(StiDictionaryPanelService);
            }
        }

        public override string ServiceName
        {
            get
            {
                // The panel title is taken from localization, so it follows the current UI
                // language.
                return StiLocalization.Get("Panels", "Dictionary");
            }
        }

        public override bool IsEnabled
        {
            get
            {
                // The panel is available only while the designer's ShowPanelDictionary flag is
                // set.
                return Designer.ShowPanelDictionary;
            }
        }

        public override Image Logo
        {
            get
            {
                return StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Dictionary(StiImageSize.Small));
            }
        }

        public StiDictionaryControl DictionaryControl
        {
            get
            {
                return rootControl.dictionaryControl;
            }
        }

        internal StiXmlDatabase MoveToResourceXmlDatabase { get; set; }

        /// <summary>
        /// Set to None by the constructor; under any other value DictionaryCheck disables Up and
        /// Down.
        /// </summary>
        internal StiDictionarySortOrder CurrentSort { get; set; }

        /// <summary>
        /// Starts true and gates the empty-dictionary overlay in UpdateDictionaryEmptyState.
        /// </summary>
        private bool isShowMore = true;
        #endregion

        #region Methods
        /// <summary>
        /// True when there is no designer or report; otherwise true only when all six listed
        /// dictionary collections are empty.
        /// </summary>
        public bool IsEmptyDictionary
        {
            get
            {
                if (Designer == null || Designer.Report == null)
                    return true;

                StiDictionary dict = Designer.Report.Dictionary;
                return dict.Variables.Count == 0
                    && dict.Databases.Count == 0
                    && dict.DataSources.Count == 0
                    && dict.BusinessObjects.Count == 0
                    && dict.Resources.Count == 0
                    && dict.UserFunctions.Count == 0;
            }
        }

        /// <summary>
        /// The base localization always runs. The view and the tree are re-localized and rebuilt
        /// only after Activate, which matters because DictionaryCheck compares node captions with
        /// localized strings.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (!isInit)
                return;

            rootControl?.Localize();
            rootControl?.dictionaryControl?.Build(Report, false);
        }

        /// <summary>
        /// Runs once. It wires the tree handlers, evaluates commands, subscribes to the designer's
        /// RefreshDictionary and forces an initial refresh. Localize is called last, after isInit
        /// is set, so it really rebuilds the view.
        /// </summary>
        public override void Activate()
        {
            if (isInit)
                return;

            isInit = true;
            rootControl.dictionaryControl.treeViewData.MouseDoubleClick += new MouseButtonEventHandler(tvDataMouseDoubleClick);
            rootControl.dictionaryControl.treeViewData.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(tvDataSelectedItemChanged);
            rootControl.dictionaryControl.treeViewData.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(OnTvDataPreviewMouseMove));
            rootControl.dictionaryControl.treeViewData.KeyDown += new KeyEventHandler(OnTvDataKeyDown);

            DictionaryCheck();

            // ToolBar and Menus
            Designer.RefreshDictionary += new RoutedEventHandler(OnRefreshDictionary);

            UpdateDictionaryEmptyState();
            OnRefreshDictionary(null, null);
            Localize();
        }

        /// <summary>
        /// Registering this instance on the designer comes before the view is built, and
        /// DictionaryCheck later reads sort state through that registration.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            designer.DictionaryPanelService = this;

            rootControl = new StiDictionaryPanelServiceView(this);

            // DesignerTreeView
            rootControl.dictionaryControl.Designer = designer;
            rootControl.dictionaryControl.BorderBrush = null;
            rootControl.dictionaryControl.NodesMemory = designer.WpfNodesMemory;
            rootControl.dictionaryControl.CanBuildDatabase = true;
            rootControl.dictionaryControl.CanBuildParameters = true;
            rootControl.dictionaryControl.CanDragDrop = true;

            // The drag handlers sit on the root grid, so they cover the whole panel, including the
            // empty-state overlay. The Preview events tunnel, so the grid sees them before its
            // child controls do.
            rootControl.gridRoot.AllowDrop = true;
            rootControl.gridRoot.PreviewDrop += new DragEventHandler(OnTvDataPreviewDrop);
            rootControl.gridRoot.PreviewDragOver += new DragEventHandler(OnTvDataPreviewDragOver);
            rootControl.gridRoot.DragEnter += new DragEventHandler(OnTvDataPreviewDragEnter);
            rootControl.gridRoot.DragLeave += new DragEventHandler(OnTvDataPreviewDragLeave);

            DockingItem.Body = rootControl;
        }

        public override void DoScaling()
        {
            base.DoScaling();
            rootControl?.DoScaling();
        }

        /// <summary>
        /// The overlay shows only for an empty dictionary of an existing report, with
        /// ShowConnectionNewMenuItem on and isShowMore true. The tree is then hidden with Opacity 0
        /// rather than collapsed; every other case restores Opacity 1 and collapses the overlay.
        /// </summary>
        internal void UpdateDictionaryEmptyState()
        {
            if (IsEmptyDictionary && Report != null)
            {
                if (StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem && this.isShowMore)
                {
                    this.rootControl.noDataControl.Visibility = Visibility.Visible;
                    this.rootControl.buttonShowMore.Visibility = Visibility.Visible;
                    this.rootControl.dictionaryControl.Opacity = 0;
                }
                else
                {
                    this.rootControl.noDataControl.Visibility = Visibility.Collapsed;
                    this.rootControl.buttonShowMore.Visibility = Visibility.Collapsed;
                    this.rootControl.dictionaryControl.Opacity = 1;
                }
            }
            else
            {
                this.rootControl.noDataControl.Visibility = Visibility.Collapsed;
                this.rootControl.buttonShowMore.Visibility = Visibility.Collapsed;
                this.rootControl.dictionaryControl.Opacity = 1;
            }
        }

        /// <summary>
        /// Treats a node as a variable category when its tag is a StiVariable with a null or empty
        /// name; any other tag returns false. The node itself must not be null.
        /// </summary>
        private bool IsCategoryVariable(StiTreeViewItem node)
        {
            var variable = node.Tag as StiVariable;
            if (variable == null) return false;

            if (string.IsNullOrEmpty(variable.Name)) return true;
            return false;
        }

        #endregion

        /// <summary>
        /// Starts unsorted, so manual reordering is possible until a sort order is chosen.
        /// </summary>
        public StiDictionaryPanelService()
        {
            CurrentSort = StiDictionarySortOrder.None;
        }
    }
}
