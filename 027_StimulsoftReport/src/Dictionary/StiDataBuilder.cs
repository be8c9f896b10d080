using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Fills the designer's tree views with a dictionary's data sources, relations, columns, parameters and
    /// business objects, and turns selected nodes back into dotted expression paths. A data source, relation,
    /// business object or column of a class type is built with a "Loading" child in place of its content;
    /// ExpandedNode builds the content when the node is expanded and CollapsedNode puts the placeholder back.
    /// Node tags: StiDataSource, StiDataRelation (its parent source is built under it), StiDataColumn,
    /// StiDataParameter, StiBusinessObject, StiBusinessObjectCategory, PropertyInfo and FieldInfo (members of
    /// a column's type). Items that the dictionary's restrictions hide are not listed.
    /// </summary>
    public class StiDataBuilder
    {
        #region Consts
        private const string LoadingText = "Loading";
        #endregion

        #region Fields
        /// <summary>
        /// Relations, data sources and columns found in these tables are drawn bold (used by the report).
        /// When they are null, nothing is marked.
        /// </summary>
        private Hashtable usedRelations;
        private Hashtable usedDataSources;
        private Hashtable usedColumns;
        private TreeView treeView;
        private Font usedFont;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the parameters of data sources are listed (under a "Parameters" node).
        /// </summary>
        public bool ShowParameters { get; set; }

        /// <summary>
        /// Gets the pictures of the dictionary's items by their keys.
        /// </summary>
        public static ImageList Images => StiDataImages.Images;
        #endregion

        #region Methods.Paths
        public static string GetImageKeyFromColumn(StiDataColumn column)
        {
            return StiDataImages.GetImageKeyFromColumn(column);
        }

        /// <summary>
        /// Returns the expression of the value of a parameter of a data source: Orders.Parameters["Id"].ParameterValue
        /// in C# reports, Orders.Parameters("Id").ParameterValue in the others.
        /// </summary>
        public static string GetParameterPathFromNode(TreeNode node)
        {
            var parameter = node.Tag as StiDataParameter;
            var dataSource = parameter.DataSource;
            var report = dataSource.Dictionary.Report;

            if (report.ScriptLanguage == StiReportLanguageType.CSharp)
                return string.Format("{0}.Parameters[\"{1}\"].ParameterValue", StiNameValidator.CorrectName(dataSource.Name), parameter.Name);

            return string.Format("{0}.Parameters(\"{1}\").ParameterValue", StiNameValidator.CorrectName(dataSource.Name), parameter.Name);
        }

        public static string GetColumnPathFromNode(TreeNode node)
        {
            return GetColumnPathFromNode(node, false);
        }

        public static string GetColumnPathFromNode(TreeNode node, bool useRelationName)
        {
            return GetColumnPathFromNode(node, useRelationName, false);
        }

        /// <summary>
        /// Returns the path of the column (or data source, or business object) of the node: the data source, the
        /// relations walked down to it and the column, "Orders.Customers.CompanyName"; under a business object its
        /// full name leads. A relation is written by its name in the source when useRelationName is set, else by
        /// its name. Names are corrected to identifiers for report expressions; data expressions keep them as they are.
        /// </summary>
        public static string GetColumnPathFromNode(TreeNode node, bool useRelationName, bool isDataExpression)
        {
            Func<string, string> correct = name => isDataExpression ? name : StiNameValidator.CorrectName(name);

            var str = string.Empty;
            if (node.Tag is StiDataColumn column) str = column.Name;
            if (node.Tag is StiDataSource source) str = source.Name;
            if (node.Tag is StiBusinessObject businessObject)
            {
                // A business object itself gives its own full name.
                return GetBusinessObjectPath(businessObject, correct);
            }
            str = correct(str);

            if (node.Tag is StiDataSource)
                return str;

            while (true)
            {
                node = node.Parent;
                if (node == null)
                    return str;

                if (node.Tag is StiDataRelation relation)
                    str = correct(useRelationName ? relation.NameInSource : relation.Name) + '.' + str;

                if (node.Tag is StiDataSource dataSource)
                    return correct(dataSource.Name) + '.' + str;

                if (node.Tag is StiBusinessObject parentObject)
                    return GetBusinessObjectPath(parentObject, correct) + '.' + str;
            }
        }

        /// <summary>
        /// Returns the path of the column of the node from the nearest data band above it: "DataBand1.Customers.CompanyName".
        /// </summary>
        public static string GetDataBandColumnPathFromNode(TreeNode node, bool useRelationName)
        {
            var str = string.Empty;
            if (node.Tag is StiDataColumn column) str = column.Name;
            if (node.Tag is StiDataBand band) str = band.Name;
            str = StiNameValidator.CorrectName(str);

            do
            {
                node = node.Parent;

                if (node.Tag is StiDataRelation relation)
                    str = StiNameValidator.CorrectName(useRelationName ? relation.NameInSource : relation.Name) + '.' + str;
            }
            while (!(node.Tag is StiDataBand));

            return StiNameValidator.CorrectName(((StiDataBand)node.Tag).Name) + '.' + str;
        }

        /// <summary>
        /// Returns the path of a member of a column's type: "Orders.Customer.Address.City".
        /// </summary>
        public static string GetPropertyInfoPathFromNode(TreeNode node)
        {
            var str = StiNameValidator.CorrectName(GetMemberName(node.Tag));
            while (true)
            {
                node = node.Parent;
                if (node == null)
                    return str;

                if (node.Tag is StiDataColumn column)
                    str = StiNameValidator.CorrectName(column.Name) + '.' + str;

                if (node.Tag is PropertyInfo || node.Tag is FieldInfo)
                    str = StiNameValidator.CorrectName(GetMemberName(node.Tag)) + '.' + str;

                if (node.Tag is StiDataRelation relation)
                    str = StiNameValidator.CorrectName(relation.Name) + '.' + str;

                if (node.Tag is StiDataSource dataSource)
                    return StiNameValidator.CorrectName(dataSource.Name) + '.' + str;

                if (node.Tag is StiBusinessObject businessObject)
                    return GetBusinessObjectPath(businessObject, StiNameValidator.CorrectName) + '.' + str;
            }
        }

        /// <summary>
        /// Returns the path of the column of the node through the data source and relation names; when the parents
        /// run out before a data source, the part built so far.
        /// </summary>
        public static string GetColumnPathFromNodeWithAlias(TreeNode node)
        {
            var str = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name);
            do
            {
                node = node.Parent;
                if (node == null) return str;

                if (node.Tag is StiDataRelation relation)
                    str = StiNameValidator.CorrectName(relation.Name) + '.' + str;
            }
            while (!(node.Tag is StiDataSource));

            return StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + '.' + str;
        }

        /// <summary>
        /// Finds the column of a path made by GetColumnPathFromNode; null when the path names none.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            if (string.IsNullOrEmpty(path) || dictionary == null)
                return null;

            var dataName = path.Split('.')[0];

            foreach (StiDataSource data in dictionary.DataSources)
            {
                if (StiNameValidator.CorrectName(data.Name) == dataName && path.Length > dataName.Length + 1)
                    return GetColumnFromPath(path.Substring(dataName.Length + 1), data);
            }

            return null;
        }

        /// <summary>
        /// Finds the column of a path inside a data source. Column names may hold dots, so the segments are joined
        /// one at a time until a column (with every segment used) or a relation (with the rest resolved in its
        /// parent source) matches.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
        {
            var indexArray = path.Split('.');

            var count = 0;
            var columnName = indexArray[count];

            while (true)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (StiNameValidator.CorrectName(column.Name) == columnName && count == indexArray.Length - 1)
                        return column;
                }

                foreach (StiDataRelation relation in dataSource.GetParentRelations())
                {
                    if (StiNameValidator.CorrectName(relation.Name) == columnName && relation.ParentSource != null &&
                        path.Length > columnName.Length + 1)
                        return GetColumnFromPath(path.Substring(columnName.Length + 1), relation.ParentSource);
                }

                if (count == indexArray.Length - 1) return null;

                count++;
                columnName += "." + indexArray[count];
            }
        }

        private static string GetBusinessObjectPath(StiBusinessObject businessObject, Func<string, string> correct)
        {
            var path = correct(businessObject.Name);
            for (var parent = businessObject.ParentBusinessObject; parent != null; parent = parent.ParentBusinessObject)
                path = correct(parent.Name) + '.' + path;

            return path;
        }

        private static string GetMemberName(object member)
        {
            return (member as MemberInfo)?.Name ?? string.Empty;
        }
        #endregion

        #region Methods.Build
        /// <summary>
        /// Returns every column of the data sources as a node whose text is the column's path (the data source's
        /// name, the relations and the column's text).
        /// </summary>
        public ArrayList CreateStrsArrayList(StiDataSourcesCollection dataSources, bool dictionaryDesign, bool includeCalcColumn)
        {
            var strs = new ArrayList();

            foreach (StiDataSource dataSource in dataSources)
            {
                var node = new TreeNodeEx();
                BuildDataSource(dataSource, ref node, includeCalcColumn, true);
                BuildNode(strs, node, dataSource.Name);
            }

            return strs;
        }

        private static void BuildNode(ArrayList strs, TreeNode parentNode, string parentName)
        {
            foreach (TreeNode node in parentNode.Nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    node.Text = parentName + '.' + node.Text;
                    strs.Add(node);
                }
                else
                {
                    BuildNode(strs, node, parentName + '.' + node.Text);
                }
            }
        }

        /// <summary>
        /// Adds the data sources of the dictionary and, unless only data sources are asked for, its business objects;
        /// with buildAll the content of the data sources is built at once.
        /// </summary>
        public void Build(TreeNodeCollection nodes, StiDictionary dictionary, bool dictionaryDesign, bool includeCalcColumn, bool dataSourcesOnly = false, bool buildAll = false)
        {
            foreach (StiDataSource data in dictionary.DataSources)
            {
                if (!dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.DataSource)) continue;

                var dataNode = new TreeNodeEx();
                BuildDataSource(data, ref dataNode, includeCalcColumn, buildAll);
                nodes.Add(dataNode);
            }

            if (dataSourcesOnly)
                return;

            foreach (StiBusinessObject businessObject in dictionary.BusinessObjects)
            {
                if (!dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject)) continue;

                var dataNode = new TreeNodeEx();
                BuildBusinessObject(businessObject, ref dataNode, includeCalcColumn);
                nodes.Add(dataNode);
            }
        }

        public void BuildDataSource(StiDataSource dataSource, ref TreeNodeEx dataNode, bool includeCalcColumn)
        {
            BuildDataSource(dataSource, ref dataNode, includeCalcColumn, false);
        }

        /// <summary>
        /// Makes the node the data source's node: its text, picture and tag, and its content (relations, columns,
        /// parameters) built at once when buildAll is set, else a "Loading" child until it is expanded. A null
        /// source sets the node to null.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref TreeNodeEx dataNode, bool includeCalcColumn, bool buildAll)
        {
            if (dataSource == null)
            {
                dataNode = null;
                return;
            }

            dataNode.Tag = dataSource;
            dataNode.Text = dataSource.ToString();
            dataNode.ImageKey = dataNode.SelectedImageKey = dataSource is StiUndefinedDataSource
                ? "UndefinedDataSource"
                : dataSource.Inherited ? "LockedDataSource" : "DataSource";
            MarkUsed(dataNode, usedDataSources, dataSource);

            if (buildAll)
                BuildDataSourceContent(dataSource, dataNode, includeCalcColumn, true);
            else
                AddLoadingNode(dataNode);
        }

        public void BuildBusinessObject(StiBusinessObject businessObject, ref TreeNodeEx dataNode, bool includeCalcColumn)
        {
            BuildBusinessObject(businessObject, ref dataNode, includeCalcColumn, false);
        }

        /// <summary>
        /// Makes the node the business object's node; its content (child objects and columns) is built at once when
        /// buildAll is set, else when the node is expanded. A null business object sets the node to null.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, ref TreeNodeEx dataNode, bool includeCalcColumn, bool buildAll)
        {
            if (businessObject == null)
            {
                dataNode = null;
                return;
            }

            SetBusinessObjectNode(dataNode, businessObject);
            if (buildAll)
                BuildBusinessObjectContent(businessObject, dataNode, includeCalcColumn);
            else
                AddLoadingNode(dataNode);
        }

        /// <summary>
        /// Adds the child business objects of the business object and, when buildColumns is set, its columns under the node.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, TreeNode parentNode, bool includeCalcColumn, bool buildColumns)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false);

            if (buildColumns)
                BuildColumns(businessObject.Columns, parentNode, includeCalcColumn, true);
        }

        /// <summary>
        /// Adds the business objects under the node, each with a "Loading" child (with buildAll, with its content);
        /// with showCategories the objects of a category stand under the category's node.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, TreeNode parentNode, bool includeCalcColumn, bool showCategories, bool buildAll = false)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                if (businessObject.Dictionary != null &&
                    !businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject)) continue;

                var objectNode = new TreeNodeEx();
                SetBusinessObjectNode(objectNode, businessObject);
                if (buildAll)
                    BuildBusinessObjectContent(businessObject, objectNode, includeCalcColumn);
                else
                    AddLoadingNode(objectNode);

                if (showCategories && !string.IsNullOrEmpty(businessObject.Category))
                {
                    var categoryNode = parentNode.Nodes.Cast<TreeNode>()
                        .FirstOrDefault(n => n.Tag is StiBusinessObjectCategory c && c.Category == businessObject.Category);

                    if (categoryNode == null)
                    {
                        categoryNode = new TreeNode(businessObject.Category)
                        {
                            Tag = new StiBusinessObjectCategory(businessObject.Category)
                        };
                        categoryNode.ImageKey = categoryNode.SelectedImageKey = "Category";
                        parentNode.Nodes.Add(categoryNode);
                        categoryNode.Expand();
                    }
                    categoryNode.Nodes.Add(objectNode);
                }
                else
                {
                    parentNode.Nodes.Add(objectNode);
                }
            }
        }

        public void ExpandedNode(TreeNodeEx node, bool includeCalcColumn)
        {
            ExpandedNode(node, includeCalcColumn, true);
        }

        /// <summary>
        /// Builds the content of a node that still holds its "Loading" child: the relations, columns and parameters of a
        /// data source or of a relation's parent source, the child objects and (with buildColumns) the columns of a
        /// business object, the members of a column's or member's type.
        /// </summary>
        public void ExpandedNode(TreeNodeEx node, bool includeCalcColumn, bool buildColumns)
        {
            if (!IsLoadingNode(node))
                return;

            BuildContent(node, node.Tag, includeCalcColumn, buildColumns);
        }

        /// <summary>
        /// Builds the content of a node whose tag is no data object (a band's node) from the given data source or
        /// business object.
        /// </summary>
        public void ExpandedNode(TreeNodeEx node, bool includeCalcColumn, object source)
        {
            if (!IsLoadingNode(node))
                return;

            BuildContent(node, source, includeCalcColumn, true);
        }

        /// <summary>
        /// Puts the "Loading" child back in a collapsed data node, so that it is built again from the dictionary on the
        /// next expansion.
        /// </summary>
        public void CollapsedNode(TreeNode node)
        {
            if (node.Nodes.Count == 0 || IsLoadingNode(node))
                return;

            node.Nodes.Clear();
            AddLoadingNode(node);
        }

        private void BuildContent(TreeNode node, object data, bool includeCalcColumn, bool buildColumns)
        {
            node.Nodes.Clear();

            if (data is StiDataRelation relation)
                data = relation.ParentSource;

            if (data is StiDataSource dataSource)
                BuildDataSourceContent(dataSource, node, includeCalcColumn, false);

            else if (data is StiBusinessObject businessObject)
                BuildBusinessObject(businessObject, node, includeCalcColumn, buildColumns);

            else if (data is StiDataColumn column)
                BuildType(column.Type, node, GetTypeLevel(node));

            else if (data is PropertyInfo property)
                BuildType(property.PropertyType, node, GetTypeLevel(node));

            else if (data is FieldInfo field)
                BuildType(field.FieldType, node, GetTypeLevel(node));
        }

        /// <summary>
        /// Builds the parent relations, columns and parameters of the data source under the node. A relation whose
        /// parent source already stands above it on the branch lists no relations again, which ends the cycles.
        /// </summary>
        private void BuildDataSourceContent(StiDataSource dataSource, TreeNode parentNode, bool includeCalcColumn, bool buildAll)
        {
            var sourcesAbove = GetSourcesOfBranch(parentNode);

            if (sourcesAbove.Count(s => s == dataSource) <= 1)
                BuildRelations(dataSource.GetParentRelations(), parentNode, includeCalcColumn, buildAll);

            BuildColumns(dataSource.Columns, parentNode, includeCalcColumn, !buildAll);

            if (dataSource.Parameters.Count > 0)
                BuildParameters(dataSource, parentNode);
        }

        private void BuildBusinessObjectContent(StiBusinessObject businessObject, TreeNode parentNode, bool includeCalcColumn)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false, true);
            BuildColumns(businessObject.Columns, parentNode, includeCalcColumn, false);
        }

        private void BuildRelations(StiDataRelationsCollection relations, TreeNode parentNode, bool includeCalcColumn, bool buildAll)
        {
            foreach (StiDataRelation relation in relations)
            {
                if (relation.ParentSource == null)
                    continue;

                if (relation.Dictionary != null && !relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.DataRelation))
                    continue;

                var node = new TreeNodeEx(relation.ToString())
                {
                    Tag = relation
                };
                node.ImageKey = node.SelectedImageKey = relation.Inherited ? "LockedDataRelation" : "DataRelation";
                MarkUsed(node, usedRelations, relation);
                parentNode.Nodes.Add(node);

                if (buildAll)
                    BuildDataSourceContent(relation.ParentSource, node, includeCalcColumn, true);
                else
                    AddLoadingNode(node);
            }
        }

        /// <summary>
        /// Adds the columns; with showMembers a column of a class type gets a "Loading" child for the members of its type.
        /// </summary>
        private void BuildColumns(StiDataColumnsCollection columns, TreeNode parentNode, bool includeCalcColumn, bool showMembers)
        {
            foreach (StiDataColumn column in columns)
            {
                if (IsSkipColumn(column) || !IsAllowShow(column)) continue;
                if (column is StiCalcDataColumn && !includeCalcColumn) continue;

                // Only a column whose members are built as it expands is a TreeNodeEx: a dragged plain column is found
                // under TreeNode's format, where the cross-tab designer's field trees read their drops.
                var columnNode = showMembers && IsExpandableType(column.Type) ? new TreeNodeEx(column.ToString()) : new TreeNode(column.ToString());
                columnNode.Tag = column;
                columnNode.ImageKey = columnNode.SelectedImageKey = GetImageKeyFromColumn(column);
                MarkUsed(columnNode, usedColumns, column);
                parentNode.Nodes.Add(columnNode);

                if (showMembers && IsExpandableType(column.Type))
                    AddLoadingNode(columnNode);
            }
        }

        private void BuildParameters(StiDataSource dataSource, TreeNode parentNode)
        {
            if (!ShowParameters) return;

            var parametersNode = new TreeNode(StiLocalization.Get("PropertyMain", "Parameters"));
            parametersNode.ImageKey = parametersNode.SelectedImageKey = "DataParameter";
            parentNode.Nodes.Add(parametersNode);

            foreach (StiDataParameter parameter in dataSource.Parameters)
            {
                if (parameter.DataSource == null) continue;

                var parameterNode = new TreeNode(parameter.ToString())
                {
                    Tag = parameter
                };
                parameterNode.ImageKey = parameterNode.SelectedImageKey = dataSource.Inherited ? "LockedDataParameter" : "DataParameter";
                parametersNode.Nodes.Add(parameterNode);
            }
        }

        /// <summary>
        /// Adds the public properties and fields of the type (those not marked Browsable(false)), each with a "Loading"
        /// child when its own type has members to show. Members are shown to the depth of four below a column, two
        /// for components.
        /// </summary>
        private static void BuildType(Type type, TreeNode parentNode, int typeLevel)
        {
            var maxLevel = StiTypeFinder.FindInterface(type, typeof(IComponent)) ? 2 : 5;
            if (typeLevel >= maxLevel || !IsExpandableType(type))
                return;

            foreach (var property in type.GetProperties())
            {
                if (!IsBrowsable(property)) continue;
                AddMemberNode(parentNode, property, property.Name, property.PropertyType, typeLevel + 1 < maxLevel);
            }

            foreach (var field in type.GetFields())
            {
                if (!IsBrowsable(field)) continue;
                AddMemberNode(parentNode, field, field.Name, field.FieldType, typeLevel + 1 < maxLevel);
            }
        }

        private static void AddMemberNode(TreeNode parentNode, MemberInfo member, string name, Type memberType, bool showMembers)
        {
            var node = new TreeNodeEx(name)
            {
                Tag = member
            };
            node.ImageKey = node.SelectedImageKey = "Property";
            parentNode.Nodes.Add(node);

            if (showMembers && IsExpandableType(memberType))
                AddLoadingNode(node);
        }

        private void SetBusinessObjectNode(TreeNode node, StiBusinessObject businessObject)
        {
            node.Tag = businessObject;
            node.Text = businessObject.ToString();
            node.ImageKey = node.SelectedImageKey = businessObject.Inherited ? "LockedBusinessObject" : "BusinessObject";
        }

        private void MarkUsed(TreeNode node, Hashtable used, object item)
        {
            if (used == null || used[item] == null || treeView == null)
                return;

            if (usedFont == null)
                usedFont = new Font(treeView.Font, FontStyle.Bold);

            node.NodeFont = usedFont;
        }

        private static void AddLoadingNode(TreeNode node)
        {
            node.Nodes.Add(new TreeNode(LoadingText));
        }

        private static bool IsLoadingNode(TreeNode node)
        {
            return node.Nodes.Count == 1 && node.Nodes[0].Text == LoadingText && node.Nodes[0].Tag == null;
        }

        /// <summary>
        /// Returns the data sources of the nodes from the node up to the root (a relation's node stands for its parent source).
        /// </summary>
        private static StiDataSource[] GetSourcesOfBranch(TreeNode node)
        {
            var sources = new System.Collections.Generic.List<StiDataSource>();
            for (; node != null; node = node.Parent)
            {
                if (node.Tag is StiDataSource dataSource)
                    sources.Add(dataSource);
                else if (node.Tag is StiDataRelation relation && relation.ParentSource != null)
                    sources.Add(relation.ParentSource);
            }
            return sources.ToArray();
        }

        /// <summary>
        /// Returns the depth of the members of a type under the node: one for a column, one more for each member above it.
        /// </summary>
        private static int GetTypeLevel(TreeNode node)
        {
            var typeLevel = 1;
            for (; node != null && (node.Tag is PropertyInfo || node.Tag is FieldInfo); node = node.Parent)
                typeLevel++;

            return typeLevel;
        }

        /// <summary>
        /// Only classes and interfaces that are no strings, pictures or collections show their members.
        /// </summary>
        private static bool IsExpandableType(Type type)
        {
            if (type == null || type == typeof(string) || type == typeof(Image) || type == typeof(object)) return false;
            if (!(type.IsClass || type.IsInterface)) return false;
            if (StiTypeFinder.FindInterface(type, typeof(IEnumerable))) return false;

            return type.GetProperties().Any(IsBrowsable) || type.GetFields().Any(IsBrowsable);
        }

        private static bool IsBrowsable(MemberInfo member)
        {
            var attributes = member.GetCustomAttributes(typeof(BrowsableAttribute), true);
            return attributes.Length == 0 || ((BrowsableAttribute)attributes[0]).Browsable;
        }

        /// <summary>
        /// The dictionary's restrictions name a column by its data source (or business object) and its name: "Orders.Name".
        /// </summary>
        private static bool IsAllowShow(StiDataColumn column)
        {
            var dictionary = column.DataSource?.Dictionary ?? column.BusinessObject?.Dictionary;
            if (dictionary == null)
                return true;

            var owner = column.DataSource != null ? column.DataSource.Name : column.BusinessObject.Name;
            return dictionary.Restrictions.IsAllowShow(owner + "." + column.Name, StiDataType.DataColumn);
        }

        /// <summary>
        /// The service columns of business object sources ("_ID…", "_parentID…", "_Current…") are not listed.
        /// </summary>
        private static bool IsSkipColumn(StiDataColumn column)
        {
            if (!(column.DataSource is StiBusinessObjectSource))
                return false;

            return column.Name.StartsWith("_ID", StringComparison.InvariantCulture) ||
                   column.Name.StartsWith("_parentID", StringComparison.InvariantCulture) ||
                   column.Name.StartsWith("_Current", StringComparison.InvariantCulture);
        }
        #endregion

        #region Constructors
        public StiDataBuilder() : this(null, null, null, null)
        {
        }

        public StiDataBuilder(Hashtable usedRelations, Hashtable usedDataSources, Hashtable usedColumns, TreeView treeView)
        {
            this.usedRelations = usedRelations;
            this.usedDataSources = usedDataSources;
            this.usedColumns = usedColumns;
            this.treeView = treeView;
        }
        #endregion
    }
}
