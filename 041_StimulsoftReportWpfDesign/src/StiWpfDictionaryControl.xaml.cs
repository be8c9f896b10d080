/*
 * Builds a WPF tree (tvData) for the report designer that shows a report dictionary: data sources
 * grouped under their database or data-store name, business objects, variables, system variables,
 * functions, resources, text formats and HTML tags. Build clears the tree and adds each category
 * root, most of them holding a single StiEmptyTreeViewItem placeholder, so their children are
 * created only when the user first expands them. The Expanded routed-event handler dispatches on a
 * root's InternalTag string to the matching Expanded* method, or hands data-object nodes to a
 * shared StiWpfDataBuilderEx. The Collapsed handler puts the placeholder back on data-source and
 * business-object branches so they are rebuilt on the next expansion. Selecting a function or
 * system-variable node writes its signature and description into the information box. Build must
 * run before data or business-object nodes are expanded, because it sets Designer and creates the
 * data builder.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Colors = System.Windows.Media.Colors;
using Point = System.Windows.Point;
using Stimulsoft.Report.CrossTab; 
using Node = Stimulsoft.Controls.Wpf.Node;
using Nodes = Stimulsoft.Controls.Wpf.Nodes;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiWpfDictionaryControl : UserControl, IStiWpfDictionaryControl
    {
        #region IStiWpfDictionaryControl

        private bool simpleDragDrop;
        /// <summary>
        /// Gets or sets a value which indicates that simple drag-and-drop is used.
        /// </summary>
        public bool SimpleDragDrop
        {
            get
            {
                return simpleDragDrop;
            }
            set
            {
                simpleDragDrop = value;
            }
        }

        private bool addParentheses = true;
        /// <summary>
        /// Gets or sets a value which indicates that parentheses must be added.
        /// </summary>
        public bool AddParentheses
        {
            get
            {
                return addParentheses;
            }
            set
            {
                addParentheses = value;
            }
        }

        private bool canDragDropDataSource = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiDataSource.
        /// </summary>
        public bool CanDragDropDataSource
        {
            get
            {
                return canDragDropDataSource;
            }
            set
            {
                canDragDropDataSource = value;
            }
        }

        private bool canDragDropDataColumn = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiDataColumn.
        /// </summary>
        public bool CanDragDropDataColumn
        {
            get
            {
                return canDragDropDataColumn;
            }
            set
            {
                canDragDropDataColumn = value;
            }
        }

        private bool canDragDropBusinessObjectColumn = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiBusinessObjectColumn.
        /// </summary>
        public bool CanDragDropBusinessObjectColumn
        {
            get
            {
                return canDragDropBusinessObjectColumn;
            }
            set
            {
                canDragDropBusinessObjectColumn = value;
            }
        }

        private bool canDragDropTextFormat = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiFormatService.
        /// </summary>
        public bool CanDragDropTextFormat
        {
            get
            {
                return canDragDropTextFormat;
            }
            set
            {
                canDragDropTextFormat = value;
            }
        }

        /// <summary>
        /// Unlike most of the drag-and-drop switches above, this one defaults to false.
        /// </summary>
        private bool canDragDropHtmlTags;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop Html tags.
        /// </summary>
        public bool CanDragDropHtmlTags
        {
            get
            {
                return canDragDropHtmlTags;
            }
            set
            {
                canDragDropHtmlTags = value;
            }
        }

        private bool canDragDropProperty = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type PropertyInfo.
        /// </summary>
        public bool CanDragDropProperty
        {
            get
            {
                return canDragDropProperty;
            }
            set
            {
                canDragDropProperty = value;
            }
        }

        private bool canDragDropVariable = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop variables.
        /// </summary>
        public bool CanDragDropVariable
        {
            get
            {
                return canDragDropVariable;
            }
            set
            {
                canDragDropVariable = value;
            }
        }

        private bool canDragDropResource = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop resources.
        /// </summary>
        public bool CanDragDropResource
        {
            get
            {
                return canDragDropResource;
            }
            set
            {
                canDragDropResource = value;
            }
        }

        private bool canDragDropFunction = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiFunction.
        /// </summary>
        public bool CanDragDropFunction
        {
            get
            {
                return canDragDropFunction;
            }
            set
            {
                canDragDropFunction = value;
            }
        }

        private bool canDragDropTotals = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiTotalFunctionInfo.
        /// </summary>
        public bool CanDragDropTotals
        {
            get
            {
                return canDragDropTotals;
            }
            set
            {
                canDragDropTotals = value;
            }
        }

        private bool canDragDropDataParameter = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects of type StiParameter.
        /// </summary>
        public bool CanDragDropDataParameter
        {
            get
            {
                return canDragDropDataParameter;
            }
            set
            {
                canDragDropDataParameter = value;
            }
        }


        private bool canBuildTotals = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to build tree with node 'Totals'.
        /// </summary>
        public bool CanBuildTotals
        {
            get
            {
                return canBuildTotals;
            }
            set
            {
                canBuildTotals = value;
            }
        }

        /// <summary>
        /// Defaults to true. BuildFormats checks it, so setting it to false before Build leaves the
        /// Format root out of the rebuilt tree.
        /// </summary>
        private bool canBuildFormats = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to build tree with node 'Formats'.
        /// </summary>
        public bool CanBuildFormats
        {
            get
            {
                return canBuildFormats;
            }
            set
            {
                canBuildFormats = value;
            }
        }

        /// <summary>
        /// Defaults to true. BuildHtmlTags checks it, so setting it to false before Build leaves
        /// the HtmlTags root out of the rebuilt tree.
        /// </summary>
        private bool canBuildHtmlTags = true;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to build tree with node 'HtmlTags'.
        /// </summary>
        public bool CanBuildHtmlTags
        {
            get
            {
                return canBuildHtmlTags;
            }
            set
            {
                canBuildHtmlTags = value;
            }
        }

        private bool canBuildDatabase;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to build tree with node 'Databases'.
        /// </summary>
        public bool CanBuildDatabase
        {
            get
            {
                return canBuildDatabase;
            }
            set
            {
                canBuildDatabase = value;
            }
        }

        private bool canBuildParameters;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to build tree with node 'Parameters'.
        /// </summary>
        public bool CanBuildParameters
        {
            get
            {
                return canBuildParameters;
            }
            set
            {
                canBuildParameters = value;
            }
        }

        private bool canDragDrop;
        /// <summary>
        /// Gets or sets a value which indicates that it's allowed to drag-and-drop objects.
        /// </summary>
        public bool CanDragDrop
        {
            get
            {
                return canDragDrop;
            }
            set
            {
                canDragDrop = value;
            }
        }

        private StiTreeViewItem draggedNode = null;
        /// <summary>
        /// Gets current dragged node
        /// </summary>
        public StiTreeViewItem DraggedNode
        {
            get
            {
                return draggedNode;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Assigned by Build from the report's designer. The Expanded* methods reach the report
        /// dictionary through it, so it has to be set before any category node is expanded.
        /// </summary>
        internal StiWpfDesignerControl Designer;
        /// <summary>
        /// When not null, Build uses it to record which nodes were expanded before the tree is
        /// cleared, and to reopen them after all roots have been re-added.
        /// </summary>
        internal StiWpfNodesMemory NodesMemory;
        /// <summary>
        /// These three tables come from RetrievalData when Build is called with showUsedObjects set
        /// to true; otherwise they are null. They are handed to StiWpfDataBuilderEx only when that
        /// builder is first created.
        /// </summary>
        internal Hashtable UsedDataSources;
        internal Hashtable UsedColumns;
        internal Hashtable UsedRelations;

        /// <summary>
        /// Category roots. The format, system-variable, function and HTML roots are created once
        /// and reused by every later Build. The business-object, variable, resource and data-source
        /// roots are replaced with new nodes whenever their Build method creates them.
        /// </summary>
        private StiTreeViewItem formatsNode;
        private StiTreeViewItem boNode;
        private StiTreeViewItem systemVariablesNode;
        private StiTreeViewItem variablesNode;
        private StiTreeViewItem resourcesNode;
        private StiTreeViewItem functionsNode;
        /// <summary>
        /// Internal so the selection helpers can search it. BuildData assigns it, and only when the
        /// data-source root is actually created.
        /// </summary>
        internal StiTreeViewItem dataSourcesNode;
        private StiTreeViewItem htmlNode;

        #endregion

        #region Methods

        /// <summary>
        /// Created once, on the first Build that gets past its null checks, with the used-object
        /// tables current at that moment; later Builds reuse the same instance.
        /// ExpandedDataSources, ExpandedBusinessObjects and the data-object branch of
        /// tvDataExpanded all call into it.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilderEx = null;

        /// <summary>
        /// Searched recursively by GetNodeByTag and SelectNodeByTag. It is a separate Nodes
        /// collection, not the item list of tvData.
        /// </summary>
        internal Nodes tvDataNodes = new Nodes();

        /// <summary>
        /// Creates Html node content — a horizontal panel of an icon, a bold key 1, free text left, a bold key 2 and free text right. Used for tags that have both an opening and a closing part (e.g. <c>&lt;b&gt;</c>-open <c>&lt;/b&gt;</c>-close).
        /// </summary>
        /// <param name="textBefore">Text before the first key.</param>
        /// <param name="key1Bold">First key, shown in bold.</param>
        /// <param name="textCenter">Text between the two keys.</param>
        /// <param name="key2Bold">Second key, shown in bold.</param>
        /// <param name="textAfter">Text after the second key.</param>
        private static StackPanel CreateHtmlNodeContent(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
        {
            // Hit testing is switched off for the panel and its children, so mouse input reaches
            // the tree item that hosts the panel.
            StackPanel panel = new() { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            TextBlock tb = new() { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            // The five runs are joined with no separators. For example, ("<", "b", "> </", "b",
            // ">") renders as <b> </b>, with both letters b in bold.
            tb.Inlines.Add(new Run(textBefore));
            tb.Inlines.Add(new Bold(new Run(key1Bold)));
            tb.Inlines.Add(new Run(textCenter));
            tb.Inlines.Add(new Bold(new Run(key2Bold)));
            tb.Inlines.Add(new Run(textAfter));

            // In this layout the icon comes before the text; CreateHtmlNodeBoldContent puts the
            // text first and the icon after it.
            panel.Children.Add(StiControlsWpfImages.Dictionary.HtmlTag().ToImage());
            panel.Children.Add(tb);

            return panel;
        }

        /// <summary>
        /// Creates Html node content — a horizontal panel of a bold text and an icon. Used for tags that are written as a single fragment without a matching close tag, e.g. <c>&lt;br&gt;</c>, <c>&amp;</c>.
        /// </summary>
        /// <param name="text">Text of the node.</param>
        public static StackPanel CreateHtmlNodeBoldContent(string text)
        {
            // Hit testing is switched off for the same reason as in CreateHtmlNodeContent, so
            // clicks go to the hosting tree item.
            StackPanel panel = new() { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            TextBlock tb = new() { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            // The whole text is a single bold run. A Run does not parse entities, so "&amp;" is
            // shown exactly as written.
            tb.Inlines.Add(new Bold(new Run(text)));

            panel.Children.Add(tb);
            panel.Children.Add(StiControlsWpfImages.Dictionary.HtmlTag().ToImage());

            return panel;
        }

        #region Formats

        /// <summary>
        /// Build a list of formats.
        /// </summary>
        public void BuildFormats()
        {
            // Nothing is added when CanBuildFormats is false. The node is still kept if it was
            // created by an earlier Build.
            if (CanBuildFormats)
            {
                // The root and its placeholder are created only on the first call. After
                // ExpandedFormats has replaced the placeholder, later Builds re-add the same node
                // with its children already built.
                if (formatsNode == null)
                {
                    formatsNode = new StiTreeViewItem
                    {
                        Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Format"),
                            StiDesignerWpfImages.Formats.Format(StiImageSize.Small)),
                        InternalTag = "Format"
                    };
                    var item = new StiEmptyTreeViewItem();
                    formatsNode.Items.Add(item);
                }
                // The root is re-added collapsed on every Build; NodesMemory, when set, may reopen
                // it afterwards.
                formatsNode.IsExpanded = false;
                this.tvData.Items.Add(this.formatsNode);
            }
        }

        private void ExpandedFormats(StiTreeViewItem formatsNode)
        {
            // The children are built only while the lone placeholder is present, so the format
            // list is created at most once for this node and then kept.
            if (formatsNode.Items.Count == 1 && formatsNode.Items[0] is StiEmptyTreeViewItem)
            {
                // BeginInit and EndInit bracket the clear-and-fill so the tree handles the batch
                // of changes together.
                this.tvData.BeginInit();

                formatsNode.Items.Clear();

                // Only enabled services are listed, in the order StiOptions.Services.Formats
                // yields them.
                foreach (StiFormatService service in StiOptions.Services.Formats.Where(s => s.ServiceEnabled))
                {
                    // Starts from the generic format icon; the type chain below swaps in a
                    // specific icon for known service classes, and any other service keeps the
                    // generic one.
                    var iconServiceFormats = StiDesignerWpfImages.Formats.Format(StiImageSize.Small);

                    if (service is StiGeneralFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.General(StiImageSize.Small);
                    else if (service is StiPercentageFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Percentage(StiImageSize.Small);
                    else if (service is StiCurrencyFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Currency(StiImageSize.Small);
                    else if (service is StiBooleanFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Boolean(StiImageSize.Small);
                    else if (service is StiDateFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Date(StiImageSize.Small);
                    else if (service is StiNumberFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Number(StiImageSize.Small);
                    else if (service is StiTimeFormatService)
                        iconServiceFormats = StiDesignerWpfImages.Formats.Time(StiImageSize.Small);

                    // The node's Tag is the service object itself, so code that reads the selected
                    // or dragged item gets the format service directly.
                    StiTreeViewItem node = new()
                    {
                        Header = StiWpfDataBuilderEx.GetNodeContent(service.ServiceName, iconServiceFormats),
                        Tag = service
                    };
                    formatsNode.Items.Add(node);

                }
                this.tvData.EndInit();
            }
        }

        #endregion

        #region Build BusinessObjects

        /// <summary>
        /// Build a list of business objects and associated data.
        /// </summary>
        public void BuildBusinessObjects(StiDictionary dictionary)
        {
            // A new root is created on every call. Build calls this only when the dictionary has
            // at least one business object.
            this.boNode = new StiTreeViewItem { InternalTag = "BusinessObjects" };
            this.boNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"),
                StiControlsWpfImages.Dictionary.BusinessObject());

            // The placeholder gives the root an expander; expanding it runs
            // ExpandedBusinessObjects through tvDataExpanded.
            var item = new StiEmptyTreeViewItem();
            boNode.Items.Add(item);
            this.tvData.Items.Add(this.boNode);
        }

        internal void SelectedDataSourceByTag(StiDataSource tag)
        {
            // Nothing happens until BuildData has created the data-source root.
            if (this.dataSourcesNode == null)
                return;
            // Expanding the root first makes sure its database and data-store children exist
            // before they are searched.
            if (!this.dataSourcesNode.IsExpanded)
                ExpandedDataSources(this.dataSourcesNode);

            var dataStoreSource = tag as StiDataStoreSource;
            // Only StiDataStoreSource instances can be located; any other data source returns
            // without selecting anything.
            if (dataStoreSource == null)
                return;

            // The source's NameInSource is compared with the Name of the PriviVel held in each
            // top-level node's Tag, so only database nodes can match. Data-store nodes have no
            // Tag.
            string tagDataSourceName = dataStoreSource.NameInSource;

            foreach (StiTreeViewItem item in this.dataSourcesNode.Items)
            {
                if (item.Tag is PriviVel && ((PriviVel)item.Tag).Name == tagDataSourceName)
                {
                    foreach (StiTreeViewItem itemData in item.Items)
                    {
                        // Children are matched by reference, so the exact StiDataSource instance
                        // has to be the Tag built under that database node.
                        if (itemData.Tag == tag)
                        {
                            itemData.IsSelected = true;
                            itemData.BringIntoView();
                            return;
                        }
                    }
                    // The search stops at the first database whose name matches, whether or not
                    // the source was found beneath it.
                    return;
                }
            }
        }

        internal void SelectedBusinessObjectsByTag(object tag)
        {
            // Only builds and opens the business-object branch when it exists and is collapsed; no
            // node is selected.
            if (this.boNode != null && !this.boNode.IsExpanded)
                ExpandedBusinessObjects(this.boNode);
        }

        internal void SelectedAndExpandedDataByTag(object tag, bool selectFirstChildItem = false)
        {
            // The method does nothing until BuildData has created the data-source root.
            if (this.dataSourcesNode == null)
                return;
            if (!this.dataSourcesNode.IsExpanded)
                ExpandedDataSources(this.dataSourcesNode);

            foreach (StiTreeViewItem item in this.dataSourcesNode.Items)
            {
                // Top-level children are compared by reference. Database nodes carry their
                // PriviVel as Tag, while data-store group nodes have no Tag.
                if (item.Tag == tag)
                {
                    item.IsExpanded = true;
                    // With selectFirstChildItem true and at least one child, the first child is
                    // selected instead of the group node; otherwise the group node itself is
                    // selected.
                    StiTreeViewItem itemSelected = selectFirstChildItem && item.Items.Count > 0 ? (StiTreeViewItem)item.Items[0] : item;
                    itemSelected.IsSelected = true;
                    itemSelected.BringIntoView();
                    return;
                }
            }
        }

        private void ExpandedBusinessObjects(StiTreeViewItem boNode)
        {
            // Unlike the format and function lists, there is no placeholder check here: the
            // business-object list is rebuilt from the current dictionary on each call. This works
            // with tvDataCollapsed, which restores the placeholder when the branch is collapsed.
            this.tvData.BeginInit();

            boNode.Items.Clear();
            StiDictionary dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

            // The flag is set on the shared builder and stays set for every later build it
            // performs.
            this.dataBuilderEx.ShowParameters = true;

            // The builder fills boNode.Items directly, reading from the dictionary's
            // business-object collection.
            dataBuilderEx.BuildBusinessObjects(dictionary.BusinessObjects, boNode.Items, dictionary, true, true);

            this.tvData.EndInit();
            // Opening the node here means callers such as SelectedBusinessObjectsByTag leave the
            // branch open.
            boNode.IsExpanded = true;
        }

        #endregion

        #region Build System Variables

        /// <summary>
        /// Build a list of system variables.
        /// </summary>
        public void BuildSystemVariables(StiDictionary dictionary)
        {
            // Created on the first call only, like the format root. Its children survive later
            // Builds once they have been expanded.
            if (systemVariablesNode == null)
            {
                this.systemVariablesNode = new StiTreeViewItem { InternalTag = "SystemVariables" };
                this.systemVariablesNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "SystemVariables"),
                    StiControlsWpfImages.Dictionary.SystemVariable());

                var item = new StiEmptyTreeViewItem();
                systemVariablesNode.Items.Add(item);
            }
            systemVariablesNode.IsExpanded = false;
            this.tvData.Items.Add(this.systemVariablesNode);
        }

        public void ExpandedSystemVariables(StiTreeViewItem systemVariablesNode)
        {
            // The names are filled only while the lone placeholder is present, so the list is
            // built once.
            if (systemVariablesNode.Items.Count == 1 && systemVariablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                this.tvData.BeginInit();

                systemVariablesNode.Items.Clear();

                // The names are passed with a null argument. They are paired with the icon array
                // below by position.
                List<string> sysvarsNames = StiSystemVariablesHelper.GetSystemVariables(null);
                // The array holds 24 icons, and the i-th name takes the i-th icon.
                // GetSystemVariables must therefore return at most 24 names, in the order matching
                // this list, or indexing the array throws.
                StiScaleImage[] sysvarsIcons = new StiScaleImage[]
                {
                    StiControlsWpfImages.Dictionary.SystemVariableColumn(),
                    StiControlsWpfImages.Dictionary.SystemVariableLine(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineABC(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineRoman(),
                    StiControlsWpfImages.Dictionary.SystemVariableGroupLine(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNumber(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNumberThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNofM(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNofMThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariableTotalPageCount(),
                    StiControlsWpfImages.Dictionary.SystemVariableTotalPageCountThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsFirstPage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsFirstPageThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsLastPage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsLastPageThrough(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportAlias(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportAuthor(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportChanged(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportCreated(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportDescription(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportName(),
                    StiControlsWpfImages.Dictionary.SystemVariableTime(),
                    StiControlsWpfImages.Dictionary.SystemVariableToday()
                };

                for (int index = 0; index < sysvarsNames.Count; index++)
                {
                    string sysvarName = sysvarsNames[index];
                    StiTreeViewItem node = new()
                    {
                        Header = StiWpfDataBuilderEx.GetNodeContent(sysvarName, sysvarsIcons[index]),
                        Tag = "{" + sysvarName + "}"
                    };
                    systemVariablesNode.Items.Add(node);
                }
                this.tvData.EndInit();
            }
        }

        #endregion

        #region Build Variables

        /// <summary>
        /// Build a list of report variables.
        /// </summary>
        public void BuildVariables(StiDictionary dictionary)
        {
            // The root is created only when the dictionary has variables; Build checks the same
            // count before calling this.
            if (dictionary.Variables.Count > 0)
            {
                this.variablesNode = new StiTreeViewItem { InternalTag = "Variables" };
                this.variablesNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Variables"),
                    StiControlsWpfImages.Dictionary.Variable());

                var item = new StiEmptyTreeViewItem();
                variablesNode.Items.Add(item);
                this.tvData.Items.Add(this.variablesNode);
            }
        }

        internal void SelectedVariablesByTag(object tag)
        {
            // Only builds and opens the variable branch when it exists and is collapsed; the tag
            // is not searched for.
            if (this.variablesNode != null && !this.variablesNode.IsExpanded)
                ExpandedVariables(this.variablesNode);
        }

        private void ExpandedVariables(StiTreeViewItem variablesNode)
        {
            // The list is built only while the lone placeholder is present. The root is recreated
            // by each Build, so a rebuild reflects the current variables.
            if (variablesNode.Items.Count == 1 && variablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                this.tvData.BeginInit();
                #region Sorting Enumerator
                variablesNode.Items.Clear();
                // The report dictionary is read through Designer, so Build must have set Designer
                // before this branch is expanded.
                StiDictionary dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

                foreach (StiVariable variable in dictionary.Variables)
                {
                    // Variables hidden by the dictionary's restrictions are skipped completely,
                    // including any category node they would otherwise create.
                    if (dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    {
                        StiTreeViewItem parentNode = variablesNode;

                        // Variables with a non-empty Category go under a category node. The scan
                        // looks for an existing top-level node whose Tag variable has the same
                        // Category and keeps the last such match.
                        if (variable.Category.Length > 0)
                        {
                            foreach (StiTreeViewItem node in variablesNode.Items)
                            {
                                StiVariable var = node.Tag as StiVariable;
                                if (var.Category == variable.Category)
                                    parentNode = node;
                            }

                            // If no match is found, a category node is created and tagged with the
                            // variable that introduced it. For example, variables A (category
                            // Sales), B (no category) and C (category Sales) produce a Sales node
                            // tagged A holding A and C, with B directly under the root.
                            if (parentNode == variablesNode)
                            {
                                StiTreeViewItem categoryNode = new()
                                {
                                    Header = StiWpfDataBuilderEx.GetNodeContent(variable.Category,
                                        variable.Inherited ? StiControlsWpfImages.Dictionary.LockedCategory() : StiControlsWpfImages.Dictionary.Category()),
                                    Tag = variable
                                };
                                variablesNode.Items.Add(categoryNode);
                                parentNode = categoryNode;
                            }
                        }

                        // A variable with an empty name adds no node of its own, although its
                        // category node may already have been created.
                        if (variable.Name.Length > 0)
                        {
                            StiScaleImage iconNameVariable = StiWpfDataBuilderEx.GetScaleImageFromVariable(variable);
                            bool? _useAliases = dictionary.Report?.Designer?.UseAliases;
                            // Only the alias is shown when ShowOnlyAliasForVariable is on and the
                            // designer's UseAliases is true. A missing Report or Designer yields
                            // null, which counts as false.
                            var nameVariable = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && _useAliases == true);
                            StiTreeViewItem nodevariable = new()
                            {
                                Header = StiWpfDataBuilderEx.GetNodeContent(nameVariable, iconNameVariable),
                                Tag = variable
                            };
                            parentNode.Items.Add(nodevariable);
                        }
                    }
                }
                #endregion
                this.tvData.EndInit();
            }
            variablesNode.IsExpanded = true;
        }
        #endregion

        #region Build Resources

        /// <summary>
        /// Build a list of report resources.
        /// </summary>
        public void BuildResources(StiDictionary dictionary)
        {
            // The root is considered only when the dictionary has at least one resource, whether
            // or not any of them can be shown.
            if (dictionary.Resources.Count > 0)
            {
                this.resourcesNode = new StiTreeViewItem { InternalTag = "Resources" };
                this.resourcesNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Resources"),
                    StiControlsWpfImages.Dictionary.Resources());
                // The loop stops at the first resource the restrictions allow to be shown.
                bool empty = true;
                foreach (StiResource resource in dictionary.Resources)
                {
                    if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                    {
                        empty = false;
                        break;
                    }
                }

                // The placeholder, and with it the expander, is added only when at least one
                // resource is visible.
                if (!empty)
                {
                    var item = new StiEmptyTreeViewItem();
                    resourcesNode.Items.Add(item);
                }
                // With no visible resources, the root is still shown, without children, when
                // ShowEmptyResourcesCategory is on.
                if (!empty || StiOptions.Designer.Panels.Dictionary.ShowEmptyResourcesCategory)
                    this.tvData.Items.Add(this.resourcesNode);
            }
        }

        internal void SelectedResourcesByTag(object tag)
        {
            // Only builds and opens the resource branch when it exists and is collapsed; no node
            // is selected.
            if (this.resourcesNode != null && !this.resourcesNode.IsExpanded)
                ExpandedResources(this.resourcesNode);
        }

        private void ExpandedResources(StiTreeViewItem resourcesNode)
        {
            // The list is built only while the lone placeholder is present; a root that was never
            // given a placeholder is never filled.
            if (resourcesNode.Items.Count == 1 && resourcesNode.Items[0] is StiEmptyTreeViewItem)
            {
                this.tvData.BeginInit();
                #region Sorting Enumerator
                resourcesNode.Items.Clear();
                StiDictionary dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

                foreach (StiResource resource in dictionary.Resources)
                {
                    if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                    {
                        // Resources have no categories, so every visible resource goes directly
                        // under the root.
                        StiTreeViewItem parentNode = resourcesNode;

                        // Resources with empty names are skipped.
                        if (resource.Name.Length > 0)
                        {
                            // The generic resource icon is the default; each resource type in the
                            // chain below has its own icon, and any unlisted type keeps the
                            // default.
                            StiScaleImage img = StiControlsWpfImages.Dictionary.Resource();
                            if (resource.Type == StiResourceType.Image)
                                img = StiControlsWpfImages.Dictionary.ResourceImage();
                            else if (resource.Type == StiResourceType.Csv)
                                img = StiControlsWpfImages.Dictionary.ResourceCsv();
                            else if (resource.Type == StiResourceType.Dbf)
                                img = StiControlsWpfImages.Dictionary.ResourceDbf();
                            else if (resource.Type == StiResourceType.Json)
                                img = StiControlsWpfImages.Dictionary.ResourceJson();
                            else if (resource.Type == StiResourceType.Gis)
                                img = StiControlsWpfImages.Dictionary.ResourceGis();
                            else if (resource.Type == StiResourceType.Report)
                                img = StiControlsWpfImages.Dictionary.ResourceReport();
                            else if (resource.Type == StiResourceType.ReportSnapshot)
                                img = StiControlsWpfImages.Dictionary.ResourceReportSnapshot();
                            else if (resource.Type == StiResourceType.Rtf)
                                img = StiControlsWpfImages.Dictionary.ResourceRtf();
                            else if (resource.Type == StiResourceType.Xml)
                                img = StiControlsWpfImages.Dictionary.ResourceXml();
                            else if (resource.Type == StiResourceType.Xsd)
                                img = StiControlsWpfImages.Dictionary.ResourceXsd();
                            else if (resource.Type == StiResourceType.Excel)
                                img = StiControlsWpfImages.Dictionary.ResourceExcel();
                            else if (resource.Type == StiResourceType.FontEot)
                                img = StiControlsWpfImages.Dictionary.ResourceFontEot();
                            else if (resource.Type == StiResourceType.FontOtf)
                                img = StiControlsWpfImages.Dictionary.ResourceFontOtf();
                            else if (resource.Type == StiResourceType.FontTtc)
                                img = StiControlsWpfImages.Dictionary.ResourceFontTtc();
                            else if (resource.Type == StiResourceType.FontTtf)
                                img = StiControlsWpfImages.Dictionary.ResourceFontTtf();
                            else if (resource.Type == StiResourceType.FontWoff)
                                img = StiControlsWpfImages.Dictionary.ResourceFontWoff();
                            else if (resource.Type == StiResourceType.Txt)
                                img = StiControlsWpfImages.Dictionary.ResourceTxt();
                            else if (resource.Type == StiResourceType.Pdf)
                                img = StiControlsWpfImages.Dictionary.ResourcePdf();
                            else if (resource.Type == StiResourceType.Word)
                                img = StiControlsWpfImages.Dictionary.ResourceWord();
                            else if (resource.Type == StiResourceType.Map)
                                img = StiControlsWpfImages.Dictionary.ResourceMap();

                            bool? _useAliases = dictionary.Report?.Designer?.UseAliases;
                            // The alias alone is shown only when ShowOnlyAliasForResource and the
                            // designer's UseAliases are both on; otherwise resource.ToString is
                            // called with false.
                            var nameResource = resource.ToString(StiOptions.Dictionary.ShowOnlyAliasForResource && _useAliases == true);

                            StiTreeViewItem nodeProp = new()
                            {
                                Header = StiWpfDataBuilderEx.GetNodeContent(nameResource, img),
                                Tag = resource,
                                IsSelected = true
                            };
                            parentNode.Items.Add(nodeProp);
                        }
                    }
                }
                #endregion
                this.tvData.EndInit();
            }
            resourcesNode.IsExpanded = true;
        }
        #endregion

        #region Build Functons

        /// <summary>
        /// Build a list of functions.
        /// </summary>
        public void BuildFunctions(StiDictionary dictionary)
        {
            // Created on the first call only. Its children, built once on first expansion, are
            // kept across later Builds.
            if (functionsNode == null)
            {
                this.functionsNode = new StiTreeViewItem { InternalTag = "Functions" };
                this.functionsNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Functions"),
                    StiControlsWpfImages.Dictionary.Function());

                var item = new StiEmptyTreeViewItem();
                functionsNode.Items.Add(item);
            }
            functionsNode.IsExpanded = false;
            this.tvData.Items.Add(this.functionsNode);
        }

        private void ExpandedFunctions(StiTreeViewItem functionsNode)
        {
            // Functions are listed only while the lone placeholder is present, so the whole
            // function tree is built once for this node.
            if (functionsNode.Items.Count == 1 && functionsNode.Items[0] is StiEmptyTreeViewItem)
            {
                this.tvData.BeginInit();
                #region Sorting Enumerator
                functionsNode.Items.Clear();
                StiDictionary dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

                // The categories come as a Hashtable of lists. Hashtable order is undefined, so
                // the keys are copied out and sorted so categories appear alphabetically.
                Hashtable categories = StiFunctions.GetFunctionsGrouppedInCategories();
                string[] cats = new string[categories.Keys.Count];
                categories.Keys.CopyTo(cats, 0);
                Array.Sort(cats);
                var report = dictionary.Report;

                foreach (string fcat in cats)
                {
                    var funcCategory = new StiTreeViewItem
                    {
                        Header = StiWpfDataBuilderEx.GetNodeContent(StiFunctionCategoryHelper.GetLocalizedName(fcat), StiControlsWpfImages.Dictionary.Category()),
                    };
                    functionsNode.Items.Add(funcCategory);

                    List<StiFunction> functionCategory = categories[fcat] as List<StiFunction>;

                    // Used as a set. Storing each GroupFunctionName as its own key drops
                    // duplicates, so every group appears once within its category.
                    Hashtable groups = new Hashtable();
                    foreach (StiFunction func in functionCategory)
                    {
                        groups[func.GroupFunctionName] = func.GroupFunctionName;
                    }

                    // Group names are sorted the same way as the categories.
                    string[] groupNames = new string[groups.Count];
                    groups.Keys.CopyTo(groupNames, 0);
                    Array.Sort(groupNames);

                    foreach (string fgr in groupNames)
                    {
                        // All functions with this group name are fetched for the current report
                        // and ordered with the default comparison Array.Sort uses for StiFunction.
                        StiFunction[] funcs = StiFunctions.GetFunctions(report, fgr, false);
                        Array.Sort(funcs);

                        StiTreeViewItem funcGroup = funcCategory;
                        // A group gets its own node only when it has more than one function. For
                        // example, a group with three overloads becomes a node holding three
                        // entries, while a single function sits directly under the category.
                        if (funcs.Length > 1)
                        {
                            var tempFuncGroup = new StiTreeViewItem()
                            {
                                Header = StiWpfDataBuilderEx.GetNodeContent(fgr, StiControlsWpfImages.Dictionary.Function())
                            };
                            funcGroup = tempFuncGroup;
                            funcCategory.Items.Add(funcGroup);
                        }

                        foreach (StiFunction func in funcs)
                        {
                            var functionItem = new StiTreeViewItem();
                            // The label is the function name followed by the text
                            // GetFunctionString returns for the report's script language.
                            functionItem.Header = StiWpfDataBuilderEx.GetNodeContent(func.FunctionName + func.GetFunctionString(dictionary.Report.ScriptLanguage, false), StiControlsWpfImages.Dictionary.Function());
                            // The function object is the Tag; tvDataSelectedItemChanged uses it to
                            // fill the information box.
                            functionItem.Tag = func;
                            funcGroup.Items.Add(functionItem);
                        }
                    }
                }

                #endregion
                this.tvData.EndInit();
            }
        }
        #endregion

        #region Build Data

        private void BuildData()
        {
            // Reads through Designer without a null check; Build calls this only after confirming
            // Designer is set.
            StiDictionary dictionary = this.Designer.Report.Dictionary;

            // The three passes below decide whether the data-source root has anything to show.
            // Each later pass runs only while nothing has been found yet.
            bool empty = true;
            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    empty = false;
                    break;
                }
            }

            if (empty)
            {
                // Entries marked as report data do not count; any other registered data makes the
                // root non-empty.
                foreach (StiData data in dictionary.DataStore)
                {
                    if (!data.IsReportData)
                    {
                        empty = false;
                        break;
                    }
                }
            }

            if (empty)
            {
                foreach (StiDataSource dataSource in dictionary.DataSources)
                {
                    if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                    {
                        empty = false;
                        break;
                    }
                }
            }

            // The root is added when there is content, or when ShowEmptyDataSourcesCategory asks
            // for an empty root.
            if (!empty || StiOptions.Designer.Panels.Dictionary.ShowEmptyDataSourcesCategory)
            {
                this.dataSourcesNode = new StiTreeViewItem { InternalTag = "DataSources" };
                this.dataSourcesNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"),
                    StiControlsWpfImages.Dictionary.DataSource());
                this.tvData.Items.Add(this.dataSourcesNode);

                // Only a non-empty root gets the placeholder, and it is marked selected and
                // expanded when added.
                if (!empty)
                {
                    var item = new StiEmptyTreeViewItem();
                    this.dataSourcesNode.Items.Add(item);
                    this.dataSourcesNode.IsSelected = true;
                    this.dataSourcesNode.IsExpanded = true;
                }
            }
        }

        internal void SelectedDataByTag(object tag)
        {
            if (this.dataSourcesNode != null)
            {
                // Expanding first makes sure the group nodes exist before they are searched.
                if (!this.dataSourcesNode.IsExpanded)
                    ExpandedDataSources(this.dataSourcesNode);

                // The root is selected when its Tag equals the argument; BuildData never sets a
                // Tag on it.
                if (this.dataSourcesNode.Tag == tag)
                    this.dataSourcesNode.IsSelected = true;

                // Only the direct children, the database and data-store groups, are compared by
                // reference; deeper nodes are not searched.
                foreach (StiTreeViewItem item in this.dataSourcesNode.Items)
                {
                    if (item.Tag == tag)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        internal void ExpandedDataSources(StiTreeViewItem dataSourcesNode)
        {
            // No placeholder check: each call clears and rebuilds the whole branch from the
            // current dictionary. tvDataCollapsed restores the placeholder so the next expansion
            // runs this again.
            this.tvData.BeginInit();

            dataSourcesNode.Items.Clear();
            StiDictionary dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

            this.dataBuilderEx.ShowParameters = true;

            // dataInfo holds one entry per group to display. dataObjects maps each group's
            // lower-case key to the list of data sources that will appear under it.
            var dataInfo = new List<DataInfo>();
            var dataObjects = new Hashtable();

            #region Databases
            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    bool? _useAliases = dictionary.Report?.Designer?.UseAliases;
                    var nameDatabase = database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && _useAliases == true);
                    // Keys are lower-cased with the invariant culture, so grouping ignores case: a
                    // database named Main and a data-source category named main share one group.
                    var info = new DataInfo(database.Name.ToLowerInvariant(), nameDatabase, database, null);
                    // Each visible database gets a group, even if no data source is placed under
                    // it.
                    dataObjects[info.Key] = new List<StiDataSource>();
                    dataInfo.Add(info);
                }
            }
            #endregion

            #region DataStore
            foreach (StiData data in dictionary.DataStore)
            {
                if (!data.IsReportData)
                {
                    // A data-store entry is added only when no group with that key exists yet, so
                    // a database with the same name takes precedence and the data is not listed
                    // twice.
                    if (dataObjects[data.Alias.ToLowerInvariant()] == null)
                    {
                        DataInfo info = new DataInfo(data.Alias.ToLowerInvariant(), data.Alias, null, data.Alias)
                        {
                            DataInStore = true,
                            Data = data
                        };
                        dataObjects[info.Key] = new List<StiDataSource>();
                        dataInfo.Add(info);
                    }
                }
            }
            #endregion

            #region DataSources
            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                {
                    // Each visible data source goes into the group named by its category name, and
                    // a new group is created when none has that key yet.
                    string name = dataSource.GetCategoryName();

                    string key = name.ToLowerInvariant();

                    List<StiDataSource> ll = dataObjects[key] as List<StiDataSource>;

                    if (ll == null)
                    {
                        ll = new List<StiDataSource>();

                        DataInfo info = new DataInfo(key, name, null, name);

                        // Cross-tab, user and virtual sources mark a new group as in-store, which
                        // gives it the data-store icon instead of the failed-database icon.
                        if (dataSource is StiCrossTabDataSource || dataSource is StiUserSource || dataSource is StiVirtualSource) info.DataInStore = true;
                        dataObjects[info.Key] = ll;
                        dataInfo.Add(info);
                    }

                    ll.Add(dataSource);
                }
            }
            #endregion

            // A throwaway DataInfo serves as the comparer. Groups are ordered by display Name with
            // string.CompareTo, which is culture-sensitive, while grouping itself used the
            // lower-case key.
            dataInfo.Sort(new DataInfo());

            if (dataInfo.Count > 0)
            {
                foreach (var info in dataInfo)
                {
                    StiTreeViewItem rootNode = null;

                    #region Databases
                    // Every entry has either Database or DataName set, so one of the two branches
                    // always creates rootNode. Database entries have a null DataName.
                    if (info.Database != null)
                    {
                        bool? _useAliases = dictionary.Report?.Designer?.UseAliases;
                        var nameDatabase = info.Database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && _useAliases == true);
                        rootNode = new StiTreeViewItem
                        {
                            Header = StiWpfDataBuilderEx.GetNodeContent(nameDatabase, GetCategoryImageName(info)),
                            Tag = info.Database
                        };
                    }
                    #endregion

                    #region DataStore
                    else if (info.DataName != null)
                    {
                        rootNode = new StiTreeViewItem
                        {
                            Header = StiWpfDataBuilderEx.GetNodeContent(info.DataName, GetCategoryImageName(info))
                        };
                    }
                    #endregion

                    List<StiDataSource> dataSources = dataObjects[info.Key] as List<StiDataSource>;
                    if (dataSources != null)
                    {
                        foreach (StiDataSource dataSource in dataSources)
                        {
                            // The builder adds each data source's node, and whatever it builds
                            // beneath it, to the group node's children.
                            dataBuilderEx.BuildDataSource(dataSource, rootNode.Items, true);
                        }
                    }

                    dataSourcesNode.Items.Add(rootNode);
                }
            }

            this.tvData.EndInit();
            // Marking the root expanded here keeps it open when the rebuild is triggered by a
            // selection helper rather than by the user.
            dataSourcesNode.IsExpanded = true;
        }

        /// <summary>
        /// Describes one top-level group under the data-source root and doubles as its own comparer
        /// for sorting those groups.
        /// </summary>
        public class DataInfo : IComparer<DataInfo>
        {
            /// <summary>
            /// Lower-case lookup key into the dataObjects table; groups whose names differ only in
            /// case share it.
            /// </summary>
            public string Key;
            public string Name;
            public PriviVel Database;
            /// <summary>
            /// Display name used for groups that do not come from a database; null for database
            /// entries.
            /// </summary>
            public string DataName;
            /// <summary>
            /// Chooses between the data-store icon and the failed-database icon in
            /// GetCategoryImageName.
            /// </summary>
            public bool DataInStore;
            public StiData Data;

            public int Compare(DataInfo x, DataInfo y)
            {
                // Orders groups by Name with culture-sensitive string comparison; a null Name on x
                // throws.
                return x.Name.CompareTo(y.Name);
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Parameterless so an instance can be created just to act as the sort comparer.
            /// </summary>
            public DataInfo()
            {

            }

            public DataInfo(string key, string name, PriviVel database, string dataName)
            {
                this.Key = key;
                this.Name = name;
                this.Database = database;
                this.DataName = dataName;
            }
        }

        #endregion

        #region Build Html-Tags

        /// <summary>
        /// Build a list of report Html tags.
        /// </summary>
        public void BuildHtmlTags()
        {
            // Nothing is added when CanBuildHtmlTags is false; a previously created node is kept
            // for later use.
            if (CanBuildHtmlTags)
            {
                // Created on the first call only; after its children have been built, later Builds
                // re-add the same populated node.
                if (htmlNode == null)
                {
                    this.htmlNode = new StiTreeViewItem
                    {
                        InternalTag = "HtmlTags",
                        Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "HtmlTags"),
                        StiControlsWpfImages.Dictionary.HtmlTag())
                    };
                    var item = new StiEmptyTreeViewItem();
                    htmlNode.Items.Add(item);
                }
                htmlNode.IsExpanded = false;
                this.tvData.Items.Add(this.htmlNode);
            }
        }

        private void ExpandedHtmlTags(StiTreeViewItem htmlNode)
        {
            // The fixed tag list is created only while the lone placeholder is present.
            if (htmlNode.Items.Count == 1 && htmlNode.Items[0] is StiEmptyTreeViewItem)
            {
                this.tvData.BeginInit();

                htmlNode.Items.Clear();

                // Paired tags
                StiTreeViewItem node = new()
                {
                    Header = CreateHtmlNodeContent("<", "b", "> </", "b", ">"),
                    Tag = "<b>IDENT</b>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "i", "> </", "i", ">"),
                    Tag = "<i>IDENT</i>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "u", "> </", "u", ">"),
                    Tag = "<u>IDENT</u>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "s", "> </", "s", ">"),
                    Tag = "<s>IDENT</s>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "sub", "> </", "sub", ">"),
                    Tag = "<sub>IDENT</sub>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "sup", "> </", "sup", ">"),
                    Tag = "<sup>IDENT</sup>"
                };
                htmlNode.Items.Add(node);

                // For attribute tags, the attribute text is passed as textCenter, so it renders in
                // normal weight after the bold tag name.
                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "font", " color=\"red\" face=\"Arial\" size=\"8\"> </", "font", ">"),
                    Tag = "<font color=\"red\" face=\"Arial\" size=\"8\">IDENT</font>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "font-name", "=\"Arial\"> </", "font-name", ">"),
                    Tag = "<font-name=\"Arial\">IDENT</font-name>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "font-size", "=\"8\"> </", "font-size", ">"),
                    Tag = "<font-size=\"8\">IDENT</font-size>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "font-color", "=\"red\"> </", "font-color", ">"),
                    Tag = "<font-color=\"red\">IDENT</font-color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "color", "=\"red\"> </", "color", ">"),
                    Tag = "<color=\"red\">IDENT</color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "background-color", "=\"red\"> </", "background-color", ">"),
                    Tag = "<background-color=\"red\">IDENT</background-color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "letter-spacing", "=\"0\"> </", "letter-spacing", ">"),
                    Tag = "<letter-spacing=\"0\">IDENT</letter-spacing>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "word-spacing", "=\"0\"> </", "word-spacing", ">"),
                    Tag = "<word-spacing=\"0\">IDENT</word-spacing>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "line-height", "=\"1\"> </", "line-height", ">"),
                    Tag = "<line-height=\"1\">IDENT</line-height>"
                };
                htmlNode.Items.Add(node);

                // The four text-align entries differ only in their value: left, center, right and
                // justify.
                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"left\"> </", "text-align", ">"),
                    Tag = "<text-align=\"left\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"center\"> </", "text-align", ">"),
                    Tag = "<text-align=\"center\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"right\"> </", "text-align", ">"),
                    Tag = "<text-align=\"right\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"justify\"> </", "text-align", ">"),
                    Tag = "<text-align=\"justify\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                // Standalone tags
                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("<br>"),
                    Tag = "<br>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("&amp;"),
                    Tag = "&amp;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("&lt;"),
                    Tag = "&lt;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("&gt;"),
                    Tag = "&gt;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("&quot;"),
                    Tag = "&quot;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem()
                {
                    Header = CreateHtmlNodeBoldContent("&nbsp;"),
                    Tag = "&nbsp;"
                };
                htmlNode.Items.Add(node);

                this.tvData.EndInit();
            }
        }
        #endregion

        StiScaleImage GetCategoryImageName(DataInfo info)
        {
            // Database groups show the undefined-database icon for StiUndefinedDatabase, the
            // locked icon for inherited databases, and the plain database icon otherwise.
            if (info.Database != null)
            {
                if (info.Database is StiUndefinedDatabase)
                    return StiControlsWpfImages.Dictionary.UndefinedDatabase();
                else if (info.Database.Inherited)
                    return StiControlsWpfImages.Dictionary.LockedDatabase();
                else
                    return StiControlsWpfImages.Dictionary.Database();
            }
            else
            {
                // Groups without a database show the data-store icon when DataInStore is set, and
                // the failed-database icon otherwise. For example, a data-source category that
                // matches no database and holds no cross-tab, user or virtual source gets the
                // failed icon.
                if (info.DataInStore)
                    return StiControlsWpfImages.Dictionary.DataStore();
                else
                    return StiControlsWpfImages.Dictionary.DatabaseFail();
            }
        }

        /// <summary>
        /// Build the contents of a panel using dictionary information.
        /// </summary>
        /// <param name="report">Report whose dictionary is shown.</param>
        /// <param name="showUsedObjects">Whether used data objects are retrieved.</param>
        public void Build(StiReport report, bool showUsedObjects = false)
        {
            // When the report has no designer, Designer keeps whatever value it already had.
            if (report?.Designer != null)
                this.Designer = report.Designer.DesignerControl as StiWpfDesignerControl;

            // Nothing is rebuilt without both a report and a designer control, and the existing
            // tree is left untouched.
            if (this.Designer == null || report == null) return;

            if (showUsedObjects)
            {
                // Fills the three used-object tables in one call; otherwise they are reset to null
                // below.
                report.Dictionary.RetrievalData(out UsedRelations, out UsedDataSources, out UsedColumns);
            }
            else
            {
                UsedRelations = null;
                UsedDataSources = null;
                UsedColumns = null;
            }

            // Only the first successful Build creates the builder. Later calls reuse it with the
            // tables it received then, even if the tables above have since been refilled or reset.
            if (dataBuilderEx == null) 
                dataBuilderEx = new StiWpfDataBuilderEx(UsedRelations, UsedDataSources, UsedColumns);

            // Expanded state must be captured before the items are cleared, because clearing
            // removes the roots it refers to.
            if (this.NodesMemory != null)
                this.NodesMemory.SaveExpNodes(this.tvData);

            this.tvData.Items.Clear();

            // Roots are added in a fixed order: data sources, business objects, variables, system
            // variables, functions, resources, formats, HTML tags.
            BuildData();

            if (report.Dictionary.BusinessObjects.Count > 0)
                BuildBusinessObjects(report.Dictionary);

            if (report.Dictionary.Variables.Count > 0)
                BuildVariables(report.Dictionary);

            BuildSystemVariables(report.Dictionary);
            BuildFunctions(report.Dictionary);
            BuildResources(report.Dictionary);
            BuildFormats();

            BuildHtmlTags();

            // Restored after every root has been re-added, so previously expanded branches can
            // reopen.
            if (this.NodesMemory != null)
                this.NodesMemory.LoadExpNodes(this.tvData, true);
        }

        #endregion

        #region Methods.Events

        /// <summary>
        /// Adds a long string of function information to the information box.
        /// </summary>
        /// <param name="function">A function for the output string.</param>
        /// <param name="language">Report language.</param>
        private void AddLongFunctionStringToInformation(StiFunction function, StiReportLanguageType language)
        {
            // C# and JS use the form R  Name (T1 a, T2 b), with navy type names and a bold name.
            // Array arguments omit their type, so only the argument name is written.
            if (language == StiReportLanguageType.CSharp || language == StiReportLanguageType.JS)
            {
                Run runRetType = new Run(function.ConvertTypeToString(function.ReturnType, language))
                {
                    Foreground = Brushes.Navy
                };
                information.Inlines.Add(runRetType);

                information.Inlines.Add(new Run("  "));

                information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                information.Inlines.Add(new Run(" ("));

                int index = 0;
                if (function.ArgumentTypes != null)
                {
                    foreach (Type argType in function.ArgumentTypes)
                    {
                        // ArgumentNames is indexed in step with ArgumentTypes, so it must have at
                        // least as many entries.
                        string argName = function.ArgumentNames[index];
                        if (!argType.IsArray)
                        {
                            Run runArgType = new Run(function.ConvertTypeToString(argType, language))
                            {
                                Foreground = Brushes.Navy
                            };
                            information.Inlines.Add(runArgType);
                            information.Inlines.Add(new Run(" "));
                        }

                        information.Inlines.Add(new Run(argName));
                        index++;
                        // The counter is compared with the type count so the comma goes between
                        // arguments and never after the last one.
                        if (index != function.ArgumentTypes.Length)
                        {
                            information.Inlines.Add(new Run(", "));
                        }
                    }
                }
                information.Inlines.Add(new Run(")"));
            }
            else
            {
                // Other languages use the form Name(a As T1, b As T2) As R, with the type written
                // after each argument name.
                information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                information.Inlines.Add(new Run("("));

                int index = 0;
                if (function.ArgumentTypes != null)
                {
                    foreach (Type argType in function.ArgumentTypes)
                    {
                        string argName = function.ArgumentNames[index];
                        information.Inlines.Add(new Run(argName));
                        information.Inlines.Add(new Run(" As "));
                        Run runArgType = new Run(function.ConvertTypeToString(argType, language))
                        {
                            Foreground = Brushes.Navy
                        };
                        information.Inlines.Add(runArgType);

                        index++;
                        if (index != function.ArgumentTypes.Length)
                        {
                            information.Inlines.Add(new Run(", "));
                        }
                    }
                }
                information.Inlines.Add(new Run(")"));

                // The trailing As part is left out for functions returning void.
                if (function.ReturnType != typeof(void))
                {
                    information.Inlines.Add(new Run(" As "));
                    Run runRetType = new Run(function.ConvertTypeToString(function.ReturnType, language))
                    {
                        Foreground = Brushes.Navy
                    };
                    information.Inlines.Add(runRetType);
                }
            }
        }

        /// <summary>
        ///  Search node by tag in the specified nodes
        /// </summary>
        /// <param name="nodes">Nodes to search in.</param>
        /// <param name="tag">Node tag.</param>
        /// <returns>Found node or null.</returns>
        static Node GetNodeByTag(Nodes nodes, object tag)
        {
            // Depth-first, pre-order search that compares tags by reference and returns the first
            // match found. A null tag matches the first node whose Tag is null.
            foreach (Node node in nodes)
            {
                if (node.Tag == tag)
                    return node;
                else
                {
                    Node retNode = GetNodeByTag(node.Items, tag);
                    if (retNode != null)
                        return retNode;
                }
            }
            return null;
        }

        /// <summary>
        ///  Search node by tag
        /// </summary>
        /// <param name="tag">Node tag.</param>
        /// <returns>Found node or null.</returns>
        public Node GetNodeByTag(object tag)
        {
            // Searches tvDataNodes, not the StiTreeViewItem items shown in tvData.
            return GetNodeByTag(this.tvDataNodes, tag);
        }

        /// <summary>
        ///  Select node by object tag
        /// </summary>
        /// <param name="tag">Node tag</param>
        public void SelectNodeByTag(object tag)
        {
            // Does nothing when no node carries the tag.
            Node node = GetNodeByTag(tag);
            if (node != null)
                node.Select(this.tvData);
        }

        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the selection is cleared; the information box is then left as
            // it was.
            if (e.NewValue == null) return;

            // Every item in tvData is treated as a StiTreeViewItem; function nodes are recognised
            // by their StiFunction Tag.
            StiFunction function = ((StiTreeViewItem)e.NewValue).Tag as StiFunction;
            if (function != null)
            {
                string description = function.Description;
                string[] argNames = function.ArgumentNames;
                string[] argDescriptions = function.ArgumentDescriptions;
                string returnDescription = function.ReturnDescription;

                // The box is rewritten from scratch: signature, blank line, description, then an
                // optional parameter list and an optional return-value section.
                information.Inlines.Clear();
                AddLongFunctionStringToInformation(function, this.Designer.Report.ScriptLanguage);
                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new Run(description));
                information.Inlines.Add(new LineBreak());
                information.Inlines.Add(new LineBreak());
                if (argNames != null && argNames.Length > 0)
                {
                    information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "Parameters"))));
                    information.Inlines.Add(new LineBreak());
                    int index = 0;
                    foreach (string argName in argNames)
                    {
                        // Each argument is written as "name - description". Array arguments show
                        // only the description, and once the descriptions run out only the name is
                        // written. For example, names a, b, c with descriptions da, db give "a -
                        // da", "b - db", "c".
                        if (argDescriptions != null && index < argDescriptions.Length)
                        {
                            // ArgumentTypes is indexed with the same counter as the descriptions,
                            // so the two arrays are expected to line up with ArgumentNames.
                            if (function.ArgumentTypes != null && function.ArgumentTypes[index].IsArray)
                            {
                                information.Inlines.Add(new Run(argDescriptions[index++]));
                                information.Inlines.Add(new LineBreak());
                            }
                            else
                            {
                                information.Inlines.Add(new Run(String.Format("{0} - {1}", argName, argDescriptions[index++])));
                                information.Inlines.Add(new LineBreak());
                            }
                        }
                        else
                        {
                            information.Inlines.Add(new Run(argName));
                            information.Inlines.Add(new LineBreak());
                        }
                    }
                    information.Inlines.Add(new LineBreak());
                }
                // The return-value section appears only when the description is non-null and
                // non-empty.
                if (returnDescription?.Length > 0)
                {
                    information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "ReturnValue"))));
                    information.Inlines.Add(new LineBreak());
                    information.Inlines.Add(new Run(returnDescription));
                }

                groupBoxInformation.Visibility = Visibility.Visible;
            }
            else
            {
                string variable = ((StiTreeViewItem)e.NewValue).Tag as string;
                // System-variable nodes are recognised by the braces ExpandedSystemVariables put
                // around the name; for example, {Line} is reduced to Line before the lookup.
                if (variable != null && variable.StartsWith("{", StringComparison.InvariantCulture) && variable.EndsWith("}", StringComparison.InvariantCulture))
                {
                    variable = variable.Substring(1, variable.Length - 2);
                    string description = StiSystemVariablesHelper.GetSystemVariableInfo(variable);
                    // A variable with no description falls through and the information box is
                    // hidden.
                    if (description != null)
                    {
                        information.Inlines.Clear();
                        information.Inlines.Add(new Bold(new Run(variable)));
                        information.Inlines.Add(new LineBreak());
                        information.Inlines.Add(new LineBreak());
                        information.Inlines.Add(new Run(description));

                        groupBoxInformation.Visibility = Visibility.Visible;
                        return;
                    }
                }

                // Any other node, such as a category, format or HTML tag, hides the information
                // box.
                groupBoxInformation.Visibility = Visibility.Collapsed;
            }
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            // The handler is attached to the tree, so OriginalSource is the item actually
            // expanded, which can be nested at any depth.
            var item = e.OriginalSource as StiTreeViewItem;
            object tag = item.InternalTag;
            // Only category roots carry an InternalTag, and each of the eight names selects its
            // own Expanded* method.
            if (tag != null)
            {
                if (tag is string stringTag)
                {
                    if (stringTag == "DataSources")
                        ExpandedDataSources(item);
                    else if (stringTag == "BusinessObjects")
                        ExpandedBusinessObjects(item);
                    else if (stringTag == "Variables")
                        ExpandedVariables(item);
                    else if (stringTag == "Resources")
                        ExpandedResources(item);
                    else if (stringTag == "SystemVariables")
                        ExpandedSystemVariables(item);
                    else if (stringTag == "Functions")
                        ExpandedFunctions(item);
                    else if (stringTag == "Format")
                        ExpandedFormats(item);
                    else if (stringTag == "HtmlTags")
                        ExpandedHtmlTags(item);
                }
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    // Nodes built by the data builder for sources, business objects, relations,
                    // columns and properties are filled lazily by the builder; nodes with other
                    // tags are ignored.
                    if (tag is StiDataSource || tag is StiBusinessObject
                        || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                    {
                        dataBuilderEx.ExpandedDataObject(item, true, true);
                    }
                }
            }
        }

        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            // Collapsing discards the children of data-source and business-object roots, and of
            // data-source, business-object and relation nodes. A fresh placeholder keeps the
            // expander, so the next expansion rebuilds from the current dictionary.
            bool collapse = false;
            var item = e.OriginalSource as StiTreeViewItem;
            object tag = item.InternalTag;
            if (tag != null)
            {
                if (tag is string stringTag && (stringTag == "DataSources" || stringTag == "BusinessObjects"))
                {
                    collapse = true;
                }
            }
            else
            {
                // Column and property nodes are not listed here, so they keep their children when
                // collapsed, and so do all other category roots.
                tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        collapse = true;
                    }
                }
            }

            if (collapse)
            {
                item.Items.Clear();
                var eitem = new StiEmptyTreeViewItem();
                item.Items.Add(eitem);
            }
        }

        #endregion

        #region Methods
        public StiWpfDictionaryControl()
        {
            InitializeComponent();

            // In the XAML designer, the control stops after loading its markup, so no handlers or
            // tree settings are applied.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvData);
            this.tvData.AllowDrop = true;
            this.tvData.BorderBrush = null;

            this.tvData.SelectedItemChanged += tvDataSelectedItemChanged;
            this.tvData.FocusVisualStyle = null;
            // Registering on tvData rather than on each item means the expand and collapse events
            // of every nested item reach one handler pair.
            this.tvData.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
            this.tvData.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));
        }
        #endregion

        #region Html tags
        /// <summary>
        /// Wraps a single tag string.
        /// </summary>
        public class HtmlTag
        {
            public string Tag;

            public HtmlTag(string tag)
            {
                Tag = tag;
            }
        }
        #endregion
    }
}
