/*
 * Shows a report dictionary as a WPF tree whose nodes are filled when they are first opened. Build
 * saves which nodes are open, clears the tree, and adds up to one top-level node each for data
 * sources, business objects, variables, system variables, functions, formats, HTML tags and
 * resources, then reopens the saved nodes. Most of these nodes start with a single
 * StiEmptyTreeViewItem placeholder, and TreeViewData_Expanded reads the node's InternalTag to call
 * the matching Expanded... method, which replaces the placeholder with real children; data-object
 * nodes go to the shared StiWpfDataBuilderEx instead. Collapsing data-source, business-object and
 * relation nodes puts the placeholder back, so they are rebuilt on the next expand. Designer must
 * be set before Build, since the expand handlers read Designer.Report.Dictionary, and selecting a
 * function or system variable fills the information panel with its signature and descriptions.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiDictionaryControl : UserControl, IStiWpfDictionaryControl
    {
        #region class DataInfo
        /// <summary>
        /// Describes one second-level entry under the data sources node before it becomes a tree
        /// item: a database, a data-store entry that is not report data, or a category that groups
        /// data sources. ExpandedDataSources fills a list of these, sorts it with DataInfoComparer
        /// and then turns each entry into a node.
        /// </summary>
        public class DataInfo
        {
            #region Properties
            /// <summary>
            /// Lowercased name used as the key into the hashtable of data-source lists, so "Demo"
            /// and "DEMO" share one entry.
            /// </summary>
            public string Key;
            public string Name;
            /// <summary>
            /// Sort key when aliases are in use; for data-store and category entries the
            /// constructor receives the same string as Name.
            /// </summary>
            public string Alias;
            /// <summary>
            /// Set only for database entries; null marks a data-store entry or a data-source
            /// category.
            /// </summary>
            public PriviVel Database;
            /// <summary>
            /// Caption for entries without a database; ExpandedDataSources builds a node from it
            /// when Database is null.
            /// </summary>
            public string DataName;
            /// <summary>
            /// Chooses the data-store icon in GetCategoryImageName; set for data-store entries and
            /// for categories whose first data source is a cross-tab, user or virtual source.
            /// </summary>
            public bool DataInStore;
            public StiData Data;
            /// <summary>
            /// Only entries with this flag get their DataInfo as the node Tag.
            /// </summary>
            public bool IsDataSourcesCategory;
            /// <summary>
            /// Set when a data source filed under the entry reports IsCloud.
            /// </summary>
            public bool IsCloud;
            #endregion

            /// <summary>
            /// String conversion yields the display name rather than the key.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Fills the five descriptive fields; the flags and Data keep their defaults until the
            /// caller sets them in an object initializer.
            /// </summary>
            public DataInfo(string key, string name, string alias, PriviVel database, string dataName)
            {
                this.Key = key;
                this.Name = name;
                this.Alias = alias;
                this.Database = database;
                this.DataName = dataName;
            }
        }
        #endregion

        #region class DataInfoComparer
        /// <summary>
        /// Orders DataInfo entries by Alias when aliases are shown and by Name otherwise, using
        /// string.CompareTo, which compares by the current culture. For example, with Name values
        /// "orders" and "Customers", "Customers" sorts first even though it starts with a capital
        /// letter.
        /// </summary>
        public class DataInfoComparer : IComparer<DataInfo>
        {
            #region IComparer<DataInfo> Members
            /// <summary>
            /// Fixed at construction; ExpandedDataSources passes the control's useAliases field.
            /// </summary>
            bool useAliases;

            public DataInfoComparer(bool useAliases)
            {
                this.useAliases = useAliases;
            }

            public int Compare(DataInfo x, DataInfo y)
            {
                // CompareTo is called on x's string, so x.Alias or x.Name must be non-null in the
                // branch taken.
                if (useAliases) return x.Alias.CompareTo(y.Alias);                
                return x.Name.CompareTo(y.Name);
            }
            #endregion
        }
        #endregion

        #region class HtmlTag
        /// <summary>
        /// Holds a single tag string in its Tag field.
        /// </summary>
        public class HtmlTag
        {
            public string Tag;

            public HtmlTag(string tag)
            {
                this.Tag = tag;
            }
        }
        #endregion

        #region Properties.Private
        /// <summary>
        /// Top-level category nodes. Formats, system variables, functions and HTML tags keep their
        /// node across rebuilds and re-add it to the tree. Data sources, business objects and
        /// resources get a new node on every build, and variables get one whenever the old node is
        /// no longer in the tree.
        /// </summary>
        private StiTreeViewItem formatsNode;
        private StiTreeViewItem boNode;
        private StiTreeViewItem systemVariablesNode;
        private StiTreeViewItem variablesNode;

        private StiTreeViewItem resourcesNode;
        private StiTreeViewItem functionsNode;
        /// <summary>
        /// Null when BuildData decided not to show data sources; SelectedDataByTag,
        /// SelectedAndExpandedDataByTag and SelectedDataSourceByTag return early in that case.
        /// </summary>
        internal StiTreeViewItem dataSourcesNode;
        private StiTreeViewItem htmlNode;

        /// <summary>
        /// Backing field for ShowHtmlFormatsNode; the formats and HTML nodes read it when they are
        /// first created.
        /// </summary>
        private bool showHtmlFormatsNode;

        /// <summary>
        /// Searches the data-sources node two levels deep: first the database or category nodes,
        /// then their direct children, which are the data source nodes. The match is reference
        /// equality on Tag, and dataSourcesNode must be non-null.
        /// </summary>
        private StiTreeViewItem GetDataSourceNodeByTag(object tag)
        {
            foreach (StiTreeViewItem treeItem in dataSourcesNode.Items)
            {
                if (treeItem.Tag == tag) return treeItem;

                foreach (StiTreeViewItem subTreeItem in treeItem.Items)
                {
                    if (subTreeItem.Tag == tag) return subTreeItem;
                }
            }

            return null;
        }
        #endregion

        public bool SimpleDragDrop = false;
        public bool CanDragDropHtmlTags = false;
        #region Consts
        public bool AddParentheses = true;
        public bool CanDragDropDataSource = true;
        public bool CanDragDropDataColumn = true;
        public bool CanDragDropResource = true;
        public bool CanDragDropBusinessObjectColumn = true;
        public bool CanDragDropTextFormat = true;
        public bool CanDragDropProperty = true;
        public bool CanDragDropVariable = true;
        public bool CanDragDropFunction = true;
        public bool CanDragDropTotals = true;
        public bool CanDragDropDataParameter = true;

        public bool CanBuildDatabase = false;
        public bool CanBuildParameters = false;

        public bool CanBuildTotals = true;

        public bool CanDragDrop;
        #endregion

        /// <summary>
        /// Local copy of the alias setting, read only as the DataInfoComparer argument in
        /// ExpandedDataSources; the UseAliases getter reads the data builder instead.
        /// </summary>
        private bool useAliases = true;
        /// <summary>
        /// Both accessors go through dataBuilderEx, so Build must have created it before this
        /// property is used; the setter keeps the local copy and the builder in step.
        /// </summary>
        internal bool UseAliases
        {
            get
            {
                return dataBuilderEx.UseAliases;
            }
            set
            {
                this.useAliases = value;
                this.dataBuilderEx.UseAliases = value;
            }
        }

        internal StiTreeViewItem DraggedNode = null;
        /// <summary>
        /// Builds data-source, business-object and nested data-object subtrees; created on the
        /// first Build with a report and reused afterwards.
        /// </summary>
        StiWpfDataBuilderEx dataBuilderEx;

        /// <summary>
        /// Separate node collection searched by SelectNodeByKey and SelectNodeByTag; the
        /// constructor starts it empty.
        /// </summary>
        internal Stimulsoft.Controls.Wpf.Nodes treeViewDataNodes;
        internal StiDesignerControl Designer;
        internal StiWpfNodesMemory NodesMemory;
        /// <summary>
        /// Report objects found in use, filled by RetrievalData in Build when showUsedObjects is
        /// true and reset to null otherwise.
        /// </summary>
        internal Hashtable UsedDataSources;
        internal Hashtable UsedColumns;
        internal Hashtable UsedRelations;

        #region Methods.Helpers
        /// <summary>
        /// Builds a tree header of the HTML tag icon followed by text made from five pieces that
        /// alternate plain and bold. For example, ("&lt;", "b", "&gt; &lt;/", "b", "&gt;") renders
        /// &lt;b&gt; &lt;/b&gt; with both b letters in bold. IsHitTestVisible is false, so mouse
        /// input passes through to the tree item.
        /// </summary>
        private static StackPanel CreateHtmlNodeContent(string textBefore, string key1Bold, string textCenter, string key2Bold, string textAfter)
        {
            var panel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            var img = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.HtmlTag().ToImage();
            img.Margin = new Thickness(0, 1, 0, 1);

            var content = new TextBlock { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            content.Inlines.Add(new Run(textBefore));
            content.Inlines.Add(new Bold(new Run(key1Bold)));
            content.Inlines.Add(new Run(textCenter));
            content.Inlines.Add(new Bold(new Run(key2Bold)));
            content.Inlines.Add(new Run(textAfter));

            panel.Children.Add(img);
            panel.Children.Add(content);

            return panel;
        }

        /// <summary>
        /// Same layout with the whole text in bold, except that the text is added before the icon,
        /// so the icon sits on the right.
        /// </summary>
        public static StackPanel CreateHtmlNodeBoldContent(string text)
        {
            var panel = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };

            var img = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.HtmlTag().ToImage();
            img.Margin = new Thickness(0, 1, 0, 1);

            var content = new TextBlock { Margin = new Thickness(2, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            content.Inlines.Add(new Bold(new Run(text)));

            panel.Children.Add(content);
            panel.Children.Add(img);

            return panel;
        }
        #endregion

        #region Build...
        #region Methods.Formats
        /// <summary>
        /// Creates the formats node with a placeholder child on the first call only. Later calls
        /// re-add the existing node collapsed, together with any children it already holds, so the
        /// format list is built once for the control's lifetime. Build clears treeViewData before
        /// calling this, which keeps the re-add from producing duplicates.
        /// </summary>
        public void BuildFormats()
        {
            if (formatsNode == null)
            {
                this.formatsNode = new StiTreeViewItem
                {
                    Visibility = ShowHtmlFormatsNode.ToVisibility(),
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Format"), StiDesignerWpfImages.Actions.TextFormat().ToImage()),
                    InternalTag = "Format"
                };

                // The placeholder gives the node an expander; ExpandedFormats replaces it on the
                // first expand.
                var node = new StiEmptyTreeViewItem();
                this.formatsNode.Items.Add(node);
            }

            this.formatsNode.IsExpanded = false;
            treeViewData.Items.Add(this.formatsNode);
        }

        /// <summary>
        /// Fills the formats node on its first expand, detected by the lone placeholder child; once
        /// it is filled, later expands leave it unchanged. Each enabled format service becomes one
        /// node tagged with the service object, with an icon chosen by its type.
        /// </summary>
        private void ExpandedFormats(StiTreeViewItem formatsNode)
        {
            if (formatsNode.Items.Count == 1 && formatsNode.Items[0] is StiEmptyTreeViewItem)
            {
                // BeginInit and EndInit bracket the batch of item changes on the tree.
                treeViewData.BeginInit();
                formatsNode.Items.Clear();

                // Only services with ServiceEnabled set are listed, in the order
                // StiOptions.Services.Formats returns them.
                foreach (StiFormatService service in
                    StiOptions.Services.Formats.Where(s => s.ServiceEnabled))
                {
                    Image image;
                    // The first matching type in this chain wins, so a service class tested after
                    // its base class would get the base class's icon; any unlisted service gets
                    // the generic text-format icon.
                    if (service is StiGeneralFormatService) image = StiDesignerWpfImages.Formats.General().ToImage();
                    else if (service is StiPercentageFormatService) image = StiDesignerWpfImages.Formats.Percentage().ToImage();
                    else if (service is StiCurrencyFormatService) image = StiDesignerWpfImages.Formats.Currency().ToImage();
                    else if (service is StiBooleanFormatService) image = StiDesignerWpfImages.Formats.Boolean().ToImage();
                    else if (service is StiDateFormatService) image = StiDesignerWpfImages.Formats.Date().ToImage();
                    else if (service is StiNumberFormatService) image = StiDesignerWpfImages.Formats.Number().ToImage();
                    else if (service is StiTimeFormatService) image = StiDesignerWpfImages.Formats.Time().ToImage();
                    else image = StiDesignerWpfImages.Actions.TextFormat().ToImage();

                    var node = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(service.ServiceName, image),
                        Tag = service
                    };
                    formatsNode.Items.Add(node);
                }

                treeViewData.EndInit();
            }
        }
        #endregion

        #region Methods.BusinessObjects
        /// <summary>
        /// Creates a new business-objects node holding only a placeholder; Build calls this only
        /// when the dictionary has at least one business object, and the content is built on expand
        /// from the designer's report.
        /// </summary>
        public void BuildBusinessObjects(StiDictionary dictionary)
        {
            this.boNode = new StiTreeViewItem { InternalTag = "BusinessObjects" };
            boNode.Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.BusinessObject().ToImage());

            var node = new StiEmptyTreeViewItem();
            boNode.Items.Add(node);

            treeViewData.Items.Add(boNode);
        }

        /// <summary>
        /// Builds and opens the business-objects node when it is collapsed; does nothing when
        /// boNode is null or already open.
        /// </summary>
        internal void SelectedBusinessObjectsByTag(object tag)
        {
            if (boNode != null)
            {
                if (!boNode.IsExpanded)
                {
                    ExpandedBusinessObjects(boNode);
                }
            }
        }

        /// <summary>
        /// Rebuilds the business-object subtree on every call, without testing for the placeholder,
        /// by passing the report's business objects to dataBuilderEx with parameters shown.
        /// TreeViewData_Collapsed puts a placeholder back on collapse, so each expand starts from
        /// current data.
        /// </summary>
        private void ExpandedBusinessObjects(StiTreeViewItem boNode)
        {
            treeViewData.BeginInit();
            boNode.Items.Clear();

            StiDictionary dictionary = this.Designer.Report.Dictionary;
            this.dataBuilderEx.ShowParameters = true;
            this.dataBuilderEx.BuildBusinessObjects(dictionary.BusinessObjects, boNode.Items, dictionary, true, true);

            treeViewData.EndInit();

            // Opens the node when this is called directly rather than from the Expanded event.
            boNode.IsExpanded = true;
        }
        #endregion

        #region Methods.SystemVariables
        /// <summary>
        /// Same create-once pattern as BuildFormats: the node and its placeholder are made on the
        /// first call and re-added collapsed on later ones.
        /// </summary>
        public void BuildSystemVariables()
        {
            if (this.systemVariablesNode == null)
            {
                this.systemVariablesNode = new StiTreeViewItem
                {
                    InternalTag = "SystemVariables",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "SystemVariables"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.SystemVariable().ToImage())
                };

                var node = new StiEmptyTreeViewItem();
                this.systemVariablesNode.Items.Add(node);
            }

            this.systemVariablesNode.IsExpanded = false;
            treeViewData.Items.Add(this.systemVariablesNode);
        }

        /// <summary>
        /// Fills the node on its first expand only. The names come from the V2 helper when the
        /// report uses EngineV2, and from the report-aware helper otherwise. Each name becomes a
        /// node whose Tag is the name in braces, e.g. "{X}" for X; TreeViewData_SelectedItemChanged
        /// strips the braces again to look up the description.
        /// </summary>
        public void ExpandedSystemVariables(StiTreeViewItem systemVariablesNode)
        {
            if (systemVariablesNode.Items.Count == 1 && systemVariablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                treeViewData.BeginInit();
                systemVariablesNode.Items.Clear();

                var systemVariables = this.Designer.Report != null && this.Designer.Report.EngineVersion == StiEngineVersion.EngineV2 ?
                    StiSystemVariablesHelper.GetSystemVariablesV2() : StiSystemVariablesHelper.GetSystemVariables(this.Designer.Report);

                // Icons pair with names by position: entry i of the list gets icons[i]. The list
                // must keep this order and hold at most the array's 26 entries, or the index
                // throws IndexOutOfRangeException.
                var icons = new Image[]
                {
                    StiControlsWpfImages.Dictionary.SystemVariableColumn().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableLine().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineABC().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableLineRoman().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableGroupLine().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageLine().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNumber().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNumberThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNofM().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageNofMThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableTotalPageCount().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableTotalPageCountThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsFirstPage().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsFirstPageThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsLastPage().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableIsLastPageThrough().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariablePageCopyNumber().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportAlias().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportAuthor().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportChanged().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportCreated().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportDescription().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableReportName().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableTime().ToImage(),
                    StiControlsWpfImages.Dictionary.SystemVariableToday().ToImage()
                };

                // Indexing by position rather than foreach is what lets each name take the icon at
                // the same index.
                for (int index = 0; index < systemVariables.Count; index++)
                {
                    var sysVar = systemVariables[index];

                    var node = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(sysVar, icons[index]),
                        Tag = "{" + sysVar + "}"
                    };
                    systemVariablesNode.Items.Add(node);
                }

                treeViewData.EndInit();
            }
        }
        #endregion

        #region Methods.Variables
        /// <summary>
        /// After Build has cleared the tree the old node is no longer contained, so a new hidden
        /// node is created and added. When this is called again while the node is still in the
        /// tree, as AddNewVariable does, the existing node is only collapsed. In both cases its
        /// children are reset, and a placeholder is added and the node shown only if the dictionary
        /// has variables.
        /// </summary>
        private void BuildVariables(StiDictionary dictionary)
        {
            if (!treeViewData.Items.Contains(variablesNode))
            {
                this.variablesNode = new StiTreeViewItem
                {
                    InternalTag = "Variables",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Variables"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Variable().ToImage()),
                    Visibility = Visibility.Collapsed
                };
                treeViewData.Items.Add(variablesNode);
            }
            else variablesNode.IsExpanded = false;

            // Dropping old children here makes the next expand rebuild the variable list from the
            // dictionary.
            variablesNode.Items.Clear();

            if (dictionary.Variables.Count > 0)
            {
                var node = new StiEmptyTreeViewItem();
                variablesNode.Items.Add(node);
                variablesNode.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Selects the node for a variable by reference. It checks top-level nodes and, for
        /// category variables, their direct children; a match inside a category also opens that
        /// category. Every node under variablesNode must carry a StiVariable tag, or the cast
        /// throws.
        /// </summary>
        private void SelectedVariablesByTag(StiVariable tag)
        {
            foreach (StiTreeViewItem node in variablesNode.Items)
            {
                var variable = (StiVariable)node.Tag;

                if (tag == variable)
                {
                    node.IsSelected = true;
                    return;
                }

                else if (variable.IsCategory)
                {
                    foreach (StiTreeViewItem childNode in node.Items)
                    {
                        variable = (StiVariable)childNode.Tag;

                        if (tag == variable)
                        {
                            node.IsExpanded = true;
                            childNode.IsSelected = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the node is still collapsed with only its placeholder, showing and expanding it is
        /// enough, because the Expanded handler fills it from the current dictionary. Otherwise
        /// BuildVariables resets the node to a placeholder first, so expanding rebuilds it with the
        /// new variable before the selection runs.
        /// </summary>
        internal void AddNewVariable(StiVariable variable)
        {
            if (!variablesNode.IsExpanded && variablesNode.Items.Count == 1 && variablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                variablesNode.Visibility = Visibility.Visible;
                variablesNode.IsExpanded = true;
                this.SelectedVariablesByTag(variable);
            }
            else
            {
                this.BuildVariables(this.Designer.Report.Dictionary);
                variablesNode.IsExpanded = true;
                this.SelectedVariablesByTag(variable);
            }
        }

        /// <summary>
        /// Updates a node's caption after its variable changes. Category nodes keep their image and
        /// only get new label text. The label is the second child of the header, which must be a
        /// StackPanel with a TextBlock there. Other variables get a new header with a freshly
        /// computed name and image.
        /// </summary>
        internal void EditVariable(StiTreeViewItem node, StiVariable variable, StiReport report)
        {
            if (variable.IsCategory)
            {
                var label = (TextBlock)((StackPanel)node.Header).Children[1];
                label.Text = variable.Category;
            }
            else
            {
                // useAliases is a bool? that is null when the report or its designer is missing;
                // the == true test treats null as false, so alias-only display needs both the
                // option and a designer using aliases.
                var useAliases = report?.Designer?.UseAliases;
                var variableName = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && useAliases == true);
                Image variableImage = StiCloudDataBuilderEx.GetImageFromVariable(variable);

                node.Header = StiCloudDataBuilderEx.GetNodeContent(variableName, variableImage);
            }
        }

        /// <summary>
        /// Removes a variable's node and moves the selection to a neighbour. At top level, removing
        /// index 2 of five nodes selects the node now at index 1, and removing index 0 selects the
        /// new first node. If no top-level nodes remain, the variables node is hidden and the first
        /// item of the tree is selected. Inside a category, only categories whose name equals the
        /// variable's Category are searched.
        /// </summary>
        internal void RemoveVariable(StiVariable variable)
        {
            foreach (StiTreeViewItem node in variablesNode.Items)
            {
                var sv = (StiVariable)node.Tag;

                if (variable == sv)
                {
                    var index = variablesNode.Items.IndexOf(node);
                    variablesNode.Items.Remove(node);

                    if (variablesNode.Items.Count > 0)
                    {
                        if (index > 0) index--;

                        ((StiTreeViewItem)variablesNode.Items[index]).IsSelected = true;
                    }
                    else
                    {
                        variablesNode.Visibility = Visibility.Collapsed;
                        ((StiTreeViewItem)treeViewData.Items[0]).IsSelected = true;
                    }

                    // Returning right after Remove keeps the foreach from advancing over the
                    // collection it just changed.
                    return;
                }

                else if (sv.IsCategory && variable.Category == sv.Category)
                {
                    foreach (StiTreeViewItem childNode in node.Items)
                    {
                        var childVariable = (StiVariable)childNode.Tag;

                        if (variable == childVariable)
                        {
                            var index = node.Items.IndexOf(childNode);
                            node.Items.Remove(childNode);

                            //to select
                            if (node.Items.Count > 0)
                            {
                                if (index > 0) index--;

                                ((StiTreeViewItem)node.Items[index]).IsSelected = true;
                            }
                            else node.IsSelected = true;

                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the variables node on its first expand. Variables hidden by the restrictions are
        /// skipped. The rest go either at top level or under a category folder, which is created
        /// when the first variable of that category is met and remembered in nodeCategories.
        /// </summary>
        private void ExpandedVariables(StiTreeViewItem variablesNode)
        {
            if (variablesNode.Items.Count == 1 && variablesNode.Items[0] is StiEmptyTreeViewItem)
            {
                treeViewData.BeginInit();

                this.variablesNode.Items.Clear();
                var dictionary = this.Designer.Report.Dictionary;

                var nodeCategories = new Dictionary<string, StiTreeViewItem>();

                // ToList takes a snapshot, because GetCategoryVariable can add category variables
                // to dictionary.Variables while this loop runs.
                var list = dictionary.Variables.ToList();
                foreach (var variable in list)
                {
                    if (dictionary.Restrictions.IsAllowShow(variable.Name, StiDataType.Variable))
                    {
                        var currentNode = variablesNode;

                        // An empty Category keeps the variable at top level.
                        if (variable.Category.Length > 0)
                        {
                            if (!nodeCategories.ContainsKey(variable.Category))
                            {
                                // The folder icon follows the Inherited flag of the first variable
                                // met in that category.
                                var categoryImage = variable.Inherited
                                    ? StiControlsWpfImages.Dictionary.LockedCategory().ToImage()
                                    : StiControlsWpfImages.Dictionary.Category().ToImage();

                                var node = new StiTreeViewItem
                                {
                                    Header = StiCloudDataBuilderEx.GetNodeContent(variable.Category, categoryImage),
                                    Tag = this.GetCategoryVariable(variable.Category)
                                };
                                nodeCategories.Add(variable.Category, node);
                                variablesNode.Items.Add(node);
                                currentNode = node;
                            }
                            else currentNode = nodeCategories[variable.Category];
                        }

                        // Entries with an empty Name add no leaf node, though they can still
                        // create their category folder above.
                        if (variable.Name.Length > 0)
                        {
                            var variableImage = StiCloudDataBuilderEx.GetImageFromVariable(variable);
                            var useAliases = dictionary.Report?.Designer?.UseAliases;
                            var variableName = variable.ToString(StiOptions.Dictionary.ShowOnlyAliasForVariable && useAliases == true);

                            var node = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetNodeContent(variableName, variableImage),
                                Tag = variable
                            };
                            currentNode.Items.Add(node);
                        }
                    }
                }

                treeViewData.EndInit();
            }

            // Runs even when nothing was rebuilt, so a direct call also opens the node.
            variablesNode.IsExpanded = true;
        }

        /// <summary>
        /// Returns the variable marked IsCategory for a category name, or creates one and adds it
        /// to the report dictionary, so every category node gets a StiVariable tag. The first time
        /// a category without such a marker is shown, this changes the report's variable list.
        /// </summary>
        private StiVariable GetCategoryVariable(string category)
        {
            var variable = this.Designer.Report.Dictionary.Variables.ToList().FirstOrDefault(v => v.Category == category && v.IsCategory);

            if (variable == null)
            {
                variable = new StiVariable(category);
                this.Designer.Report.Dictionary.Variables.Add(variable);
            }

            return variable;
        }
        #endregion

        #region Methods.Resources
        /// <summary>
        /// Both branches open the resources node and select the resource. The first branch also
        /// makes the node visible when only the placeholder is present. The selection finds the
        /// resource only after expansion has put it in the node.
        /// </summary>
        internal void AddNewResource(StiResource resource)
        {
            if (!resourcesNode.IsExpanded && resourcesNode.Items.Count == 1 && resourcesNode.Items[0] is StiEmptyTreeViewItem)
            {
                resourcesNode.Visibility = Visibility.Visible;
                resourcesNode.IsExpanded = true;
                this.SelectedResourcesByTag(resource);
            }
            else
            {
                resourcesNode.IsExpanded = true;
                this.SelectedResourcesByTag(resource);
            }
        }

        /// <summary>
        /// Creates a new resources node on every call. A placeholder is added only if at least one
        /// resource passes the restrictions; the loop stops at the first such resource.
        /// </summary>
        public void BuildResources(StiDictionary dictionary)
        {
            this.resourcesNode = new StiTreeViewItem
            {
                InternalTag = "Resources",
                Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Resources"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Resources().ToImage())
            };

            bool aliasesResourceExist = false;
            foreach (StiResource resource in dictionary.Resources)
            {
                if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                {
                    aliasesResourceExist = true;
                    break;
                }
            }

            if (aliasesResourceExist)
            {
                var node = new StiEmptyTreeViewItem();
                resourcesNode.Items.Add(node);
            }
            // When ShowEmptyResourcesCategory is off, the node is added to the tree only when
            // resources exist.
            if (aliasesResourceExist || StiOptions.Designer.Panels.Dictionary.ShowEmptyResourcesCategory)
            {
                treeViewData.Items.Add(resourcesNode);
            }
        }

        /// <summary>
        /// Variant of the variable selection that takes an object. At top level it looks into any
        /// node with children, not only category variables. Calls whose argument is typed
        /// StiVariable bind to the more specific overload above instead. Each node Tag must still
        /// be a StiVariable for the casts to succeed.
        /// </summary>
        internal void SelectedVariablesByTag(object tag)
        {
            foreach (StiTreeViewItem node in variablesNode.Items)
            {
                var variable = (StiVariable)node.Tag;

                if (tag == variable)
                {
                    node.IsSelected = true;
                    return;
                }
                else if (node.Items.Count > 0)
                {
                    foreach (StiTreeViewItem childNode in node.Items)
                    {
                        var childVariable = (StiVariable)childNode.Tag;

                        if (tag == childVariable)
                        {
                            node.IsExpanded = true;
                            childNode.IsSelected = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the direct children of the resources node, comparing by reference; every
        /// child Tag must be a StiResource.
        /// </summary>
        internal void SelectedResourcesByTag(object tag)
        {
            foreach (StiTreeViewItem node in resourcesNode.Items)
            {
                var resource = (StiResource)node.Tag;

                if (tag == resource)
                {
                    node.IsSelected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the resources node on its first expand with one node per visible, named resource.
        /// The icon is chosen from the resource type, and the name shows only the alias when the
        /// option and the designer's alias setting are both on.
        /// </summary>
        private void ExpandedResources(StiTreeViewItem resourcesNode)
        {
            if (resourcesNode.Items.Count == 1 && resourcesNode.Items[0] is StiEmptyTreeViewItem)
            {
                treeViewData.BeginInit();

                resourcesNode.Items.Clear();
                var dictionary = this.Designer != null && this.Designer.Report != null ? this.Designer.Report.Dictionary : null;

                foreach (StiResource resource in dictionary.Resources)
                {
                    if (dictionary.Restrictions.IsAllowShow(resource.Name, StiDataType.Resource))
                    {
                        var currentNode = resourcesNode;

                        if (resource.Name.Length > 0)
                        {
                            StiScaleImage scaleImage;
                            // Equality tests on Type in order; any type not listed gets the
                            // generic resource icon.
                            if (resource.Type == StiResourceType.Image) scaleImage = StiControlsWpfImages.Dictionary.ResourceImage();
                            else if (resource.Type == StiResourceType.Csv) scaleImage = StiControlsWpfImages.Dictionary.ResourceCsv();
                            else if (resource.Type == StiResourceType.Dbf) scaleImage = StiControlsWpfImages.Dictionary.ResourceDbf();
                            else if (resource.Type == StiResourceType.Json) scaleImage = StiControlsWpfImages.Dictionary.ResourceJson();
                            else if (resource.Type == StiResourceType.Gis) scaleImage = StiControlsWpfImages.Dictionary.ResourceGis();
                            else if (resource.Type == StiResourceType.Report) scaleImage = StiControlsWpfImages.Dictionary.ResourceReport();
                            else if (resource.Type == StiResourceType.ReportSnapshot) scaleImage = StiControlsWpfImages.Dictionary.ResourceReportSnapshot();
                            else if (resource.Type == StiResourceType.Rtf) scaleImage = StiControlsWpfImages.Dictionary.ResourceRtf();
                            else if (resource.Type == StiResourceType.Xml) scaleImage = StiControlsWpfImages.Dictionary.ResourceXml();
                            else if (resource.Type == StiResourceType.Xsd) scaleImage = StiControlsWpfImages.Dictionary.ResourceXsd();
                            else if (resource.Type == StiResourceType.Excel) scaleImage = StiControlsWpfImages.Dictionary.ResourceExcel();
                            else if (resource.Type == StiResourceType.FontEot) scaleImage = StiControlsWpfImages.Dictionary.ResourceFontEot();
                            else if (resource.Type == StiResourceType.FontOtf) scaleImage = StiControlsWpfImages.Dictionary.ResourceFontOtf();
                            else if (resource.Type == StiResourceType.FontTtc) scaleImage = StiControlsWpfImages.Dictionary.ResourceFontTtc();
                            else if (resource.Type == StiResourceType.FontTtf) scaleImage = StiControlsWpfImages.Dictionary.ResourceFontTtf();
                            else if (resource.Type == StiResourceType.FontWoff) scaleImage = StiControlsWpfImages.Dictionary.ResourceFontWoff();
                            else if (resource.Type == StiResourceType.Txt) scaleImage = StiControlsWpfImages.Dictionary.ResourceTxt();
                            else if (resource.Type == StiResourceType.Pdf) scaleImage = StiControlsWpfImages.Dictionary.ResourcePdf();
                            else if (resource.Type == StiResourceType.Word) scaleImage = StiControlsWpfImages.Dictionary.ResourceWord();
                            else if (resource.Type == StiResourceType.Map) scaleImage = StiControlsWpfImages.Dictionary.ResourceMap();
                            else scaleImage = StiControlsWpfImages.Dictionary.Resource();

                            var useAliases = dictionary.Report?.Designer?.UseAliases;
                            var resourceName = resource.ToString(StiOptions.Dictionary.ShowOnlyAliasForResource && useAliases == true);

                            var node = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetNodeContent(resourceName, scaleImage.ToImage()),
                                Tag = resource
                            };
                            node.IsSelected = true;
                            currentNode.Items.Add(node);
                        }
                    }
                }

                treeViewData.EndInit();
            }

            resourcesNode.IsExpanded = true;
        }
        #endregion

        #region Methods.Functions
        /// <summary>
        /// Unlike the formats node, the functions node is reset to a single placeholder on every
        /// call, so the next expand rebuilds the list and picks up changes to user functions. The
        /// Contains check lets AddNewUserFunction call this while the node is already in the tree
        /// without adding it twice.
        /// </summary>
        public void BuildFunctions()
        {
            if (this.functionsNode == null)
            {
                this.functionsNode = new StiTreeViewItem
                {
                    InternalTag = "Functions",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Functions"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Function().ToImage())
                };

                functionsNode.Items.Add(new StiEmptyTreeViewItem());
            }
            else
            {
                functionsNode.Items.Clear();
                functionsNode.Items.Add(new StiEmptyTreeViewItem());
            }

            if (!treeViewData.Items.Contains(functionsNode))
            {
                treeViewData.Items.Add(functionsNode);
            }

            functionsNode.IsExpanded = false;
        }

        /// <summary>
        /// Builds the function tree on the first expand: one folder per category, sorted by name.
        /// The categories come from the system function groups plus the custom categories of user
        /// functions. Inside each folder, system functions come first, arranged by group, and the
        /// user functions whose category name matches the folder follow them.
        /// </summary>
        private void ExpandedFunctions(StiTreeViewItem functionsNode)
        {
            if (functionsNode.Items.Count == 1 && functionsNode.Items[0] is StiEmptyTreeViewItem)
            {
                treeViewData.BeginInit();

                functionsNode.Items.Clear();
                var dictionary = this.Designer.Report.Dictionary;
                var systemFunctions = StiFunctions.GetFunctionsGrouppedInCategories();
                var categoryList = new List<string>();
                foreach (var category in systemFunctions.Keys)
                {
                    // The cast requires every key of the grouped table to be a string.
                    categoryList.Add((string)category);
                }

                var userFunctions = dictionary.UserFunctions.ToList();
                foreach (StiUserFunction function in userFunctions)
                {
                    if (function.Category == StiFunctionCategory.Custom)
                    {
                        // Only Custom user functions with a non-empty custom category add a
                        // folder; a name already in the list is not added again.
                        if (!string.IsNullOrEmpty(function.CustomCategory) && !categoryList.Contains(function.CustomCategory))
                        {
                            categoryList.Add(function.CustomCategory);
                        }
                    }
                }

                // List.Sort uses the default string comparer, so folder order follows the current
                // culture.
                categoryList.Sort();
                var report = dictionary.Report;
                foreach (string category in categoryList)
                {
                    var parentCategoryNode = new StiTreeViewItem
                    {
                        Tag = category,
                        Header = StiCloudDataBuilderEx.GetNodeContent(category, StiControlsWpfImages.Actions.Folder().ToImage())
                    };
                    functionsNode.Items.Add(parentCategoryNode);

                    // Categories that exist only for user functions have no entry in the table; an
                    // empty list is stored for them so the group loop below adds nothing.
                    var list = (systemFunctions[category] as List<StiFunction>);
                    if (list == null)
                    {
                        list = new List<StiFunction>();
                        systemFunctions.Add(category, list);
                    }

                    // A Hashtable keyed by group name removes duplicates: three overloads sharing
                    // one GroupFunctionName produce one group.
                    var hashGroups = new Hashtable();
                    foreach (var function in list)
                    {
                        hashGroups[function.GroupFunctionName]= function.GroupFunctionName;
                    }

                    var groups = new string[hashGroups.Count];
                    hashGroups.Keys.CopyTo(groups, 0);
                    Array.Sort(groups);

                    foreach (var groupName in groups)
                    {
                        // The overloads are fetched again from the report by group name and
                        // sorted, and their number decides the layout below.
                        var functions = StiFunctions.GetFunctions(report, groupName, false);
                        Array.Sort(functions);

                        var nodeFunction = parentCategoryNode;

                        // A group with three overloads becomes a group node with those three
                        // functions as children, while a group with a single function puts it
                        // straight into the category folder.
                        if (functions.Length > 1)
                        {
                            nodeFunction = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetNodeContent(groupName, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Function().ToImage())
                            };
                            parentCategoryNode.Items.Add(nodeFunction);
                        }

                        foreach (var function in functions)
                        {
                            var node = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetFunctionContent(function, dictionary.Report.ScriptLanguage, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Function().ToImage()),
                                Tag = function
                            };
                            nodeFunction.Items.Add(node);
                        }
                    }

                    // Each matched user function is removed from the working list, so it cannot be
                    // placed again under a later category.
                    var currentUserFunctions = userFunctions.Where(x => StiUserFunctionHelper.GetCategoryName(x) == category).ToArray();
                    if (currentUserFunctions.Length > 0)
                    {
                        foreach (StiUserFunction function in currentUserFunctions)
                        {
                            userFunctions.Remove(function);

                            var node = new StiTreeViewItem
                            {
                                Header = StiCloudDataBuilderEx.GetUserFunctionContent(function, dictionary.Report.ScriptLanguage, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.UserFunction().ToImage()),
                                Tag = function
                            };
                            parentCategoryNode.Items.Add(node);

                        }
                    }
                }

                treeViewData.EndInit();
            }
        }

        /// <summary>
        /// Mirrors AddNewVariable: when only the placeholder is present, expanding fills the node
        /// from the dictionary. Otherwise BuildFunctions resets the node first, so the expand
        /// rebuilds it including the new function.
        /// </summary>
        internal void AddNewUserFunction(StiUserFunction userFunction)
        {
            if (!functionsNode.IsExpanded && functionsNode.Items.Count == 1 && functionsNode.Items[0] is StiEmptyTreeViewItem)
            {
                functionsNode.Visibility = Visibility.Visible;
                functionsNode.IsExpanded = true;
                this.SelectedUserFunctionByTag(userFunction);
            }
            else
            {
                BuildFunctions();
                functionsNode.IsExpanded = true;
                this.SelectedUserFunctionByTag(userFunction);
            }
        }

        /// <summary>
        /// Maps the function's category to the folder name, using the custom name for Custom. It
        /// then finds the folder whose string Tag equals that name, opens it and selects the user
        /// function among its direct children. An unmapped category leaves the name null, so no
        /// folder matches.
        /// </summary>
        internal void SelectedUserFunctionByTag(StiUserFunction userFunction)
        {
            string category = null;
            switch (userFunction.Category)
            {
                case StiFunctionCategory.Data:
                    category = "Data";
                    break;
                case StiFunctionCategory.DateTime:
                    category = "DateTime";
                    break;
                case StiFunctionCategory.Drawing:
                    category = "Drawing";
                    break;
                case StiFunctionCategory.Math:
                    category = "Math";
                    break;
                case StiFunctionCategory.Programming:
                    category = "Programming";
                    break;
                case StiFunctionCategory.Strings:
                    category = "Strings";
                    break;
                case StiFunctionCategory.Totals:
                    category = "Totals";
                    break;
                case StiFunctionCategory.Custom:
                    category = userFunction.CustomCategory;
                    break;
            }

            // Category folders carry a string Tag; top-level nodes tagged with the user function
            // itself are the other case checked.
            foreach (StiTreeViewItem node in functionsNode.Items)
            {
                var category1 = node.Tag as string;

                if (category1 != null && category1 == category)
                {
                    node.IsExpanded = true;

                    foreach (StiTreeViewItem uFunctionNode in node.Items)
                    {
                        if (uFunctionNode.Tag == userFunction)
                        {
                            uFunctionNode.IsSelected = true;
                            uFunctionNode.BringIntoView();
                            return;
                        }
                    }

                    // The search ends at the first matching folder even when the function is not
                    // among its children.
                    return;
                }

                else
                {
                    var uFunction = node.Tag as StiUserFunction;

                    if (uFunction != null && uFunction == userFunction)
                    {
                        node.IsSelected = true;
                        node.BringIntoView();
                    }
                }
            }
        }
        #endregion

        #region Methods.HtmlTags
        /// <summary>
        /// Create-once like BuildFormats. The node's first visibility comes from
        /// ShowHtmlFormatsNode, and later changes reach it through that property's setter.
        /// </summary>
        public void BuildHtmlTags()
        {
            if (this.htmlNode == null)
            {
                this.htmlNode = new StiTreeViewItem { Visibility = ShowHtmlFormatsNode.ToVisibility(), InternalTag = "HtmlTags" };
                htmlNode.Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "HtmlTags"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.HtmlTag().ToImage());

                var node = new StiEmptyTreeViewItem();
                htmlNode.Items.Add(node);
            }

            htmlNode.IsExpanded = false;
            treeViewData.Items.Add(htmlNode);
        }

        /// <summary>
        /// Fills the HTML node with a fixed list of snippets on its first expand. Each node's Tag
        /// holds the full snippet, with the literal IDENT between the opening and closing tag. The
        /// header shows the tag pair with an empty body, and the last six entries, a line break tag
        /// and character entities, are shown in bold.
        /// </summary>
        private void ExpandedHtmlTags(StiTreeViewItem htmlNode)
        {
            if (htmlNode.Items.Count == 1 && htmlNode.Items[0] is StiEmptyTreeViewItem)
            {
                treeViewData.BeginInit();
                htmlNode.Items.Clear();

                var node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "b", "> </", "b", ">"),
                    Tag = "<b>IDENT</b>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "i", "> </", "i", ">"),
                    Tag = "<i>IDENT</i>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "u", "> </", "u", ">"),
                    Tag = "<u>IDENT</u>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "s", "> </", "s", ">"),
                    Tag = "<s>IDENT</s>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "sub", "> </", "sub", ">"),
                    Tag = "<sub>IDENT</sub>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "sup", "> </", "sup", ">"),
                    Tag = "<sup>IDENT</sup>"
                };
                htmlNode.Items.Add(node);

                // The header repeats the snippet's attributes, so what is shown matches what the
                // Tag holds.
                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "font", " color=\"red\" face=\"Arial\" size=\"8\"> </", "font", ">"),
                    Tag = "<font color=\"red\" face=\"Arial\" size=\"8\">IDENT</font>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "font-name", "=\"Arial\"> </", "font-name", ">"),
                    Tag = "<font-name=\"Arial\">IDENT</font-name>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "font-size", "=\"8\"> </", "font-size", ">"),
                    Tag = "<font-size=\"8\">IDENT</font-size>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "font-color", "=\"red\"> </", "font-color", ">"),
                    Tag = "<font-color=\"red\">IDENT</font-color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "color", "=\"red\"> </", "color", ">"),
                    Tag = "<color=\"red\">IDENT</color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "background-color", "=\"red\"> </", "background-color", ">"),
                    Tag = "<background-color=\"red\">IDENT</background-color>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "letter-spacing", "=\"0\"> </", "letter-spacing", ">"),
                    Tag = "<letter-spacing=\"0\">IDENT</letter-spacing>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "word-spacing", "=\"0\"> </", "word-spacing", ">"),
                    Tag = "<word-spacing=\"0\">IDENT</word-spacing>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "line-height", "=\"1\"> </", "line-height", ">"),
                    Tag = "<line-height=\"1\">IDENT</line-height>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"left\"> </", "text-align", ">"),
                    Tag = "<text-align=\"left\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"center\"> </", "text-align", ">"),
                    Tag = "<text-align=\"center\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"right\"> </", "text-align", ">"),
                    Tag = "<text-align=\"right\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeContent("<", "text-align", "=\"justify\"> </", "text-align", ">"),
                    Tag = "<text-align=\"justify\">IDENT</text-align>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("<br>"),
                    Tag = "<br>"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("&amp;"),
                    Tag = "&amp;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("&lt;"),
                    Tag = "&lt;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("&gt;"),
                    Tag = "&gt;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("&quot;"),
                    Tag = "&quot;"
                };
                htmlNode.Items.Add(node);

                node = new StiTreeViewItem
                {
                    Header = CreateHtmlNodeBoldContent("&nbsp;"),
                    Tag = "&nbsp;"
                };
                htmlNode.Items.Add(node);

                treeViewData.EndInit();
            }
        }
        #endregion

        #region Methods.DataBase
        /// <summary>
        /// Resets dataSourcesNode first, so a report without visible data and without the
        /// show-empty option leaves it null for the lookups that test it. When data exists, the
        /// node gets a placeholder and is selected and opened at once; setting IsExpanded raises
        /// the expanded event, whose handler calls ExpandedDataSources.
        /// </summary>
        private void BuildData()
        {
            this.dataSourcesNode = null;
            bool containsDataSources = this.ContainsDataSources();

            if (containsDataSources || StiOptions.Designer.Panels.Dictionary.ShowEmptyDataSourcesCategory)
            {
                this.dataSourcesNode = new StiTreeViewItem
                {
                    InternalTag = "DataSources",
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"), StiControlsWpfImages.Dictionary.DataSource().ToImage())
                };
                treeViewData.Items.Add(dataSourcesNode);

                if (containsDataSources)
                {
                    dataSourcesNode.Items.Add(new StiEmptyTreeViewItem());
                    dataSourcesNode.IsSelected = true;
                    dataSourcesNode.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// Removes the data-sources node once it has no children at all; a node that still holds
        /// only its placeholder counts as non-empty.
        /// </summary>
        internal void CheckDataSourcesNode()
        {
            if (dataSourcesNode != null && dataSourcesNode.Items.Count == 0 && treeViewData.Items.Contains(dataSourcesNode))
            {
                treeViewData.Items.Remove(dataSourcesNode);
            }
        }

        /// <summary>
        /// Rebuilds the data-sources children if the node is collapsed. It then selects the first
        /// direct child, a database or category node, whose Tag is the given object by reference,
        /// and opens it when needExpanded is set.
        /// </summary>
        internal void SelectedDataByTag(object tag, bool needExpanded = false)
        {
            if (dataSourcesNode == null) return;

            if (!dataSourcesNode.IsExpanded)
                this.ExpandedDataSources(dataSourcesNode);

            foreach (StiTreeViewItem node in dataSourcesNode.Items)
            {
                if (node.Tag == tag)
                {
                    if (needExpanded) node.IsExpanded = true;

                    node.IsSelected = true;
                    node.BringIntoView();
                    return;
                }
            }
        }

        /// <summary>
        /// Like SelectedDataByTag, but it always opens the match. With selectFirstChildItem set and
        /// at least one child present, the first child is selected and scrolled to instead of the
        /// node.
        /// </summary>
        internal void SelectedAndExpandedDataByTag(object tag, bool selectFirstChildItem = false)
        {
            if (dataSourcesNode == null) return;

            if (!dataSourcesNode.IsExpanded)
                this.ExpandedDataSources(dataSourcesNode);

            foreach (StiTreeViewItem node in dataSourcesNode.Items)
            {
                if (node.Tag == tag)
                {
                    node.IsExpanded = true;

                    var selectedNode = selectFirstChildItem && node.Items.Count > 0 ? (StiTreeViewItem)node.Items[0] : node;
                    selectedNode.IsSelected = true;
                    selectedNode.BringIntoView();
                    return;
                }
            }
        }

        /// <summary>
        /// Finds a data-store source under its database. The first database node whose Name is a
        /// prefix of the source's NameInSource is searched, e.g. "Demo" for "Demo.Orders", and the
        /// method stops there whether or not the source is found. A tag that is not a
        /// StiDataStoreSource returns without selecting anything.
        /// </summary>
        internal void SelectedDataSourceByTag(StiDataSource tag)
        {
            if (dataSourcesNode == null) return;

            if (!dataSourcesNode.IsExpanded)
                this.ExpandedDataSources(dataSourcesNode);

            var dataStoreSource = tag as StiDataStoreSource;
            if (dataStoreSource == null) return;

            var nameInSource = dataStoreSource.NameInSource;
            foreach (StiTreeViewItem databaseNode in dataSourcesNode.Items)
            {
                var database = databaseNode.Tag as PriviVel;
                if (database != null && nameInSource.StartsWith(database.Name))
                {
                    foreach (StiTreeViewItem node in databaseNode.Items)
                    {
                        if (node.Tag == tag)
                        {
                            node.IsSelected = true;
                            node.BringIntoView();
                            return;
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Reports whether anything would appear under data sources: a visible database, a
        /// data-store entry that is not report data, or a visible data source. It returns at the
        /// first hit.
        /// </summary>
        private bool ContainsDataSources()
        {
            var dictionary = this.Designer.Report.Dictionary;

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database)) return true;
            }

            foreach (StiData data in dictionary.DataStore)
            {
                if (!data.IsReportData) return true;
            }

            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource)) return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the data-sources subtree on every call. Visible databases come first, then
        /// non-report data-store entries whose lowercased alias is not yet a key. Each visible data
        /// source is then filed under the lowercased name from GetCategoryName, and a category
        /// entry is created when no database or store entry has that key. The entries are sorted
        /// and turned into nodes, and dataBuilderEx builds each data source into its entry's node.
        /// </summary>
        internal void ExpandedDataSources(StiTreeViewItem dataSourcesNode)
        {
            treeViewData.BeginInit();
            dataSourcesNode.Items.Clear();

            var dictionary = this.Designer.Report.Dictionary;
            this.dataBuilderEx.ShowParameters = true;

            var infos = new List<DataInfo>();
            var hashDataSources = new Hashtable();

            foreach (PriviVel database in dictionary.Databases)
            {
                if (dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    var designerAliases = dictionary.Report?.Designer?.UseAliases;
                    var databaseName = database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && designerAliases == true);

                    var info = new DataInfo(database.Name.ToLowerInvariant(), databaseName, database.Alias, database, null);
                    // Databases claim their key first, so a store entry with the same name in any
                    // letter case is skipped, and a data-source category with that name is merged
                    // into the database. For example, database "Demo" and store alias "DEMO" both
                    // map to "demo", and only the database node appears.
                    hashDataSources[info.Key] = new List<StiDataSource>();
                    infos.Add(info);
                }
            }

            foreach (StiData data in dictionary.DataStore)
            {
                // Hashtable returns null for an absent key, so this tests that no entry has
                // claimed the alias yet.
                if (!data.IsReportData && hashDataSources[data.Alias.ToLowerInvariant()] == null)
                {
                    var info = new DataInfo(data.Alias.ToLowerInvariant(), data.Alias, data.Alias, null, data.Alias)
                    {
                        DataInStore = true,
                        Data = data
                    };
                    hashDataSources[info.Key] = new List<StiDataSource>();
                    infos.Add(info);
                }
            }

            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                if (dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                {
                    var categoryName = dataSource.GetCategoryName();
                    var categoryKey = categoryName.ToLowerInvariant();

                    // A data source whose category name matches a database name is filed under
                    // that database's node.
                    var dataSources = hashDataSources[categoryKey] as List<StiDataSource>;
                    if (dataSources == null)
                    {
                        dataSources = new List<StiDataSource>();

                        var info = new DataInfo(categoryKey, categoryName, categoryName, null, categoryName)
                        {
                            IsDataSourcesCategory = true
                        };

                        if (dataSource.IsCloud) info.IsCloud = true;

                        // The first data source that creates a category decides its icon; later
                        // sources in the same category do not change it.
                        if (dataSource is StiCrossTabDataSource || dataSource is StiUserSource || dataSource is StiVirtualSource)
                            info.DataInStore = true;

                        hashDataSources[info.Key] = dataSources;
                        infos.Add(info);
                    }

                    dataSources.Add(dataSource);
                }
            }

            if (infos.Count > 0)
            {
                // One sort covers databases, store entries and categories together, so they appear
                // in a single order by Alias or by Name.
                infos.Sort(new DataInfoComparer(this.useAliases));

                foreach (var info in infos)
                {
                    StiTreeViewItem categoryNode = null;

                    if (info.Database != null)
                    {
                        var designerAliases = dictionary.Report?.Designer?.UseAliases;
                        var databaseName = info.Database.ToString(StiOptions.Dictionary.ShowOnlyAliasForDatabase && designerAliases == true);

                        categoryNode = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(databaseName, GetCategoryImageName(info)),
                            Tag = info.Database
                        };
                    }
                    else if (info.DataName != null)
                    {
                        categoryNode = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(info.DataName, GetCategoryImageName(info))
                        };

                        // Only category nodes get a Tag here; store-entry nodes stay untagged, so
                        // the Tag-based lookups never match them.
                        if (info.IsDataSourcesCategory)
                            categoryNode.Tag = info;
                    }

                    var dataSources = hashDataSources[info.Key] as List<StiDataSource>;
                    if (dataSources != null)
                    {
                        foreach (var dataSource in dataSources)
                        {
                            if (dataSource.IsCloud) info.IsCloud = true;

                            this.dataBuilderEx.BuildDataSource(dataSource, categoryNode.Items, true);
                        }
                    }

                    // Each entry's node is added after its data sources have been built into it,
                    // in sorted order.
                    dataSourcesNode.Items.Add(categoryNode);
                }
            }

            treeViewData.EndInit();
            // Opening the node at the end means a direct call from the selection helpers also
            // expands it.
            dataSourcesNode.IsExpanded = true;
        }

        /// <summary>
        /// Picks the icon for a second-level data node. Undefined databases are tested first, then
        /// inherited databases get the locked icon, and other databases the normal one. Without a
        /// database, DataInStore gives the data-store icon and anything else the failed-database
        /// icon, which is what ordinary data-source categories show.
        /// </summary>
        private Image GetCategoryImageName(DataInfo info)
        {
            if (info.Database != null)
            {
                if (info.Database is StiUndefinedDatabase)
                {
                    return StiControlsWpfImages.Dictionary.UndefinedDatabase().ToImage();
                }

                if (info.Database.Inherited)                
                    return StiControlsWpfImages.Dictionary.LockedDatabase().ToImage();
                
                return StiControlsWpfImages.Dictionary.Database().ToImage();                
            }

            if (info.DataInStore)
            {
                return StiControlsWpfImages.Dictionary.DataStore().ToImage();
            }

            return StiControlsWpfImages.Dictionary.DatabaseFail().ToImage();
        }

        /// <summary>
        /// Rebuilds the whole tree for a report; the call order below is the top-level order of the
        /// categories.
        /// </summary>
        public 
        #region Build
        void Build(StiReport report, bool showUsedObjects = false)
        {
            if (report == null)
            {
                // With no report the tree is emptied; the used-object tables and the data builder
                // are left as they were.
                treeViewData.Items.Clear();
                return;
            }

            // With showUsedObjects, RetrievalData fills the three used-object tables; otherwise
            // they are set to null.
            if (showUsedObjects)
                report.Dictionary.RetrievalData(
                    out this.UsedRelations,
                    out this.UsedDataSources,
                    out this.UsedColumns);
            else
            {
                this.UsedRelations = null;
                this.UsedDataSources = null;
                this.UsedColumns = null;
            }

            // The builder is created only once, so it receives the used-object tables from the
            // first Build with a report.
            if (dataBuilderEx == null) dataBuilderEx = new StiWpfDataBuilderEx(this.Designer, this.UsedRelations, this.UsedDataSources, this.UsedColumns);

            // Open nodes are recorded before clearing and reopened after every category is
            // rebuilt, so the expansion state survives a rebuild when NodesMemory is set.
            if (NodesMemory != null) NodesMemory.SaveExpNodes(treeViewData);
            treeViewData.Items.Clear();

            this.BuildData();
            // Business objects get a node only when the dictionary has any.
            if (report.Dictionary.BusinessObjects.Count > 0)
                this.BuildBusinessObjects(report.Dictionary);
            this.BuildVariables(report.Dictionary);
            this.BuildSystemVariables();
            this.BuildFunctions();
            this.BuildFormats();
            this.BuildHtmlTags();
            this.BuildResources(report.Dictionary);
            
            if (NodesMemory != null) NodesMemory.LoadExpNodes(treeViewData, true);
        }
        #endregion
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Inside a design surface only InitializeComponent runs. At run time the handlers are
        /// attached, and Expanded and Collapsed are added as routed handlers on the tree, so the
        /// expansion of a node at any depth reaches TreeViewData_Expanded with that node as
        /// OriginalSource.
        /// </summary>
        public StiDictionaryControl()
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.treeViewDataNodes = new Stimulsoft.Controls.Wpf.Nodes();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewData);
            this.treeViewData.SelectedItemChanged += TreeViewData_SelectedItemChanged;
            this.treeViewData.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.TreeViewData_Expanded));
            this.treeViewData.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(this.TreeViewData_Collapsed));
        }

        /// <summary>
        /// Shows or hides both the formats node and the HTML tags node at once; nodes created later
        /// take the value when they are made.
        /// </summary>
        internal bool ShowHtmlFormatsNode
        {
            get
            {
                return this.showHtmlFormatsNode;
            }
            set
            {
                this.showHtmlFormatsNode = value;

                if (this.htmlNode != null)
                    this.htmlNode.Visibility = value.ToVisibility();

                if (this.formatsNode != null)
                    this.formatsNode.Visibility = value.ToVisibility();
            }
        }

        /// <summary>
        /// Writes a system function's signature into the information block. For C# and JS it shows
        /// the return type, two spaces, the bold name and a parenthesized list of type and name
        /// pairs, where array-typed arguments show only their name. Other languages get Name(arg As
        /// Type, ...) followed by As and the return type, unless the return type is void.
        /// ArgumentNames needs an entry for every argument type.
        /// </summary>
        private void AddLongFunctionStringToInformation(StiFunction function, StiReportLanguageType language)
        {
            if (language == StiReportLanguageType.CSharp || language == StiReportLanguageType.JS)
            {                
                this.information.Inlines.Add(new Run(function.ConvertTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
                this.information.Inlines.Add(new Run { Text = "  " });
                this.information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                this.information.Inlines.Add(new Run {Text = @" ("});
                int index = 0;

                if (function.ArgumentTypes != null)
                {
                    foreach (Type type in function.ArgumentTypes)
                    {
                        var name = function.ArgumentNames[index];
                        if (!type.IsArray)
                        {
                            this.information.Inlines.Add(new Run(function.ConvertTypeToString(type, language)) { Foreground = Brushes.Navy });
                            this.information.Inlines.Add(new Run { Text = " " });
                        }
                        this.information.Inlines.Add(new Run { Text = name });
                        index++;
                        // A separator follows every argument but the last. With two arguments,
                        // index is 1 after the first, unequal to 2, so ", " is added; it is 2
                        // after the second, so nothing is added.
                        if (index != function.ArgumentTypes.Length) this.information.Inlines.Add(new Run { Text = ", " });
                    }
                }

                this.information.Inlines.Add(new Run { Text = ")" });
            }
            else
            {
                this.information.Inlines.Add(new Bold(new Run(function.FunctionName)));
                this.information.Inlines.Add(new Run { Text = "(" });

                int index = 0;

                if (function.ArgumentTypes != null)
                {
                    foreach (Type type in function.ArgumentTypes)
                    {
                        var name = function.ArgumentNames[index];

                        this.information.Inlines.Add(new Run { Text = name });
                        this.information.Inlines.Add(new Run { Text = " As " });
                        this.information.Inlines.Add(new Run(function.ConvertTypeToString(type, language)) { Foreground = Brushes.Navy });

                        index++;
                        if (index != function.ArgumentTypes.Length) this.information.Inlines.Add(new Run { Text = ", " });
                    }
                }

                this.information.Inlines.Add(new Run { Text = ")" });
                if (function.ReturnType != typeof(void))
                {
                    this.information.Inlines.Add(new Run {Text= " As "});                    
                    this.information.Inlines.Add(new Run(function.ConvertTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
                }
            }
        }

        /// <summary>
        /// User-function version of the signature writer, with the same two layouts and types
        /// converted by StiUserFunctionHelper; the layout for other languages always ends with As
        /// and the return type.
        /// </summary>
        private void AddLongUserFunctionStringToInformation(StiUserFunction function, StiReportLanguageType language)
        {
            if (language == StiReportLanguageType.CSharp || language == StiReportLanguageType.JS)
            {
                this.information.Inlines.Add(new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
                this.information.Inlines.Add(new Run { Text = "  " });
                this.information.Inlines.Add(new Bold(new Run(function.Name)));
                this.information.Inlines.Add(new Run { Text = " (" });
                int index = 0;

                if (function.Arguments != null)
                {
                    foreach (StiUserFunctionArgumentValue argument in function.Arguments)
                    {
                        this.information.Inlines.Add(new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(argument.Type, language)) { Foreground = Brushes.Navy });
                        this.information.Inlines.Add(new Run { Text = " " });
                        this.information.Inlines.Add(new Run { Text = argument.Name });
                        index++;
                        if (index != function.Arguments.Count) this.information.Inlines.Add(new Run { Text = ", " });
                    }
                }

                this.information.Inlines.Add(new Run { Text = ")" });
            }
            else
            {
                this.information.Inlines.Add(new Bold(new Run(function.Name)));
                this.information.Inlines.Add(new Run { Text = "(" });

                int index = 0;

                if (function.Arguments != null)
                {
                    foreach (StiUserFunctionArgumentValue argument in function.Arguments)
                    {
                        this.information.Inlines.Add(new Run { Text = argument.Name });
                        this.information.Inlines.Add(new Run { Text = " As " });
                        this.information.Inlines.Add(new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(argument.Type, language)) { Foreground = Brushes.Navy });

                        index++;
                        if (index != function.Arguments.Count) this.information.Inlines.Add(new Run { Text = ", " });
                    }
                }

                this.information.Inlines.Add(new Run { Text = ")" });
                this.information.Inlines.Add(new Run { Text = " As " });
                this.information.Inlines.Add(new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(function.ReturnType, language)) { Foreground = Brushes.Navy });
            }
        }
        #endregion

        #region SelectNode
        /// <summary>
        /// Depth-first search of tree items that match Tag or InternalTag by reference. Casting
        /// InternalTag to object makes that test a reference comparison, so a string tag matches
        /// only the same string instance, not just an equal string.
        /// </summary>
        private static StiTreeViewItem GetNodeByTag1(ItemCollection items, object tag)
        {
            foreach (StiTreeViewItem item in items)
            {
                if (item.Tag == tag || (object)item.InternalTag == tag) return item;
                var node = GetNodeByTag1(item.Items, tag);
                if (node != null) return node;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search of the Nodes collection for the first node whose Tag is an
        /// IStiAppCell with the given key.
        /// </summary>
        private static Stimulsoft.Controls.Wpf.Node GetNodeByKey(Stimulsoft.Controls.Wpf.Nodes nodes, string key)
        {
            foreach (Stimulsoft.Controls.Wpf.Node node in nodes)
            {
                if (node.Tag is IStiAppCell &&
                    ((IStiAppCell) node.Tag).GetKey() == key) return node;

                var node1 = GetNodeByKey(node.Items, key);
                if (node1 != null) return node1;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search of the Nodes collection by reference equality on Tag.
        /// </summary>
        private static Stimulsoft.Controls.Wpf.Node GetNodeByTag(Stimulsoft.Controls.Wpf.Nodes nodes, object tag)
        {
            foreach (Stimulsoft.Controls.Wpf.Node node in nodes)
            {
                if (node.Tag == tag) return node;
                var node1 = GetNodeByTag(node.Items, tag);
                if (node1 != null) return node1;
            }
            return null;
        }

        /// <summary>
        /// Scrolls the found item into view before selecting it; nothing happens when no item
        /// matches.
        /// </summary>
        public void SelectNodeInItemsByTag(ItemCollection items, object tag)
        {
            var node = GetNodeByTag1(items, tag);
            if (node != null)
            {
                node.BringIntoView();
                node.IsSelected = true;
            }
        }

        public void SelectNodeByKey(string key)
        {
            var node = GetNodeByKey(this.treeViewDataNodes, key);
            if (node != null) node.Select(this.treeViewData);
        }

        public void SelectNodeByTag(object tag)
        {
            var node = GetNodeByTag(this.treeViewDataNodes, tag);
            if (node != null) node.Select(this.treeViewData);
        }

        /// <summary>
        /// Selects a column under a data source. The parent's Tag finds the data source node two
        /// levels under data sources, which is opened so that its columns are built. Its direct
        /// children are then compared with the column by reference. The method stops quietly when
        /// any step finds nothing.
        /// </summary>
        public void SelectColumnNodeByTag(StiDataColumn tag, StiTreeViewItem parentNode)
        {
            if (parentNode == null) return;

            var parentNodeTag = parentNode.Tag;

            if (parentNodeTag == null) return;

            var dataSourceNode = GetDataSourceNodeByTag(parentNodeTag);
            if (dataSourceNode == null) return;

            dataSourceNode.IsExpanded = true;

            foreach (StiTreeViewItem treeNode in dataSourceNode.Items.Cast<StiTreeViewItem>())
            {
                if (treeNode.Tag != null && treeNode.Tag == tag)
                {
                    treeNode.IsSelected = true;
                    treeNode.BringIntoView();
                    return;
                }
            }
        }
        #endregion

        #region Events
        #region TreeViewData_SelectedItemChanged
        /// <summary>
        /// Fills the information panel for the newly selected node. A system function shows its
        /// signature, description, parameter list and return description, and a user function shows
        /// the same parts from its own fields. A string tag in braces is looked up as a system
        /// variable. Any other selection, or a system variable with no info, collapses the panel.
        /// </summary>
        private void TreeViewData_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared selection returns at once and leaves the panel as it was.
            if (e.NewValue == null) return;

            var systemFunction = ((StiTreeViewItem)e.NewValue).Tag as StiFunction;

            if (systemFunction != null)
            {
                var description = systemFunction.Description;
                var argumentNames = systemFunction.ArgumentNames;
                var argumentDescriptions = systemFunction.ArgumentDescriptions;
                var returnDescription = systemFunction.ReturnDescription;
                
                this.information.Inlines.Clear();
                this.AddLongFunctionStringToInformation(systemFunction, this.Designer.Report.ScriptLanguage);

                this.information.Inlines.Add(new LineBreak());
                this.information.Inlines.Add(new LineBreak());

                this.information.Inlines.Add(new Run {Text = description});

                this.information.Inlines.Add(new LineBreak());
                this.information.Inlines.Add(new LineBreak());

                if (argumentNames != null && argumentNames.Length > 0)
                {
                    this.information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "Parameters"))));
                    this.information.Inlines.Add(new LineBreak());

                    // index advances only when a description is used. With names a, b, c and
                    // descriptions d1, d2 the lines read "a - d1", "b - d2" and "c". An
                    // array-typed argument prints only its description.
                    var index = 0;
                    foreach (string name in argumentNames)
                    {
                        if (argumentDescriptions != null && index < argumentDescriptions.Length)
                        {
                            if (systemFunction.ArgumentTypes != null && systemFunction.ArgumentTypes[index].IsArray)
                            {
                                this.information.Inlines.Add(new Run(argumentDescriptions[index++]));
                                this.information.Inlines.Add(new LineBreak());
                            }
                            else
                            {
                                this.information.Inlines.Add(new Run { Text = string.Format("{0} - {1}", name, argumentDescriptions[index++]) });
                                this.information.Inlines.Add(new LineBreak());
                            }
                        }
                        else
                        {
                            this.information.Inlines.Add(new Run { Text = name});
                            this.information.Inlines.Add(new LineBreak());
                        }
                    }

                    this.information.Inlines.Add(new LineBreak());
                }

                if (!string.IsNullOrEmpty(returnDescription))
                {
                    this.information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "ReturnValue"))));
                    this.information.Inlines.Add(new LineBreak());
                    
                    this.information.Inlines.Add(new Run { Text = returnDescription });
                }

                this.groupBoxInformation.Visibility = Visibility.Visible;
                return;
            }

            if (e.NewValue == null)
                return;

            var userFunction = ((StiTreeViewItem)e.NewValue).Tag as StiUserFunction;

            if (userFunction != null)
            {
                var description = userFunction.Description;

                this.information.Inlines.Clear();
                this.AddLongUserFunctionStringToInformation(userFunction, this.Designer.Report.ScriptLanguage);

                this.information.Inlines.Add(new LineBreak());
                this.information.Inlines.Add(new LineBreak());

                this.information.Inlines.Add(new Run { Text = description });

                this.information.Inlines.Add(new LineBreak());
                this.information.Inlines.Add(new LineBreak());

                // Only arguments with a description are listed, but the heading appears whenever
                // the function has arguments.
                if (userFunction.Arguments.Count > 0)
                {
                    this.information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "Parameters"))));
                    this.information.Inlines.Add(new LineBreak());
                    
                    foreach (StiUserFunctionArgumentValue argument in userFunction.Arguments)
                    {
                        if (!string.IsNullOrEmpty(argument.Description))
                        {   
                            this.information.Inlines.Add(new Run { Text = string.Format("{0} - {1}", argument.Name, argument.Description) });
                            this.information.Inlines.Add(new LineBreak());
                        }
                    }

                    this.information.Inlines.Add(new LineBreak());
                }

                // The return-value section is filled from userFunction.Description, so it appears
                // exactly when that description is non-empty.
                if (!string.IsNullOrEmpty(userFunction.Description))
                {
                    this.information.Inlines.Add(new Bold(new Run(StiLocalization.Get("PropertyMain", "ReturnValue"))));
                    this.information.Inlines.Add(new LineBreak());

                    this.information.Inlines.Add(new Run(userFunction.Description));
                }

                this.groupBoxInformation.Visibility = Visibility.Visible;
                return;
            }

            // System-variable nodes carry a Tag of the form "{name}"; other string tags, such as
            // HTML snippets and function category names, fail the brace test and lead to the
            // collapsed panel.
            var variable = ((StiTreeViewItem)e.NewValue).Tag as string;

            if (variable != null && variable.StartsWith("{", StringComparison.InvariantCulture) && variable.EndsWith("}", StringComparison.InvariantCulture))
            {
                // Drops one character from each end: "{X}" becomes "X".
                variable = variable.Substring(1, variable.Length - 2);

                string sysVariableInfo = StiSystemVariablesHelper.GetSystemVariableInfo(variable);

                if (sysVariableInfo != null)
                {
                    this.information.Inlines.Clear();
                    this.information.Inlines.Add(new Bold(new Run(variable)));
                    this.information.Inlines.Add(new LineBreak());

                    this.information.Inlines.Add(new LineBreak());

                    this.information.Inlines.Add(new Run(sysVariableInfo));

                    this.groupBoxInformation.Visibility = Visibility.Visible;
                    return;
                }
            }

            this.groupBoxInformation.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region TreeViewData_Expanded
        /// <summary>
        /// Sends the expansion of a top-level category, found by its InternalTag, to the matching
        /// Expanded... method. A node without an InternalTag goes to dataBuilderEx when its Tag is
        /// a data source, business object, relation, column or PropertyInfo, and the builder fills
        /// its children on demand. Database and category nodes under data sources match none of
        /// these and keep the children ExpandedDataSources gave them.
        /// </summary>
        private void TreeViewData_Expanded(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the item that opened, not the tree; the code requires it to be a
            // StiTreeViewItem.
            var node = e.OriginalSource as StiTreeViewItem;

            object dataNodeTag = node.InternalTag;

            if (dataNodeTag != null)
            {
                var tag = dataNodeTag as string;

                if (tag != null)
                {
                    if (tag == "DataSources") this.ExpandedDataSources(node);
                    else if (tag == "BusinessObjects") this.ExpandedBusinessObjects(node);
                    else if (tag == "Variables") this.ExpandedVariables(node);
                    else if (tag == "Resources") this.ExpandedResources(node);
                    else if (tag == "SystemVariables") this.ExpandedSystemVariables(node);
                    else if (tag == "Functions") this.ExpandedFunctions(node);
                    else if (tag == "Format") this.ExpandedFormats(node);
                    else if (tag == "HtmlTags") this.ExpandedHtmlTags(node);
                }
            }
            else
            {
                dataNodeTag = node.Tag;

                if (dataNodeTag != null)
                {
                    if (dataNodeTag is StiDataSource || dataNodeTag is StiBusinessObject ||
                        dataNodeTag is StiDataRelation || dataNodeTag is StiDataColumn ||
                        dataNodeTag is PropertyInfo)
                    {
                        this.dataBuilderEx.ExpandedDataObject(node, true, true);
                    }
                }
            }
        }
        #endregion

        #region TreeViewData_Collapsed
        /// <summary>
        /// On collapse, the data-sources and business-objects roots and all data source, business
        /// object and relation nodes drop their children and get a placeholder back, so the next
        /// expand rebuilds them from current data. Other nodes, including columns and categories
        /// such as variables or functions, keep their children.
        /// </summary>
        private void TreeViewData_Collapsed(object sender, RoutedEventArgs e)
        {
            bool needClear = false;

            var node = e.OriginalSource as StiTreeViewItem;
            object dataNodeTag = node.InternalTag;

            if (dataNodeTag != null)
            {
                var tag = dataNodeTag as string;

                if (tag != null && (tag == "DataSources" || tag == "BusinessObjects")) needClear = true;
            }
            else
            {
                dataNodeTag = node.Tag;
                if (dataNodeTag != null)
                {
                    if (dataNodeTag is StiDataSource || dataNodeTag is StiBusinessObject ||
                        dataNodeTag is StiDataRelation) needClear = true;
                }
            }

            if (needClear)
            {
                // The new placeholder keeps the expander visible after the real children are gone.
                node.Items.Clear();
                var childNode = new StiEmptyTreeViewItem();
                node.Items.Add(childNode);
            }
        }
        #endregion
        #endregion
    }
}
