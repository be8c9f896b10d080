/*
 * Builds tree views of a report dictionary (data sources, their parent relations, columns,
 * business objects and the public properties of column types) in two ways. The Node overloads
 * build a whole subtree at once by recursion. The StiTreeViewItem overloads add one level at a
 * time and mark expandable items with a single StiEmptyTreeViewItem placeholder, which
 * ExpandedDataObject later swaps for real children. Both paths share the instance field level as a
 * depth counter that caps property nesting, and a StiDataSourcesCollection of the sources on the
 * current relation path that stops relation cycles; the lazy path saves that path and depth on
 * relation items through NodeHelper and restores them on expansion. Static helpers pick icons by
 * column type and convert between tree positions and dotted column paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Wizard.Wpf.Dictionary
{
    internal sealed class StiWpfDataBuilder
    {
        /// <summary>
        /// Recursion depth shared by the build and expand methods. Each data source step and each
        /// BuildType call raises it on entry and lowers it on exit, and BuildType stops adding
        /// properties once it reaches its limit. FillFromNodeEx can overwrite it with a depth saved
        /// on a relation item, so its value carries over between calls on the same instance.
        /// </summary>
        private int level;

        /// <summary>
        /// Chooses the sort key for the lazily built relation and column items: Alias when true,
        /// Name otherwise. The Node-based methods keep collection order and never read it.
        /// </summary>
        public bool UseAliases = false;

        /// <summary>
        /// Gates parameter display in the lazy path. While this is false, CheckParameters reports
        /// nothing and BuildParameters adds no Parameters item.
        /// </summary>
        public bool ShowParameters = false;

        /// <summary>
        /// Only the Node-based BuildBusinessObject reads this. When it is false, business object
        /// nodes get their nested objects but no columns; the lazy path uses its includeColumns
        /// argument instead.
        /// </summary>
        public bool ShowColumns { get; set; } = true;

        /// <summary>
        /// Localized label wrapped in square brackets. It is looked up on every read, so it follows
        /// the current localization.
        /// </summary>
        public static string NoColumn
        {
            get
            {
                return "[" + StiLocalization.Get("Report", "No") + "]";
            }
        }

        /// <summary>
        /// Same bracketed, per-read localized form as NoColumn, built from the not-assigned text.
        /// </summary>
        public static string NotAssigned
        {
            get
            {
                return "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
            }
        }

        /// <summary>
        /// Builds the header used by every lazy tree item: the icon, then the text with a 6-unit
        /// left gap, laid out horizontally.
        /// </summary>
        public static StackPanel GetNodeContent(string text, StiScaleImage scaleImage)
        {
            // Hit testing is turned off for the panel, so clicks on the icon or the text reach the
            // hosting tree item instead of stopping at the panel's children.
            StackPanel panel = new StackPanel { IsHitTestVisible = false, Orientation = System.Windows.Controls.Orientation.Horizontal };
            var image = StiControlsWpfImages.ToImage(scaleImage);
            image.Margin = new System.Windows.Thickness(0, 1, 0, 1);
            var edit = new TextBlock() { VerticalAlignment = System.Windows.VerticalAlignment.Center, Margin = new System.Windows.Thickness(6, 0, 0, 0), Text = text };

            panel.Children.Add(image);
            panel.Children.Add(edit);

            return panel;
        }

        /// <summary>
        /// True only for columns of a StiBusinessObjectSource whose names start with _ID, _parentID
        /// or _Current; every build and check method drops such columns. Columns of any other
        /// source type are kept whatever their name. The prefix test is case-sensitive, so a name
        /// starting with _id stays visible.
        /// </summary>
        public static bool IsSkipColumn(StiDataColumn column)
        {
            var source = column.DataSource as StiBusinessObjectSource;
            if (source != null)
            {
                string columnName = column.Name;
                if (columnName.StartsWith("_ID", StringComparison.InvariantCulture) ||
                    columnName.StartsWith("_parentID", StringComparison.InvariantCulture) ||
                    columnName.StartsWith("_Current", StringComparison.InvariantCulture))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Picks a type-specific icon only when the column is bound to a data source or a business
        /// object; a null or unbound column gets the generic column icon. For example, an int
        /// column of a data source gets DataColumnInt, while the same column with neither owner
        /// gets DataColumn.
        /// </summary>
        public static StiScaleImage GetScaleImageFromColumn(StiDataColumn column)
        {
            if (column != null)
            {
                if (column.DataSource != null) return GetDataColumnImageIdFromType(column.Type);
                else if (column.BusinessObject != null) return GetDataColumnImageIdFromType(column.Type);
            }
            return StiControlsWpfImages.Dictionary.DataColumn();
        }

        /// <summary>
        /// Tests the type in a fixed order and returns the first match: bool, char, DateTime or
        /// TimeSpan, decimal, the integer types, float and double (each with its nullable form),
        /// then System.Drawing.Image or Bitmap. Anything else falls through to the string icon
        /// unless it is an array.
        /// </summary>
        private static StiScaleImage GetDataColumnImageIdFromType(Type type)
        {
            if (type == typeof(bool) || type == typeof(bool?)) return StiControlsWpfImages.Dictionary.DataColumnBool();
            if (type == typeof(char) || type == typeof(char?)) return StiControlsWpfImages.Dictionary.DataColumnChar();
            if (type == typeof(DateTime) || type == typeof(TimeSpan) ||
                type == typeof(DateTime?) || type == typeof(TimeSpan?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime();
            if (type == typeof(decimal) || type == typeof(decimal?)) return StiControlsWpfImages.Dictionary.DataColumnDecimal();
            if (type == typeof(int) || type == typeof(uint) ||
                type == typeof(long) || type == typeof(ulong) ||
                type == typeof(byte) || type == typeof(sbyte) ||
                type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) ||
                type == typeof(long?) || type == typeof(ulong?) ||
                type == typeof(byte?) || type == typeof(sbyte?) ||
                type == typeof(short?) || type == typeof(ushort?)) return StiControlsWpfImages.Dictionary.DataColumnInt();
            if (type == typeof(float) || type == typeof(double) ||
                type == typeof(float?) || type == typeof(double?)) return StiControlsWpfImages.Dictionary.DataColumnFloat();
            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage();
            // Arrays of any element type, such as byte[], get the binary icon. The null check lets
            // a column with no type reach the string icon instead of throwing.
            if (type != null && type.IsArray) return StiControlsWpfImages.Dictionary.DataColumnBinary();
            return StiControlsWpfImages.Dictionary.DataColumnString();
        }

        /// <summary>
        /// Builds a dotted path for the column held in node.Tag by climbing parent items; the cast
        /// throws if the tag is not a StiDataColumn. Each relation name on the way is prefixed, and
        /// the walk ends at the first data source, whose name is prefixed last. Every name passes
        /// through StiNameValidator.CorrectName. If the climb runs out of StiTreeViewItem parents,
        /// the path built so far is returned.
        /// </summary>
        public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
        {
            string str = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name, false);
            do
            {
                node = (node.Parent as StiTreeViewItem);
                if (node == null)
                {
                    return str;
                }
                if (node.Tag is StiDataRelation)
                {
                    str = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name, false) + "." + str;
                }
                if (node.Tag is StiDataSource)
                {
                    str = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name, false) + "." + str;
                    return str;
                }
            }
            while (!(node.Tag is StiBusinessObject));
            // Reached only when the climb hits a business object. Its corrected full name, not
            // just its own name, becomes the first segment, and nothing above it is added.
            str = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + str;
            return str;
        }

        /// <summary>
        /// Works like GetColumnPathFromNodeWithAlias but accepts any TreeViewItem, tagged with a
        /// column, data source or business object; any other tag starts from an empty name. With
        /// useRelationName, relation segments use NameInSource instead of Name. Example: column
        /// Name under relation Customers under source Orders yields Orders.Customers.Name.
        /// </summary>
        public static string GetColumnPathFromNode(TreeViewItem node, bool useRelationName = false)
        {
            var columnPath = string.Empty;
            if (node.Tag is StiDataColumn) columnPath = ((StiDataColumn)node.Tag).Name;
            if (node.Tag is StiDataSource) columnPath = ((StiDataSource)node.Tag).Name;
            if (node.Tag is StiBusinessObject) columnPath = ((StiBusinessObject)node.Tag).Name;

            var columnPath1 = StiNameValidator.CorrectName(columnPath, false);
            do
            {
                // This is the exit when the parent chain ends. The loop condition keeps looping
                // while node is null, so this check is what stops a walk that leaves the tree.
                if (node == null) return columnPath1;
                node = node.Parent as TreeViewItem;

                if (node != null && node.Tag is StiDataRelation)
                {
                    if (useRelationName)
                        columnPath1 = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource, false) + "." + columnPath1;
                    else
                        columnPath1 = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name, false) + "." + columnPath1;
                }
                if (node != null && node.Tag is StiDataSource)
                {
                    columnPath1 = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name, false) + "." + columnPath1;
                    return columnPath1;
                }
            } while (node == null || !(node.Tag is StiBusinessObject));
            // As in the alias variant, reaching a business object prefixes its corrected full name
            // and ends the path.
            columnPath1 = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName(), false) + "." + columnPath1;

            return columnPath1;
        }

        /// <summary>
        /// Resolves a dotted path such as Orders.Customers.Name. The first segment picks the data
        /// source whose corrected name matches, and the rest of the path is resolved inside that
        /// source. Returns null when no source matches or the path holds only the source name.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            var sources = path.Split('.')[0];
            foreach (StiDataSource dataSource in dictionary.DataSources)
            {
                // The length test rules out a bare source name, which has nothing after the dot to
                // look up.
                if (StiNameValidator.CorrectName(dataSource.Name, false) == sources && path.Length > dataSource.Name.Length)
                    return GetColumnFromPath(path.Substring(dataSource.Name.Length + 1), dataSource);
            }
            return null;
        }

        /// <summary>
        /// Resolves a path relative to one data source. Segments are joined one at a time so that
        /// column names containing dots still match: for a.b.c it tries a, then a.b, then a.b.c. A
        /// column matches only when the candidate uses every segment. A relation matches when
        /// segments remain, and the remainder is resolved in the relation's parent source. Example:
        /// Customers.Name tries Customers, finds no column covering the whole path, finds relation
        /// Customers, and recurses with Name.
        /// </summary>
        public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
        {
            var arrayPath = path.Split('.');
            int ipath = 0;
            string fullColumnPath = arrayPath[ipath];
            while (true)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (StiNameValidator.CorrectName(column.Name, false) == fullColumnPath)
                        if (ipath == arrayPath.Length - 1)
                            return column;
                }

                foreach (StiDataRelation relation in dataSource.GetParentRelations())
                {
                    if (StiNameValidator.CorrectName(relation.Name, false) == fullColumnPath && ipath < arrayPath.Length - 1)
                        return GetColumnFromPath(path.Substring(relation.Name.Length + 1), relation.ParentSource);
                }

                // All segments have been used without a column or relation match, so the path does
                // not resolve.
                if (ipath == arrayPath.Length - 1) return null;

                ipath++;
                fullColumnPath += "." + arrayPath[ipath];
            }
        }


        /// <summary>
        /// Eager step shared by the data source and relation paths. datas holds the sources on the
        /// current relation path: a source is added while its parent relations are built and
        /// removed afterwards. A source that reappears further down (Orders to Customers and back
        /// to Orders) therefore shows its columns but does not follow its relations again, which
        /// ends the recursion. level is raised for the duration, which reduces how deep column
        /// types can be expanded below this source.
        /// </summary>
        private void BuildDataSource(StiDataSource dataSource, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            level++;
            try
            {
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    this.BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    datas.Remove(dataSource);
                }
                // Columns are added after the relation nodes, so relations appear first under the
                // source.
                this.BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);
                StiSqlSource sqlSource = dataSource as StiSqlSource;
                if (sqlSource != null && sqlSource.Parameters.Count > 0)
                    this.BuildParameters(sqlSource as StiSqlSource, dataSource.Parameters, parentNode);
            }
            finally
            {
                level--;
            }
        }

        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, Node parentNode)
        {
        }

        /// <summary>
        /// Fills a caller-created Node for a root data source and builds its whole subtree,
        /// starting with an empty path collection. The icon is chosen in order: undefined source,
        /// then inherited (locked), otherwise plain. A null source sets the caller's reference to
        /// null, so the caller must check it before use.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref Node dataNode, bool includeCalcColumn)
        {
            StiDataSourcesCollection datas = new StiDataSourcesCollection(null);
            if (dataSource != null)
            {
                var image = StiControlsWpfImages.Dictionary.DataSource();
                if (dataSource is StiUndefinedDataSource)
                    image = StiControlsWpfImages.Dictionary.UndefinedDataSource();
                else if (dataSource.Inherited)
                    image = StiControlsWpfImages.Dictionary.LockedDataSource();

                dataNode.Image = StiControlsWpfImages.ToImage(image);
                dataNode.Tag = dataSource;
                dataNode.Text = dataSource.ToString();
                this.BuildDataSource(dataSource, dataNode, datas, includeCalcColumn);
            }
            else
                dataNode = null;
        }

        /// <summary>
        /// Lazy counterpart that fills an existing tree item: it sets the tag and header, then adds
        /// only a placeholder child when CheckDataSource finds something to show. Unlike the Node
        /// overload it never uses the locked icon. A null source clears the caller's reference.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref StiTreeViewItem dataNode, bool includeCalcColumn)
        {
            if (dataSource != null)
            {
                StiScaleImage image = dataSource is StiUndefinedDataSource ? StiControlsWpfImages.Dictionary.UndefinedDataSource() : StiControlsWpfImages.Dictionary.DataSource();
                dataNode.Tag = dataSource;
                dataNode.Header = GetNodeContent(dataSource.ToString(), image);

                this.CheckDataSource(dataSource, dataNode);
            }
            else
                dataNode = null;
        }

        /// <summary>
        /// Eager columns for a data source. A column is shown unless IsSkipColumn drops it, the
        /// dictionary restrictions hide SourceName.ColumnName, or it is a calculated column while
        /// includeCalcColumn is false. A missing source, dictionary or column owner skips the
        /// restriction check, so the column is shown. Each shown node then receives its type's
        /// properties through BuildType.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if (dataSource == null || dataSource.Dictionary == null || column.DataSource == null ||
                        dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Column))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                        {
                            string text = column.ToString();
                            Node node = new Node()
                            {
                                Image = StiControlsWpfImages.ToImage(GetScaleImageFromColumn(column)),
                                Text = text,
                                Tag = column
                            };
                            parentNode.ItemsAdd(node);
                            var propertyType = column.Type;
                            BuildType(propertyType, node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one child per browsable public property of propertyType and recurses into each
        /// property's type. Recursion stops when level reaches maxLevels: five, or two for types
        /// implementing IComponent. Strings, System.Drawing.Image, value types and types
        /// implementing IEnumerable get no children. Example: under a top-level source level is 1,
        /// so the column type's properties are added at 2, theirs at 3 and 4, and a call at 5 adds
        /// nothing.
        /// </summary>
        private void BuildType(System.Type propertyType, Node parentNode)
        {
            int maxLevels = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(System.ComponentModel.IComponent)))
                maxLevels = 2;

            // level is raised before the limit test and lowered at the end whether or not the
            // limit was reached, so sibling calls see the same depth.
            this.level++;
            if (level < maxLevels)
            {
                if (propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
                {
                    if (propertyType.IsClass || propertyType.IsInterface)
                    {
                        if (!StiTypeFinder.FindInterface(propertyType, typeof(System.Collections.IEnumerable)))
                        {
                            PropertyInfo[] properties = propertyType.GetProperties();
                            foreach (PropertyInfo property in properties)
                            {
                                // A property without a BrowsableAttribute counts as browsable; one
                                // marked Browsable(false) is left out along with its subtree. The
                                // lookup includes inherited attributes.
                                object[] customAttributes = property.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
                                bool browsable = true;
                                if (customAttributes.Length > 0) browsable = ((System.ComponentModel.BrowsableAttribute)customAttributes[0]).Browsable;

                                if (browsable)
                                {
                                    Node node = new Node()
                                    {
                                        Text = property.Name,
                                        Image = StiControlsWpfImages.ToImage(GetScaleImageFromDataColumnType(property.PropertyType)),
                                        Tag = property
                                    };
                                    parentNode.ItemsAdd(node);
                                    this.BuildType(property.PropertyType, node);
                                }
                            }
                        }
                    }
                }
            }
            this.level--;
        }

        /// <summary>
        /// Public type-to-icon mapping with the same order and results as
        /// GetDataColumnImageIdFromType; the eager BuildType uses it for property icons.
        /// </summary>
        public static StiScaleImage GetScaleImageFromDataColumnType(Type type)
        {
            if (type == typeof(bool) || type == typeof(bool?)) return StiControlsWpfImages.Dictionary.DataColumnBool();
            if (type == typeof(char) || type == typeof(char?)) return StiControlsWpfImages.Dictionary.DataColumnChar();
            if (type == typeof(DateTime) || type == typeof(TimeSpan) ||
                type == typeof(DateTime?) || type == typeof(TimeSpan?)) return StiControlsWpfImages.Dictionary.DataColumnDateTime();
            if (type == typeof(decimal) || type == typeof(decimal?)) return StiControlsWpfImages.Dictionary.DataColumnDecimal();
            if (type == typeof(int) || type == typeof(uint) ||
                type == typeof(long) || type == typeof(ulong) ||
                type == typeof(byte) || type == typeof(sbyte) ||
                type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) ||
                type == typeof(long?) || type == typeof(ulong?) ||
                type == typeof(byte?) || type == typeof(sbyte?) ||
                type == typeof(short?) || type == typeof(ushort?)) return StiControlsWpfImages.Dictionary.DataColumnInt();
            if (type == typeof(float) || type == typeof(double) ||
                type == typeof(float?) || type == typeof(double?)) return StiControlsWpfImages.Dictionary.DataColumnFloat();
            if (type == typeof(System.Drawing.Image) || type == typeof(Bitmap)) return StiControlsWpfImages.Dictionary.DataColumnImage();
            if (type != null && type.IsArray) return StiControlsWpfImages.Dictionary.DataColumnBinary();
            return StiControlsWpfImages.Dictionary.DataColumnString();
        }

        /// <summary>
        /// Eager relation nodes. Each relation allowed by restrictions gets a node, and its parent
        /// source is built beneath it through BuildDataSource, sharing datas so the path guard
        /// applies. IsNameInSource is set when the relation has no NameInSource.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count > 0)
            {
                foreach (StiDataRelation relation in relations)
                {
                    if (relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation))
                    {
                        var node = new Node()
                        {
                            IsNameInSource = relation.NameInSource == null,
                            Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation()),
                            Text = relation.ToString(),
                            Tag = relation
                        };
                        parentNode.ItemsAdd(node);
                        // The recursion into the parent source happens here; this is how the
                        // subtree follows chains of relations to further sources.
                        this.BuildDataSource(relation.ParentSource, node, datas, includeCalcColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that passes isCheckPresent as false.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn)
        {
            this.BuildBusinessObject(businessObject, item, includeCalcColumn, false);
        }

        /// <summary>
        /// Builds the full business object subtree into a fresh Node, then passes it to AttachTo
        /// together with the target item.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn, bool isCheckPresent)
        {
            var parentNode = new Node();
            this.BuildBusinessObject(businessObject, parentNode, includeCalcColumn);
            parentNode.AttachTo(item, isCheckPresent, true);
        }

        /// <summary>
        /// Adds nested business objects first and then, when ShowColumns is set, the object's own
        /// columns.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, Node parentNode, bool includeCalcColumn)
        {
            this.BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false);
            if (this.ShowColumns)
                this.BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
        }

        /// <summary>
        /// Adds a node for each business object allowed by restrictions and recurses into it
        /// through BuildBusinessObject. With showCategories, an object that has a category goes
        /// under a folder node whose text equals the category; the folder is created on first use
        /// and reused for later objects of that category. The only call shown passes false.
        /// </summary>
        private void BuildBusinessObjects(StiBusinessObjectsCollection objects, Node parentNode, bool includeCalcColumn, bool showCategories)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                if (businessObject.Dictionary == null || businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject))
                {
                    var node = new Node()
                    {
                        Text = businessObject.ToString(),
                        Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = businessObject
                    };
                    if (showCategories)
                    {
                        Node parentNode1 = null;
                        if (!string.IsNullOrEmpty(businessObject.Category))
                        {
                            // The folder lookup compares display text among the direct children of
                            // parentNode.
                            foreach (Node treeNode in parentNode.Items)
                            {
                                if (treeNode.Text == businessObject.Category)
                                {
                                    parentNode1 = treeNode;
                                    break;
                                }
                            }
                            if (parentNode1 == null)
                            {
                                parentNode1 = new Node()
                                {
                                    Text = businessObject.Category,
                                    Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Folder()),
                                    Tag = (object)new StiBusinessObjectCategory(businessObject.Category)
                                };
                                parentNode.ItemsAdd(parentNode1);
                            }
                            parentNode1.ItemsAdd(node);
                        }
                        else parentNode.ItemsAdd(node);
                    }
                    else parentNode.ItemsAdd(node);
                    // The recursion runs after the node is placed, so nested objects and columns
                    // hang under the object's own node.
                    this.BuildBusinessObject(businessObject, node, includeCalcColumn);
                }
            }
        }

        /// <summary>
        /// Business object variant of the eager column builder. The restriction key is
        /// ObjectName.ColumnName, and the other filters match the data source variant.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if (businessObject == null || businessObject.Dictionary == null || column.BusinessObject == null ||
                        businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Column))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                        {
                            string text = column.ToString();
                            Node node = new Node()
                            {
                                Text = text,
                                Image = StiControlsWpfImages.ToImage(GetScaleImageFromColumn(column)),
                                Tag = column
                            };
                            parentNode.ItemsAdd(node);
                            var propertyType = column.Type;
                            BuildType(propertyType, node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new lazy item for a root data source, using the locked icon for inherited
        /// sources. It gives the item a placeholder if it has content and appends it to nodes. A
        /// null source adds nothing.
        /// </summary>
        public void BuildDataSource(StiDataSource data, ItemCollection nodes, bool includeCalcColumn)
        {
            if (data != null)
            {
                var image = StiControlsWpfImages.Dictionary.DataSource();
                if (data is StiUndefinedDataSource)
                    image = StiControlsWpfImages.Dictionary.UndefinedDataSource();
                else if (data.Inherited)
                    image = StiControlsWpfImages.Dictionary.LockedDataSource();

                StiTreeViewItem node = new StiTreeViewItem()
                {
                    Tag = data,
                    Header = GetNodeContent(data.ToString(), image)
                };
                this.CheckDataSource(data, node);
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Decides whether a lazy source item gets one StiEmptyTreeViewItem placeholder. It checks,
        /// stopping at the first hit, for a visible parent relation, then a visible column, then
        /// (for SQL sources) a parameter that qualifies under CheckParameters. Nothing is built
        /// here; the real children come from ExpandedDataObject.
        /// </summary>
        private void CheckDataSource(StiDataSource dataSource, StiTreeViewItem parentNode)
        {
            bool present = this.CheckRelations(dataSource);
            if (!present)
                present = this.CheckColumns(dataSource);
            if (!present)
            {
                StiSqlSource stiSqlSource = dataSource as StiSqlSource;
                if (stiSqlSource != null && ((StiDataSource)stiSqlSource).Parameters.Count > 0)
                    present = this.CheckParameters(stiSqlSource, ((StiDataSource)stiSqlSource).Parameters);
            }
            if (present)
            {
                StiEmptyTreeViewItem node = new StiEmptyTreeViewItem();
                parentNode.Items.Add(node);
            }
        }

        /// <summary>
        /// True when the dictionary holds a visible relation whose child is this source, that is, a
        /// relation that would appear under it. A source without a dictionary reports none.
        /// </summary>
        private bool CheckRelations(StiDataSource dataSource)
        {
            StiDictionary dictionary = dataSource.Dictionary;
            if (dictionary != null)
            {
                foreach (StiDataRelation relation in dictionary.Relations)
                {
                    if (relation.ChildSource == dataSource && dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True at the first column that is not skipped and passes restrictions. Calculated columns
        /// count here whatever includeCalcColumn is. A source without a dictionary reports no
        /// columns.
        /// </summary>
        private bool CheckColumns(StiDataSource dataSource)
        {
            StiDictionary dictionary = dataSource.Dictionary;
            if (dictionary == null) return false;
            foreach (StiDataColumn column in dataSource.Columns)
            {
                if (!IsSkipColumn(column))
                {
                    if (column.DataSource == null || dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Column))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when ShowParameters is set, the source has a dictionary and at least one parameter
        /// has a data source, which matches the parameters BuildParameters lists.
        /// </summary>
        private bool CheckParameters(StiSqlSource dataSource, StiDataParametersCollection parameters)
        {
            if (!ShowParameters) return false;
            foreach (StiDataParameter parameter in parameters)
            {
                if (((StiDataSource)dataSource).Dictionary != null && parameter.DataSource != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a lazy item for a business object and appends it to nodes, unless the object is
        /// null or the given dictionary's restrictions hide it for StiDataType.Object.
        /// includeColumns decides whether columns count toward the placeholder.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject data, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
        {
            if (data == null || !dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.Object)) return;
            StiTreeViewItem node = new StiTreeViewItem()
            {
                Header = GetNodeContent(data.ToString(), StiControlsWpfImages.Dictionary.BusinessObject()),
                Tag = data,
            };
            this.CheckBusinessObject(data, node, includeCalcColumn, includeColumns);
            nodes.Add(node);
        }

        /// <summary>
        /// Adds a placeholder when a visible nested object exists or, if includeColumns is set, a
        /// column passes the same filters as the lazy column builder.
        /// </summary>
        internal void CheckBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            bool present = this.CheckBusinessObjects(businessObject.BusinessObjects);
            if (!present && includeColumns)
                present = this.CheckColumns(businessObject, includeCalcColumn);
            if (present)
            {
                StiEmptyTreeViewItem node = new StiEmptyTreeViewItem();
                parentNode.Items.Add(node);
            }
        }

        /// <summary>
        /// Objects with no dictionary are treated as visible.
        /// </summary>
        private bool CheckBusinessObjects(StiBusinessObjectsCollection objects)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                if (businessObject.Dictionary == null || businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the data source check, this one honours includeCalcColumn. An object whose only
        /// columns are calculated gets no placeholder while those columns are excluded.
        /// </summary>
        private bool CheckColumns(StiBusinessObject businessObject, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null) return false;
            foreach (StiDataColumn column in businessObject.Columns)
            {
                if (!IsSkipColumn(column))
                {
                    if (column.BusinessObject == null || businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Column))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Expansion handler for lazy items. It acts only when the item's sole child is the
        /// placeholder, so an item that was already expanded is left alone. The placeholder is
        /// removed and real children are built according to the tag. A data band stands for its
        /// data source, or for its business object when it has no source. BeginInit and EndInit
        /// bracket the change.
        /// </summary>
        public void ExpandedDataObject(StiTreeViewItem node, bool includeCalcColumn, bool includeColumns)
        {
            if (node.Items.Count == 1 && (node.Items[0] is StiEmptyTreeViewItem))
            {
                node.BeginInit();
                object tag = node.Tag;
                node.Items.Clear();
                if (tag is StiDataBand)
                {
                    object obj = ((StiDataBand)tag).DataSource;
                    if (obj == null)
                        obj = (object)((StiDataBand)tag).BusinessObject;
                    tag = obj;
                }
                // Any other tag leaves the item empty once the placeholder has been cleared.
                if (tag is StiDataSource)
                    this.ExpandedDataSource(tag as StiDataSource, node, includeCalcColumn);
                else if (tag is StiDataRelation)
                    this.ExpandedRelations(node, includeCalcColumn);
                else if (tag is StiBusinessObject)
                    this.ExpandedBusinessObject(tag as StiBusinessObject, node, includeCalcColumn, includeColumns);
                else if (tag is StiDataColumn)
                    this.ExpandedDataColumn(tag as StiDataColumn, node);
                else if (tag is PropertyInfo)
                    this.ExpandedType(((PropertyInfo)tag).PropertyType, node);
                node.EndInit();
            }
        }

        /// <summary>
        /// Fills a column item with its type's properties, limited by the current value of level.
        /// </summary>
        private void ExpandedDataColumn(StiDataColumn column, StiTreeViewItem node)
        {
            BuildType(column.Type, node);
        }

        /// <summary>
        /// Adds lazy items for the nested business objects allowed under StiDataType.Object, each
        /// with its own placeholder check, then the sorted columns when includeColumns is set.
        /// </summary>
        internal void ExpandedBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            StiDictionary dictionary = businessObject.Dictionary;
            foreach (StiBusinessObject data in businessObject.BusinessObjects)
            {
                if (dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.Object))
                {
                    StiTreeViewItem node = new StiTreeViewItem()
                    {
                        Header = GetNodeContent(data.ToString(), StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = data
                    };
                    this.CheckBusinessObject(data, node, includeCalcColumn, includeColumns);
                    parentNode.Items.Add(node);
                }
            }
            if (includeColumns)
                this.BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
        }

        /// <summary>
        /// Lazy business object columns. They are filtered like the eager variant, except that
        /// nothing is added without a dictionary. The remaining columns are sorted by Alias or
        /// Name, depending on UseAliases, before becoming items. A column whose type has browsable
        /// properties gets a placeholder; otherwise BuildType receives a type that fails the same
        /// filters, so the item stays a leaf.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null) return;
            List<StiDataColumn> column1 = new List<StiDataColumn>();
            foreach (StiDataColumn column2 in columns)
            {
                if (!IsSkipColumn(column2))
                {
                    if (column2.BusinessObject == null || businessObject.Dictionary.Restrictions.IsAllowShow(column2.BusinessObject.Name + "." + column2.Name, StiDataType.Column))
                    {
                        if (!(column2 is StiCalcDataColumn) || includeCalcColumn)
                            column1.Add(column2);
                    }
                }
            }
            // List.Sort is not stable, so columns with equal keys have no guaranteed relative
            // order.
            column1.Sort((Comparison<StiDataColumn>)((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name)));
            foreach (StiDataColumn column2 in column1)
            {
                StiTreeViewItem node = new StiTreeViewItem()
                {
                    Header = GetNodeContent(column2.ToString(), GetScaleImageFromColumn(column2)),
                    Tag = column2
                };
                if (CheckColumns(column2.Type))
                    node.Items.Add(new StiEmptyTreeViewItem());
                else
                    BuildType(column2.Type, node);
                parentNode.Items.Add(node);
            }
        }

        /// <summary>
        /// Expansion of a root data source item. If the item carries a NodeHelper, the saved path
        /// and depth are restored first; then relations, columns and parameters are built under the
        /// item.
        /// </summary>
        private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            StiDataSourcesCollection datas = new StiDataSourcesCollection(null);
            FillFromNodeEx(parentNode, ref datas, ref level);
            this.ExpandedDataSource(dataSource, parentNode, datas, includeCalcColumn);
        }

        /// <summary>
        /// Copies the sources saved on a relation item into datas and overwrites level with the
        /// saved depth; items without a NodeHelper leave both untouched. Because the field is
        /// passed by reference, this resets the builder's own level directly.
        /// </summary>
        internal static void FillFromNodeEx(StiTreeViewItem node, ref StiDataSourcesCollection datas, ref int level)
        {
            var helper = (node.InternalTag1 as NodeHelper);
            if (helper != null)
            {
                if (helper.datas != null && helper.datas.Count > 0)
                {
                    foreach (StiDataSource source in helper.datas)
                        datas.Add(source);
                }

                level = helper.level;
            }
        }

        /// <summary>
        /// Lazy counterpart of the eager data source step, with the same add, build relations,
        /// remove guard on datas. Here relations and columns become lazy items, each with its own
        /// placeholder check, and level is raised while they are created.
        /// </summary>
        private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            level++;
            try
            {
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    this.BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    datas.Remove(dataSource);
                }
                this.BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);
                StiSqlSource stiSqlSource = dataSource as StiSqlSource;
                if (stiSqlSource != null && ((StiDataSource)stiSqlSource).Parameters.Count > 0)
                    this.BuildParameters(stiSqlSource, ((StiDataSource)stiSqlSource).Parameters, parentNode);
            }
            finally
            {
                level--;
            }
        }

        /// <summary>
        /// Adds a Parameters group item that holds one item per parameter having a data source,
        /// with the locked icon when the owning source is inherited. The group is added even when
        /// no parameter qualifies, so it can appear empty.
        /// </summary>
        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, StiTreeViewItem parentNode)
        {
            if (!ShowParameters) return;
            StiTreeViewItem node = new StiTreeViewItem() { Header = GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiControlsWpfImages.Dictionary.DataParameter()) };
            if (dataSource != null && (object)((StiDataSource)dataSource).Dictionary != null)
            {
                foreach (StiDataParameter parameter in parameters)
                {
                    if (parameter.DataSource != null)
                    {
                        var image = ((StiDataSource)dataSource).Inherited ? StiControlsWpfImages.Dictionary.LockedParameter() : StiControlsWpfImages.Dictionary.DataParameter();
                        StiTreeViewItem node2 = new StiTreeViewItem() { Header = GetNodeContent(parameter.ToString(), image), Tag = parameter };
                        node.Items.Add(node2);
                    }
                }
            }
            parentNode.Items.Add(node);
        }

        /// <summary>
        /// Data source variant of the lazy column builder. Restrictions use SourceName.ColumnName,
        /// and the sorting and placeholder rules match the business object variant.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (dataSource == null || dataSource.Dictionary == null) return;
            List<StiDataColumn> column1 = new List<StiDataColumn>();
            foreach (StiDataColumn column2 in columns)
            {
                if (!IsSkipColumn(column2))
                {
                    if (column2.DataSource == null || dataSource.Dictionary.Restrictions.IsAllowShow(column2.DataSource.Name + "." + column2.Name, StiDataType.Column))
                    {
                        if (!(column2 is StiCalcDataColumn) || includeCalcColumn)
                            column1.Add(column2);
                    }
                }
            }
            column1.Sort((Comparison<StiDataColumn>)((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name)));
            foreach (StiDataColumn column2 in column1)
            {
                var text = column2.ToString();
                var scale = GetScaleImageFromColumn(column2);
                StiTreeViewItem node = new StiTreeViewItem()
                {
                    Tag = column2,
                    Header = GetNodeContent(text, scale)
                };
                if (CheckColumns(column2.Type))
                    node.Items.Add(new StiEmptyTreeViewItem());
                else
                    BuildType(column2.Type, node);
                parentNode.Items.Add(node);
            }
        }

        /// <summary>
        /// Expanding a property item adds its type's properties at the current level.
        /// </summary>
        private void ExpandedType(System.Type propertyType, StiTreeViewItem node)
        {
            this.BuildType(propertyType, node);
        }

        /// <summary>
        /// Reports whether BuildType would find at least one browsable property on the type,
        /// ignoring level; a true result gives a property item a placeholder instead of building
        /// its children now. StiUndefinedType, strings, images, value types and IEnumerable types
        /// report false.
        /// </summary>
        private bool CheckType(System.Type propertyType)
        {
            if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        PropertyInfo[] properties = propertyType.GetProperties();
                        foreach (PropertyInfo property in properties)
                        {
                            object[] customAttributes = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            bool browsable = true;
                            if (customAttributes.Length > 0) browsable = ((BrowsableAttribute)customAttributes[0]).Browsable;

                            if (browsable) return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lazy form of BuildType, with the same depth limits and filters plus the exclusion of
        /// StiUndefinedType. Each browsable property becomes an item with the generic column icon.
        /// Properties whose types have browsable properties get a placeholder, so the tree grows
        /// one level per expansion rather than all at once.
        /// </summary>
        private void BuildType(System.Type propertyType, StiTreeViewItem parentNode)
        {
            int maxLevels = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent))) maxLevels = 2;
            level++;
            if ((level < maxLevels))
            {
                if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
                {
                    if (propertyType.IsClass || propertyType.IsInterface)
                    {
                        if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                        {
                            PropertyInfo[] properties = propertyType.GetProperties();
                            foreach (PropertyInfo property in properties)
                            {
                                object[] customAttributes = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
                                bool browsable = true;
                                if (customAttributes.Length > 0) browsable = ((BrowsableAttribute)customAttributes[0]).Browsable;

                                if (browsable)
                                {
                                    var node = new StiTreeViewItem() { Header = GetNodeContent(property.Name, StiControlsWpfImages.Dictionary.DataColumn()), Tag = property };
                                    if (CheckType(property.PropertyType))
                                        node.Items.Add(new StiEmptyTreeViewItem());
                                    else
                                        BuildType(property.PropertyType, node);

                                    parentNode.Items.Add(node);
                                }
                            }
                        }
                    }
                }
            }
            level--;
        }

        /// <summary>
        /// Same test as CheckType, used by the lazy column builders on a column's own type.
        /// </summary>
        private bool CheckColumns(System.Type propertyType)
        {
            if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        PropertyInfo[] properties = propertyType.GetProperties();
                        foreach (PropertyInfo property in properties)
                        {
                            object[] customAttributes = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            bool browsable = true;
                            if (customAttributes.Length > 0) browsable = ((BrowsableAttribute)customAttributes[0]).Browsable;

                            if (browsable) return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Saves a snapshot of the current relation path and depth on a relation item, so that
        /// expanding it later continues the cycle guard and the depth limit from where it was
        /// created. The sources are copied into a new list, so later changes to datas do not reach
        /// the item; an empty path stores no list.
        /// </summary>
        internal static void FillNodeEx(StiTreeViewItem node, StiDataSourcesCollection datas, int level)
        {
            var helper = new NodeHelper { level = level };
            if (datas.Count > 0)
            {
                helper.datas = new List<StiDataSource>(datas.Count);
                foreach (StiDataSource data in datas)
                {
                    helper.datas.Add(data);
                }
            }
            node.InternalTag1 = helper;
        }

        /// <summary>
        /// Lazy relation items. Visible relations are sorted, tagged, given a NodeHelper snapshot
        /// and a placeholder check on their parent source. The parent sources themselves are not
        /// built until the item expands through ExpandedRelations.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count <= 0) return;
            var relations1 = relations.Cast<StiDataRelation>().Where(relation => relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation)).ToList();
            relations1.Sort((Comparison<StiDataRelation>)((x1, x2) => this.UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name)));
            foreach (StiDataRelation relation in relations1)
            {
                var scale = relation.Inherited ? StiControlsWpfImages.Dictionary.LockedDataRelation() : StiControlsWpfImages.Dictionary.DataRelation();
                StiTreeViewItem node = new StiTreeViewItem()
                {
                    Tag = relation,
                    Header = GetNodeContent(relation.ToString(), scale)
                };
                FillNodeEx(node, datas, this.level);

                // The check runs against the parent source because expanding a relation item shows
                // that source's content.
                this.CheckDataSource(relation.ParentSource, node);
                parentNode.Items.Add(node);
            }
        }

        /// <summary>
        /// Expands a relation item into its parent source's content, using the path and depth saved
        /// on the item so that a source already on the path does not list its relations again. A
        /// relation without a parent source stays empty.
        /// </summary>
        private void ExpandedRelations(StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            StiDataRelation tag = parentNode.Tag as StiDataRelation;
            if (tag.ParentSource == null) return;
            StiDataSourcesCollection datas = new StiDataSourcesCollection(null);
            FillFromNodeEx(parentNode, ref datas, ref level);
            this.ExpandedDataSource(tag.ParentSource, parentNode, datas, includeCalcColumn);
        }

        /// <summary>
        /// Holder stored in InternalTag1 of lazy relation items; datas is null when the saved path
        /// was empty.
        /// </summary>
        internal class NodeHelper
        {
            public int level;
            public List<StiDataSource> datas;
        }
    }
}
