/*
 * Builds a tree of Node objects that shows report data: a data source with its parent relations,
 * its columns and the public browsable properties of each column's type, or business objects
 * grouped by category with their nested objects and columns. Public methods fill a root node, or
 * build into a fresh Node and attach it to a NodeTreeViewItem, and then call private recursive
 * builders. A shared level counter caps how deep property reflection goes. A collection of the
 * sources on the current relation path stops endless recursion through cyclic relations. When a
 * dictionary is present, its Restrictions hide items that are not allowed.
 */
namespace ObtaFen.Dictionary
{
    using Stimulsoft.Base;
    using ObtaFen.Images;
    using Stimulsoft.Controls.Wpf;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;
    using Stimulsoft.Report.Dictionary;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// Contains methods for building data.
    /// </summary>
    internal sealed class StiWpfDataBuilder
    {
        
        #region Fields
        /// <summary>
        /// Depth counter shared by BuildDataSource and BuildType, each of which raises it on entry
        /// and lowers it on exit. Because data source recursion raises it too, a source reached
        /// through relations leaves fewer levels for property expansion of its column types.
        /// </summary>
        private int level;
        #endregion

        #region Methods
        /// <summary>
        /// Adds one node per column of a data source. The restriction key is
        /// "SourceName.ColumnName". If the data source, its dictionary or the column's source is
        /// null, the column is shown without a check. Calculated columns appear only when
        /// includeCalcColumn is true.
        /// </summary>
        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (!StiCloudDataBuilderEx.IsSkipColumn(column))
                {
                    if ((dataSource == null) || (dataSource.Dictionary == null) || (column.DataSource == null) || 
                        (dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.DataColumn)))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                        {
                            string text = column.ToString();
                            Node childNode = new Node
                            {
                                Image = StiCloudDataBuilderEx.GetImagePathFromColumn(column),
                                Text = text,
                                Tag = column
                            };
                            parentNode.ItemsAdd(childNode);

                            Type propertyType = column.Type;
                            // Expands the column's type into child property nodes, subject to
                            // BuildType's depth and type limits.
                            BuildType(propertyType, childNode);
                        }
                    }
                }
            }
        }

        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, Node parentNode)
        {
        }

        /// <summary>
        /// Adds a node for each visible relation and builds the relation's parent source beneath
        /// it. This makes the tree run child source, relation, parent source, and on to that
        /// source's own relations and columns. Inherited relations get a locked icon; otherwise
        /// active and inactive relations get different icons.
        /// </summary>
        private void BuildRelations(StiDataRelationsCollection relations, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count > 0)
            {
                foreach (StiDataRelation relation in relations)
                {
                    if ((relation.Dictionary == null) || (relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.DataRelation)))
                    {
                        Node nodeRelation = new Node();

                        Image image;
                        if (relation.Inherited)
                            image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.LockedDataRelation());
                        else
                            image = relation.Active ? StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.MakeRelationActive()) : StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation());
                        
                        nodeRelation.IsNameInSource = relation.NameInSource == null;
                        nodeRelation.Image = image;
                        nodeRelation.Text = relation.ToString();
                        nodeRelation.Tag = relation;
                        parentNode.ItemsAdd(nodeRelation);
                        BuildDataSource(relation.ParentSource, nodeRelation, datas, includeCalcColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Recursive worker. The datas collection holds the sources on the current relation path. A
        /// source already on the path still gets its columns, but its relations are not followed
        /// again. Example: A relates to B and B relates to A. A is added, B is built under the
        /// relation, B is added, and at B's relation back to A only A's columns are listed, which
        /// ends the cycle.
        /// </summary>
        private void BuildDataSource(StiDataSource dataSource, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            level++;

            try
            {
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);

                    BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);

                    // Removing the source after its relations are built lets the same source be
                    // expanded again on a sibling branch, so only the current path blocks
                    // recursion.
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
                // The finally block restores the counter even if building throws, so later calls
                // start at the right depth.
                level--;
            }
        }

        /// <summary>
        /// Reflects over a type's public properties and adds a node for each, then recurses into
        /// each property's type. Strings, Images and types implementing IEnumerable are not
        /// expanded. A class or interface is expanded only while the raised level stays below its
        /// limit.
        /// </summary>
        private void BuildType(Type propertyType, Node parentNode)
        {
            // The limit is 5, or 2 for IComponent types. With limit 2, a component is expanded
            // only when the counter was 0 on entry. That happens for business object columns,
            // which do not raise the counter; under a data source the counter is already 1. For a
            // plain class column of a top-level data source, the levels run 2, 3, 4, so three
            // nested property layers appear.
            int value = 5;
            if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
            {
                value = 2;
            }

            level++;
            if ((level < value) && (propertyType != typeof(System.Drawing.Image)) && (propertyType != typeof(String)))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(System.Collections.IEnumerable)))
                    {
                        PropertyInfo[] propertys = propertyType.GetProperties();

                        foreach (PropertyInfo propertyInfo in propertys)
                        {
                            object[] attributes = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            // A property with no BrowsableAttribute is shown; one marked
                            // Browsable(false) is skipped.
                            if ((attributes.Length == 0) || ((BrowsableAttribute)attributes[0]).Browsable)
                            {
                                Node nodeProperty = new Node
                                {
                                    Text = propertyInfo.Name, 
                                    Image = StiCloudDataBuilderEx.GetDataColumnImageFromType(propertyInfo.PropertyType),
                                    Tag = propertyInfo
                                };
                                parentNode.ItemsAdd(nodeProperty);

                                BuildType(propertyInfo.PropertyType, nodeProperty);
                            }
                        }
                    }
                }
            }
            level--;
        }

        /// <summary>
        /// Fills the caller's node with an icon, the source as tag, and its text, then builds its
        /// contents. The icon is for an undefined source, an inherited (locked) source or a normal
        /// one, checked in that order. A null source sets dataNode to null, so the caller gets no
        /// node back.
        /// </summary>
        public void BuildDataSource(StiDataSource dataSource, ref Node dataNode, bool includeCalcColumn)
        {
            // A fresh collection per call means cycle tracking starts empty for each top-level
            // source.
            var datas = new StiDataSourcesCollection(null);

            if (dataSource != null)
            {
                Image img;
                if (dataSource is StiUndefinedDataSource)
                    img = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.UndefinedDataSource());
                else if (dataSource.Inherited)
                    img = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.LockedDataSource());
                else
                    img = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataSource(default(StiImageSize)));

                dataNode.Image = img;
                dataNode.Tag = dataSource;
                dataNode.Text = dataSource.ToString();
                BuildDataSource(dataSource, dataNode, datas, includeCalcColumn);
            }
            else
            {
                dataNode = null;
            }
        }

        /// <summary>
        /// Same as the data source overload, except the restriction key uses the column's business
        /// object name.
        /// </summary>
        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, Node parentNode, bool includeCalcColumn)
        {
            foreach (StiDataColumn column in columns)
            {
                if (!StiCloudDataBuilderEx.IsSkipColumn(column))
                {
                    if ((businessObject == null) || (businessObject.Dictionary == null) || (column.BusinessObject == null) ||
                        (businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.DataColumn)))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                        {
                            Node childNode = new Node
                            {
                                Text = column.ToString(),
                                Image = StiCloudDataBuilderEx.GetImagePathFromColumn(column),
                                Tag = column
                            };
                            parentNode.ItemsAdd(childNode);

                            Type propertyType = column.Type;
                            BuildType(propertyType, childNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds into a temporary root node and then attaches it to the tree view item, with
        /// categories shown.
        /// </summary>
        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, NodeTreeViewItem item, bool includeCalcColumn)
        {
            var node = new Node();
            
            BuildBusinessObjects(objects, node, includeCalcColumn);

            node.AttachTo(item);
        }

        public void BuildBusinessObjects(StiBusinessObjectsCollection objects, Node parentNode, bool includeCalcColumn)
        {
            BuildBusinessObjects(objects, parentNode, includeCalcColumn, true);
        }

        /// <summary>
        /// Only the top-level call shows categories; nested objects reached through
        /// BuildBusinessObject are added straight under their parent. The restriction check uses
        /// the object's name with StiDataType.Database.
        /// </summary>
        private void BuildBusinessObjects(StiBusinessObjectsCollection objects, Node parentNode, bool includeCalcColumn, bool showCategories)
        {
            foreach (StiBusinessObject bObject in objects)
            {
                if ((bObject.Dictionary == null) || (bObject.Dictionary.Restrictions.IsAllowShow(bObject.Name, StiDataType.Database)))
                {
                    var node = new Node
                    {
                        Text = bObject.ToString(),
                        Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = bObject
                    };

                    if (showCategories)
                    {
                        Node category = null;
                        // The first existing child whose text equals the category is reused;
                        // otherwise a folder node is created. Example: X and Y in "Sales" and Z
                        // with no category give one "Sales" folder holding X and Y, with Z
                        // directly under the parent.
                        if (!String.IsNullOrEmpty(bObject.Category))
                        {
                            foreach (Node child in parentNode.Items)
                            {
                                if (child.Text == bObject.Category)
                                {
                                    category = child;
                                    break;
                                }
                            }

                            if (category == null)
                            {
                                category = new Node
                                {
                                    Text = bObject.Category, 
                                    Image = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Folder(default(StiImageSize))), 
                                    Tag = new StiBusinessObjectCategory(bObject.Category)
                                };
                                parentNode.ItemsAdd(category);
                            }

                            category.ItemsAdd(node);
                        }
                        else
                            parentNode.ItemsAdd(node);
                    }
                    else
                        parentNode.ItemsAdd(node);

                    // The object's nested objects and columns are built only after its node is
                    // placed, so they hang under that node and not under the category.
                    BuildBusinessObject(bObject, node, includeCalcColumn);
                }
            }
        }

        /// <summary>
        /// Same as the four-argument overload with isCheckPresent set to false.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn)
        {
            BuildBusinessObject(businessObject, item, includeCalcColumn, false);
        }

        public void BuildBusinessObject(StiBusinessObject businessObject, NodeTreeViewItem item, bool includeCalcColumn, bool isCheckPresent)
        {
            var node = new Node();

            BuildBusinessObject(businessObject, node, includeCalcColumn);

            node.AttachTo(item, isCheckPresent, true);
        }

        /// <summary>
        /// Nested business objects are added first and columns after them, so child objects come
        /// before columns under the same node.
        /// </summary>
        public void BuildBusinessObject(StiBusinessObject businessObject, Node parentNode, bool includeCalcColumn)
        {
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false);

            if (ShowColumns) BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Affects only business object columns; data source columns are always built. Set it
        /// before calling the build methods.
        /// </summary>
        public bool ShowColumns = true;
        #endregion
    }
}
