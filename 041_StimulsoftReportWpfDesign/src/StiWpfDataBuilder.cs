/*
 * Turns report data sources and business objects into trees of Node objects for a WPF designer
 * dictionary. For a data source, the public BuildDataSource fills the root node, and the private
 * overload then recurses through parent relations, columns and SQL parameters. BuildType walks the
 * reflected properties and fields of each column type. Business objects are grouped under category
 * folders at the top level, with nested objects and then columns beneath each one. A single level
 * counter is shared by all the recursive methods, and ShowColumns and ShowParameters should be set
 * before building.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiWpfDataBuilder
    {
        #region Fields

        /// <summary>
        /// Depth counter shared by BuildDataSource and BuildType, raised on entry and lowered on
        /// exit, so the depth of a column's type adds to the depth of the data source that holds
        /// it.
        /// </summary>
        private int level;

        #endregion

        #region Methods

        /// <summary>
        /// Adds one node per shown column of a data source and expands each column's type under its
        /// node.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (StiWpfDataBuilderEx.IsSkipColumn(column))
                {
                    continue;
                }

                // The restriction key joins source and column names, for example "Orders.OrderID";
                // when there is no dictionary or no column source, the column is shown unchecked.
                if (dataSource?.Dictionary != null && column.DataSource != null && !dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Column))
                {
                    continue;
                }

                // Calculated columns are listed only when includeCalcColumn is true.
                if (column is StiCalcDataColumn == false || includeCalcColumn)
                {
                    var str = column.ToString();
                    var node = new Node
                    {
                        Image = StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetScaleImagePathFromColumn(column)),
                        Text = str,
                        Tag = column
                    };
                    parentNode.ItemsAdd(node);

                    var propertyType = column.Type;
                    BuildType(propertyType, node);
                }
            }
        }

        /// <summary>
        /// Does nothing while ShowParameters is false; otherwise it always adds the "Parameters"
        /// group node, even when every parameter is skipped by the null checks below.
        /// </summary>
        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, Node parentNode)
        {
            if (!ShowParameters)
                return;

            var node1 = new Node
            {
                Text = StiLocalization.Get("PropertyMain", "Parameters"),
                Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataParameter())
            };

            parentNode.ItemsAdd(node1);

            foreach (StiDataParameter parameter in parameters)
            {
                if (dataSource == null || dataSource.Dictionary == null || parameter.DataSource == null)
                    continue;

                // Whether the source is inherited decides the icon for every parameter of that
                // source at once.
                var node2 = new Node
                {
                    Image = dataSource.Inherited
                            ? StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.LockedParameter())
                            : StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataParameter()),

                    Text = parameter.ToString(),
                    Tag = parameter,
                };

                node1.ItemsAdd(node2);
            }
        }

        /// <summary>
        /// Each parent relation gets a node, and the relation's parent source is built beneath it,
        /// so the parent's columns and further relations nest under the relation.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count > 0)
            {
                foreach (StiDataRelation relation in relations)
                {
                    if (relation.Dictionary != null && !relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation))
                        continue;

                    var node = new Node();

                    // An inherited relation shows the locked icon whether or not it is active.
                    if (relation.Inherited)
                    {
                        node.Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.LockedDataRelation());
                    }
                    else
                    {
                        node.Image = relation.Active
                                     ? StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelationActive())
                                     : StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation());
                    }

                    node.Text = relation.ToString();
                    node.Tag = relation;
                    parentNode.ItemsAdd(node);
                    BuildDataSource(relation.ParentSource, node, datas, includeCalcColumn);
                }
            }
        }

        /// <summary>
        /// datas holds the sources on the current recursion path, not every source visited.
        /// </summary>
        private void BuildDataSource(StiDataSource dataSource, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            level++;
            try
            {
                // A positive MaxLevelOfDictionaryObjects caps the depth; with 2, the root is at
                // level 1 and its parent via a relation at 2, while a grandparent at 3 returns at
                // once, leaving its relation node empty.
                if (StiOptions.Designer.MaxLevelOfDictionaryObjects > 0 && StiOptions.Designer.MaxLevelOfDictionaryObjects < level)
                {
                    return;
                }
                // A source already on the path does not expand its relations again, which stops
                // cycles such as A to B to A from recursing forever; its columns are still listed.
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    // Removing the source after its branch lets the same source be expanded again
                    // in sibling branches.
                    datas.Remove(dataSource);
                }
                BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);

                if (dataSource is StiSqlSource && dataSource.Parameters.Count > 0)
                {
                    BuildParameters(dataSource as StiSqlSource, dataSource.Parameters, parentNode);
                }
            }
            finally
            {
                // The finally block restores the level even on the early return above.
                level--;
            }
        }

        /// <summary>
        /// Expands a .NET type into child nodes for its public properties and fields, recursing
        /// into each member type until the depth limit is reached.
        /// </summary>
        private void BuildType(Type propertyType, Node parentNode)
        {
            // maxLevel is checked after level is raised, so a component type expands only when
            // BuildType is entered at level 0; under a data source, where level is already at
            // least 1, component types get no children.
            int maxLevel = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
            {
                maxLevel = 2;
            }
            level++;
            // Image and string types, value types, and collection types below are listed as leaves
            // without members.
            if (level < maxLevel && propertyType != typeof(Image) && propertyType != typeof(string))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    // Any type that implements IEnumerable is left unexpanded.
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        if (StiOptions.Dictionary.BusinessObjects.AllowUseProperties)
                        {
                            var properties = propertyType.GetProperties();
                            foreach (var propertyInfo in properties)
                            {
                                var attrsProperty = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
                                // Only the first Browsable attribute is read; a property marked
                                // Browsable(false) is hidden only when PropertiesProcessingType is
                                // AllBrowsable.
                                if (attrsProperty.Length == 0 || ((BrowsableAttribute)attrsProperty[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                                {
                                    var node = new Node
                                    {
                                        Text = propertyInfo.Name,
                                        Image = StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(propertyInfo.PropertyType)),
                                        Tag = propertyInfo
                                    };
                                    parentNode.ItemsAdd(node);
                                    // Recursion raises level again; from a business object column
                                    // starting at level 0, members nest four deep before level
                                    // reaches 5.
                                    BuildType(propertyInfo.PropertyType, node);
                                }
                            }
                        }
                        if (StiOptions.Dictionary.BusinessObjects.AllowUseFields)
                        {
                            var fields = propertyType.GetFields();
                            foreach (var fieldInfo in fields)
                            {
                                var attrsField = fieldInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
                                // Fields use the same Browsable rule as properties.
                                if (attrsField.Length == 0 || ((BrowsableAttribute)attrsField[0]).Browsable || StiOptions.Dictionary.BusinessObjects.PropertiesProcessingType != StiPropertiesProcessingType.AllBrowsable)
                                {
                                    var node = new Node
                                    {
                                        Text = fieldInfo.Name,
                                        Image = StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(fieldInfo.FieldType)),
                                        Tag = fieldInfo
                                    };
                                    parentNode.ItemsAdd(node);
                                    BuildType(fieldInfo.FieldType, node);
                                }
                            }
                        }
                    }
                }
            }
            // This runs whether or not the type was expanded, keeping level balanced on normal
            // exit.
            level--;
        }
        #endregion

        /// <summary>
        /// Fills the caller's node as the root of the data source tree, or sets the ref argument to
        /// null when dataSource is null so the caller receives no node.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref Node dataNode, bool includeCalcColumn)
        {
            // A fresh path collection per call, so cycle tracking never carries over between
            // builds.
            var datas = new StiDataSourcesCollection(null);
            if (dataSource != null)
            {
                StiScaleImage image = StiControlsWpfImages.Dictionary.DataSource(StiImageSize.NotSet);
                // The undefined data source icon takes precedence over the inherited icon.
                if (dataSource is StiUndefinedDataSource)
                    image = StiControlsWpfImages.Dictionary.UndefinedDataSource();

                else if (dataSource.Inherited)
                    image = StiControlsWpfImages.Dictionary.LockedDataSource();

                dataNode.Image = StiControlsWpfImages.ToImage(image);
                dataNode.Tag = dataSource;
                dataNode.Text = dataSource.ToString();
                BuildDataSource(dataSource, dataNode, datas, includeCalcColumn);
            }
            else dataNode = null;
        }

        /// <summary>
        /// Business object counterpart of the data source column builder; its restriction key is
        /// the business object name, then a dot, then the column name.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (StiWpfDataBuilderEx.IsSkipColumn(column))
                {
                    continue;
                }

                if (businessObject?.Dictionary != null && column.BusinessObject != null && !businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Column))
                {
                    continue;
                }

                if (column is StiCalcDataColumn == false || includeCalcColumn)
                {
                    var node = new Node
                    {
                        Text = column.ToString(),
                        Image = StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetScaleImagePathFromColumn(column)),
                        Tag = column
                    };
                    parentNode.ItemsAdd(node);

                    var propertyType = column.Type;
                    BuildType(propertyType, node);
                }
            }
        }

        /// <summary>
        /// Builds into a new root Node and then attaches that node to the given tree item.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, NodeTreeViewItem item, bool includeCalcColumn)
        {
            var node = new Node();
            this.BuildBusinessObjects(objects, node, includeCalcColumn);
            node.AttachTo(item);
        }

        /// <summary>
        /// The public entry always groups the top-level objects by category.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, Node parentNode, bool includeCalcColumn)
        {
            this.BuildBusinessObjects(objects, parentNode, includeCalcColumn, true);
        }

        /// <summary>
        /// showCategories is true only from the public top-level entry; nested objects are reached
        /// through BuildBusinessObject with false, so only the top level gets category folders.
        /// </summary>
        private void BuildBusinessObjects(StiBusinessObjectsCollection objects, Node parentNode, bool includeCalcColumn, bool showCategories)
        {
            foreach (StiBusinessObject businessObject in objects)
            {
                // An object hidden by restrictions is skipped together with all of its nested
                // objects and columns.
                if (businessObject.Dictionary != null && !businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject)) 
                    continue;

                var node = new Node
                {
                    Text = businessObject.ToString(),
                    Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                    Tag = businessObject
                };

                if (showCategories)
                {
                    if (!string.IsNullOrEmpty(businessObject.Category))
                    {
                        Node categoryNode = null;
                        // Looks for an existing folder among the parent's direct children by
                        // matching text, so objects that share a category end up in one folder.
                        foreach (Node catNode in parentNode.Items)
                        {
                            if (catNode.Text == businessObject.Category)
                            {
                                categoryNode = catNode;
                                break;
                            }
                        }
                        if (categoryNode == null)
                        {
                            // The folder node's tag is a StiBusinessObjectCategory rather than a
                            // business object.
                            categoryNode = new Node
                            {
                                Text = businessObject.Category,
                                Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Folder()),
                                Tag = new StiBusinessObjectCategory(businessObject.Category)
                            };
                            parentNode.ItemsAdd(categoryNode);
                        }

                        categoryNode.ItemsAdd(node);
                    }
                    else
                        parentNode.ItemsAdd(node);
                }
                else
                {
                    parentNode.ItemsAdd(node);
                }

                // The object's contents are built after its node has been placed, under either a
                // folder or the parent.
                this.BuildBusinessObject(businessObject, node, includeCalcColumn);
            }
        }

        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn)
        {
            this.BuildBusinessObject(businessObject, item, includeCalcColumn, false);
        }

        /// <summary>
        /// isCheckPresent is passed through to AttachTo along with a fixed true argument.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn, bool isCheckPresent)
        {
            var node = new Node();
            BuildBusinessObject(businessObject, node, includeCalcColumn);
            node.AttachTo(item, isCheckPresent, true);
        }

        /// <summary>
        /// Nested business objects are added before columns, so child objects appear first beneath
        /// the node.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, Node parentNode, bool includeCalcColumn)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false);
            if (this.ShowColumns)
                this.BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
        }

        /// <summary>
        /// Defaults to false, so SQL parameters are left out unless it is enabled.
        /// </summary>
        public bool ShowParameters { get; set; }
        
        /// <summary>
        /// Defaults to true; when false, business objects show only their nested objects. Data
        /// source columns are not affected by it.
        /// </summary>
        public bool ShowColumns { get; set; } = true;
    }
}
