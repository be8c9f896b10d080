using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using StiTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
using StiEmptyTreeViewItem = Stimulsoft.Controls.Wpf.ControlsV3.StiEmptyTreeViewItem;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    /// <summary>
    /// The builder of the designer's data trees (the dictionary and the column trees of the editors): each node holds its data
    /// object in Tag (data source, relation, column, parameter, business object, property); the children of a data source,
    /// relation, business object or column of a class type are built when the node is first expanded (ExpandedDataObject), in
    /// place of the empty item that marks them. The objects that the report uses (the tables the builder is made with) are
    /// shown in bold.
    /// </summary>
    public sealed partial class StiWpfDataBuilderEx
    {
        #region Fields
        private readonly Hashtable usedRelations;
        private readonly Hashtable usedDataSources;
        private readonly Hashtable usedColumns;
        #endregion

        #region Properties
        /// <summary>
        /// Whether the parameters of SQL data sources are shown beside their columns.
        /// </summary>
        public bool ShowParameters { get; set; }

        /// <summary>
        /// Whether columns are shown (a tree of the sources alone shows none).
        /// </summary>
        public bool ShowColumns { get; set; } = true;
        #endregion

        #region Methods.Nodes
        private StiTreeViewItem CreateNode(string text, StiScaleImage image, object tag, bool used, bool expandable)
        {
            var content = GetNodeContent(text, image);
            if (used && content.Children.Count > 1 && content.Children[1] is TextBlock textBlock)
                textBlock.FontWeight = FontWeights.Bold;

            var node = new StiTreeViewItem { Header = content, Tag = tag };
            if (expandable)
                node.Items.Add(new StiEmptyTreeViewItem());
            return node;
        }

        private static bool IsUsed(Hashtable table, object obj) => table != null && obj != null && table.ContainsKey(obj);

        private static bool UseAlias(StiDictionary dictionary) => dictionary?.Report?.Designer?.UseAliases == true;

        private static bool IsExpandableType(Type type)
        {
            if (type == null) return false;
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type.IsArray || type == typeof(string) || type == typeof(decimal) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTimeOffset) || type == typeof(Guid) ||
                type == typeof(object) || typeof(System.Drawing.Image).IsAssignableFrom(type) || typeof(IEnumerable).IsAssignableFrom(type));
        }

        private StiTreeViewItem CreateDataSourceNode(StiDataSource dataSource)
        {
            var useAlias = UseAlias(dataSource.Dictionary);
            return CreateNode(dataSource.ToString(useAlias), StiControlsWpfImages.Dictionary.DataSource(), dataSource,
                IsUsed(usedDataSources, dataSource), true);
        }

        private StiTreeViewItem CreateColumnNode(StiDataColumn column)
        {
            return CreateNode(column.ToString(UseAlias(column.DataSource?.Dictionary)), GetScaleImagePathFromColumn(column), column,
                IsUsed(usedColumns, column), IsExpandableType(column.Type));
        }

        private StiTreeViewItem CreateBusinessObjectNode(StiBusinessObject businessObject)
        {
            return CreateNode(businessObject.ToString(UseAlias(businessObject.Dictionary)), StiControlsWpfImages.Dictionary.BusinessObject(),
                businessObject, false, true);
        }
        #endregion

        #region Methods.Build
        private void BuildColumns(StiDataColumnsCollection columns, ItemCollection items, bool includeCalcColumn)
        {
            if (!ShowColumns) return;
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column)) continue;
                if (column is StiCalcDataColumn && !includeCalcColumn) continue;
                items.Add(CreateColumnNode(column));
            }
        }

        private void BuildDataSourceContent(StiDataSource dataSource, ItemCollection items, bool includeCalcColumn)
        {
            var useAlias = UseAlias(dataSource.Dictionary);
            foreach (StiDataRelation relation in dataSource.GetParentRelations())
            {
                if (relation.ParentSource == null) continue;
                items.Add(CreateNode(relation.ToString(useAlias),
                    relation.Active ? StiControlsWpfImages.Dictionary.DataRelationActive() : StiControlsWpfImages.Dictionary.DataRelation(),
                    relation, IsUsed(usedRelations, relation), true));
            }

            BuildColumns(dataSource.Columns, items, includeCalcColumn);

            if (ShowParameters && dataSource is StiSqlSource sqlSource)
            {
                foreach (StiDataParameter parameter in sqlSource.Parameters)
                    items.Add(CreateNode(parameter.Name, StiControlsWpfImages.Dictionary.DataParameter(), parameter, false, false));
            }
        }

        private void BuildBusinessObjectContent(StiBusinessObject businessObject, ItemCollection items, bool includeCalcColumn, bool includeBusinessObjects)
        {
            if (includeBusinessObjects)
            {
                foreach (StiBusinessObject child in businessObject.BusinessObjects)
                    items.Add(CreateBusinessObjectNode(child));
            }
            BuildColumns(businessObject.Columns, items, includeCalcColumn);
        }

        private void BuildType(Type type, ItemCollection items)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            {
                var image = GetDataColumnScaleImageFromType(property.PropertyType);
                items.Add(CreateNode(property.Name, image, property, false, IsExpandableType(property.PropertyType)));
            }
        }

        /// <summary>
        /// Adds the node of the data source (its children built on expanding) to the items.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ItemCollection items, bool includeCalcColumn = false)
        {
            if (dataSource == null) return;
            items.Add(CreateDataSourceNode(dataSource));
        }

        /// <summary>
        /// Makes the node of the data source, with its relations, columns and parameters; without a data source the node
        /// stays as it is given.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref StiTreeViewItem dataNode, bool includeCalcColumn)
        {
            if (dataSource == null) return;

            var node = CreateDataSourceNode(dataSource);
            dataNode.Header = node.Header;
            dataNode.Tag = dataSource;
            dataNode.Items.Clear();
            BuildDataSourceContent(dataSource, dataNode.Items, includeCalcColumn);
        }

        /// <summary>
        /// Adds the node of the business object (its columns and, with includeBusinessObjects, its child objects built on
        /// expanding) to the items.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, ItemCollection items, StiDictionary dictionary, bool includeCalcColumn, bool includeBusinessObjects)
        {
            if (businessObject == null) return;
            items.Add(CreateBusinessObjectNode(businessObject));
        }

        /// <summary>
        /// Adds the nodes of the business objects to the items; with showCategories those of a category go under a node of
        /// the category.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection businessObjects, ItemCollection items, StiDictionary dictionary, bool includeCalcColumn, bool showCategories)
        {
            if (businessObjects == null) return;

            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (dictionary != null && !dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject))
                    continue;

                var target = items;
                if (showCategories && !string.IsNullOrEmpty(businessObject.Category))
                {
                    var category = items.OfType<StiTreeViewItem>().FirstOrDefault(i => i.Tag as string == businessObject.Category);
                    if (category == null)
                    {
                        category = CreateNode(businessObject.Category, StiControlsWpfImages.Dictionary.Category(), businessObject.Category, false, false);
                        items.Add(category);
                    }
                    target = category.Items;
                }
                target.Add(CreateBusinessObjectNode(businessObject));
            }
        }

        /// <summary>
        /// Builds the children of a node on its first expanding, by the object it holds: the relations, columns and
        /// parameters of a data source; those of the parent source of a relation; the child objects and columns of a
        /// business object; the properties of a column or property of a class type.
        /// </summary>
        public void ExpandedDataObject(StiTreeViewItem item, bool includeCalcColumn, bool includeBusinessObjects)
        {
            if (item == null || item.Items.Count != 1 || !(item.Items[0] is StiEmptyTreeViewItem)) return;

            item.Items.Clear();
            switch (item.Tag)
            {
                case StiDataSource dataSource:
                    BuildDataSourceContent(dataSource, item.Items, includeCalcColumn);
                    break;

                case StiDataRelation relation:
                    if (relation.ParentSource != null)
                        BuildDataSourceContent(relation.ParentSource, item.Items, includeCalcColumn);
                    break;

                case StiBusinessObject businessObject:
                    BuildBusinessObjectContent(businessObject, item.Items, includeCalcColumn, includeBusinessObjects);
                    break;

                case StiDataColumn column:
                    BuildType(column.Type, item.Items);
                    break;

                case PropertyInfo property:
                    BuildType(property.PropertyType, item.Items);
                    break;
            }
        }

        /// <summary>
        /// Fills a column tree: the "no column" item, then the data sources and business objects of the report; the node of
        /// the column the text names ("Source.Relation.Column") is opened and selected. Returns whether the text was
        /// found (the "no column" item counts).
        /// </summary>
        public bool BuildTreeView(StiReport report, TreeView treeView, string columnText)
        {
            treeView.Items.Clear();

            var noNode = CreateNode(NoColumn, StiControlsWpfImages.Dictionary.Close(), null, false, false);
            treeView.Items.Add(noNode);
            if (report == null) return false;

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                if (report.Dictionary.Restrictions.IsAllowShow(dataSource.Name, StiDataType.DataSource))
                    BuildDataSource(dataSource, treeView.Items, true);
            }
            BuildBusinessObjects(report.Dictionary.BusinessObjects, treeView.Items, report.Dictionary, true, false);

            if (string.IsNullOrEmpty(columnText) || columnText == NoColumn)
            {
                noNode.IsSelected = true;
                return true;
            }

            var found = FindNode(treeView.Items, columnText.Split('.'), 0);
            if (found == null) return false;

            for (var parent = found.Parent as StiTreeViewItem; parent != null; parent = parent.Parent as StiTreeViewItem)
                parent.IsExpanded = true;

            found.IsSelected = true;
            return true;
        }

        private StiTreeViewItem FindNode(ItemCollection items, string[] names, int index)
        {
            foreach (var node in items.OfType<StiTreeViewItem>())
            {
                if (!string.Equals(GetNodeName(node.Tag), names[index], StringComparison.InvariantCulture)) continue;
                if (index == names.Length - 1) return node;

                ExpandedDataObject(node, true, true);
                var found = FindNode(node.Items, names, index + 1);
                if (found != null) return found;
            }
            return null;
        }

        private static string GetNodeName(object tag)
        {
            switch (tag)
            {
                case StiDataSource dataSource: return StiNameValidator.CorrectName(dataSource.Name, false);
                case StiDataRelation relation: return StiNameValidator.CorrectName(relation.Name, false);
                case StiDataColumn column: return StiNameValidator.CorrectName(column.Name, false);
                case StiBusinessObject businessObject: return StiNameValidator.CorrectName(businessObject.Name, false);
                case PropertyInfo property: return property.Name;
                default: return null;
            }
        }
        #endregion

        public StiWpfDataBuilderEx() : this(null, null, null)
        {
        }

        public StiWpfDataBuilderEx(Hashtable usedRelations, Hashtable usedDataSources, Hashtable usedColumns)
        {
            this.usedRelations = usedRelations;
            this.usedDataSources = usedDataSources;
            this.usedColumns = usedColumns;
        }
    }
}
