/*
 * Builds trees of Node objects that describe a report data source or a business object, including
 * its relations, its columns and the public properties of each column's type. A data source walks
 * up through its parent relations to each parent source. A temporary collection of the sources on
 * the current path stops endless cycling. Every column then expands its type's browsable
 * properties by reflection. One level counter is shared by the data-source and type recursion and
 * limits how deep the types are expanded. Business objects are grouped into category folders at
 * the top level and nested ones are added recursively. The overloads that take a NodeTreeViewItem
 * build into a new Node and then attach it to that item.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Controls;

#endregion

namespace ObtaFen.Dictionary
{
	internal sealed class StiCloudDataBuilder
	{
		/// <summary>
		/// When false, BuildBusinessObject adds only nested business objects and leaves out their
		/// columns; the data-source path ignores this flag.
		/// </summary>
		public bool ShowColumns = true;

		#region BuildDataSource & dependents
		/// <summary>
		/// Adds a node for each column that is not skipped and that passes the restriction check.
		/// The check key has the form "Source.Column", for example "Orders.Date". A missing
		/// dictionary or owner source means the column is shown without a check. Calculated columns
		/// are added only when includeCalcColumn is set. Each node then gets its type's properties
		/// through BuildType.
		/// </summary>
		private void BuildColumns(
			StiDataSource dataSource,
			StiDataColumnsCollection columns,
			Node parentNode,
			bool includeCalcColumn)
		{
			foreach (StiDataColumn column in columns)
			{
				if (StiCloudDataBuilderEx.IsSkipColumn(column))
					continue;

				if ((dataSource == null
					 || dataSource.Dictionary == null
					 || column.DataSource == null
					 || dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.Columns))
					&& (!(column is StiCalcDataColumn) || includeCalcColumn))
				{
					var name = column.ToString();
					var node = new Node
					{
						Image = StiCloudDataBuilderEx.GetImagePathFromColumn(column),
						Text = name,
						Tag = column
					};
					parentNode.ItemsAdd(node);

					var type = column.Type;
					BuildType(type, node);
				}
			}
		}

		private void BuildParameters(
			StiSqlSource dataSource,
			StiDataParametersCollection parameters,
			Node parentNode)
		{
		}

		/// <summary>
		/// For each relation that may be shown, adds a node and builds the whole parent data source
		/// beneath it, so the tree descends from child to parent.
		/// </summary>
		private void BuildRelations(
			StiDataRelationsCollection relations,
			Node parentNode,
			StiDataSourcesCollection datas,
			bool includeCalcColumn)
		{
			if (relations.Count > 0)
			{
				foreach (StiDataRelation relation in relations)
				{
					if ((relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relations)))
					{
						var node = new Node();

						        // A cloud relation takes precedence over an inherited one, and the
						        // active or inactive icon applies only when a relation is neither.
						        System.Windows.Controls.Image image;
					    if (relation.IsCloud)
					    {
					        image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationCloud());
					    }
					    else if (relation.Inherited)
					    {
					        image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedRelation());
					    }
					    else
					    {
					        image = relation.Active
					            ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationActive())
					            : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Relation());
                        }

				        node.IsNameInSource = relation.NameInSource == null;
						node.Image = image;

						node.Text = relation.ToString();
						node.Tag = relation;
						parentNode.ItemsAdd(node);

						BuildDataSource(relation.ParentSource, node, datas, includeCalcColumn);
					}
				}
			}
		}

		private void BuildDataSource(StiDataSource dataSource, Node parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
		{
			// The level is raised here as well, so each step through a relation counts against
			// BuildType's depth limit; finally lowers it again even if building throws.
			level++;

			try
			{
				// datas holds the sources on the current path. A source already on it is not
				// expanded through its relations again, which stops a loop such as A to B to A.
				// Removing it afterwards lets the same source appear on other branches, and its
				// columns are added in either case.
				if (!datas.Contains(dataSource))
				{
					datas.Add(dataSource);
					BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
					datas.Remove(dataSource);
				}

				BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);

				if ((dataSource is StiSqlSource) && (dataSource.Parameters.Count > 0))
				{
					BuildParameters(dataSource as StiSqlSource, dataSource.Parameters, parentNode);
				}
			}
			finally
			{
				level--;
			}
		}

		/// <summary>
		/// Depth counter shared by BuildDataSource and BuildType; each of them raises it on entry
		/// and lowers it on exit.
		/// </summary>
		private int level;
		private void BuildType(Type propertyType, Node parentNode)
		{
			// Component types stop at depth 2 and other types at 5. For example, entering with
			// level 4 makes level 5, and 5 < 5 fails, so nothing more is expanded.
			int maxLevel = 5;
			if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
				maxLevel = 2;

			level++;
			// Images and strings are never expanded, and neither are types that implement
			// IEnumerable.
			if ((level < maxLevel) && (propertyType != typeof(System.Drawing.Image)) && (propertyType != typeof(string)))
			{
				if (propertyType.IsClass || propertyType.IsInterface)
				{
					if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
					{
						PropertyInfo[] propertyInfos = propertyType.GetProperties();
						foreach (PropertyInfo propertyInfo in propertyInfos)
						{
							object[] attrs = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
							// A property with no BrowsableAttribute counts as browsable; only
							// Browsable(false) hides it.
							if (attrs.Length == 0 || ((BrowsableAttribute)attrs[0]).Browsable)
							{
								var node = new Node
								{
									Text = propertyInfo.Name,
									Image = StiCloudDataBuilderEx.GetDataColumnImageFromType(propertyInfo.PropertyType),
									Tag = propertyInfo
								};
								parentNode.ItemsAdd(node);

								BuildType(propertyInfo.PropertyType, node);
							}
						}
					}
				}
			}
			level--;
		}

		public void BuildDataSource(
			StiDataSource dataSource,
			ref Node dataNode,
			bool includeCalcColumn)
		{
			// A new path collection is made for each call, so cycle tracking starts empty.
			var datas = new StiDataSourcesCollection(null);

			// A null dataSource sets the caller's node to null through ref, and nothing is built.
			if (dataSource != null)
			{
				System.Windows.Controls.Image image;
				    // Icon priority is undefined first, then inherited, then a plain data source.
				    if (dataSource is StiUndefinedDataSource)
					    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedDataSource());
				    else if (dataSource.Inherited)
					    image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataSource());
				    else image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource());

				dataNode.Image = image;
				dataNode.Tag = dataSource;
				dataNode.Text = dataSource.ToString();

				BuildDataSource(dataSource, dataNode, datas, includeCalcColumn);
            }
			else
				dataNode = null;
		}
		#endregion

		#region BuildBusinessObject & dependents
		/// <summary>
		/// Same filtering as the data-source overload, with the restriction key built from the
		/// column's business object name.
		/// </summary>
		private void BuildColumns(
			StiBusinessObject businessObject,
			StiDataColumnsCollection columns,
			Node parentNode,
			bool includeCalcColumn)
		{
			foreach (StiDataColumn column in columns)
			{
				if (StiCloudDataBuilderEx.IsSkipColumn(column))
					continue;

				if ((businessObject == null || businessObject.Dictionary == null
					 || column.BusinessObject == null ||
					 businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.Columns))
					&& (!(column is StiCalcDataColumn) || includeCalcColumn))
				{
					var node = new Node
					{
						Text = column.ToString(),
						Image = StiCloudDataBuilderEx.GetImagePathFromColumn(column),
						Tag = column
					};
					parentNode.ItemsAdd(node);

					var type = column.Type;
					BuildType(type, node);
				}
			}
		}

		public void BuildBusinessObjects(
			StiBusinessObjectsCollection objects,
            NodeTreeViewItem item,
			bool includeCalcColumn)
		{
			// The tree is built into a detached Node first and attached to the item only once it
			// is complete.
			var node = new Node();

			BuildBusinessObjects(objects, node, includeCalcColumn);
			node.AttachTo(item);
		}

		public void BuildBusinessObjects(
			StiBusinessObjectsCollection objects,
			Node parentNode,
			bool includeCalcColumn)
		{
			BuildBusinessObjects(objects, parentNode, includeCalcColumn, true);
		}

		/// <summary>
		/// showCategories is true only for the top-level public call; nested objects are added
		/// directly without folders.
		/// </summary>
		private void BuildBusinessObjects(
			StiBusinessObjectsCollection objects,
			Node parentNode,
			bool includeCalcColumn,
			bool showCategories)
		{
			foreach (StiBusinessObject businessObject in objects)
			{
				if ((businessObject.Dictionary == null ||
					 businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObjects)))
				{
					var node = new Node
					{
						Text = businessObject.ToString(),
						Image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject()),
						Tag = businessObject
					}; 

					if (showCategories)
					{
						Node categoryNode = null;
						// The category lookup scans only the direct children of parentNode by
						// their text, so objects sharing a category go into one folder. For
						// example, two objects in "Sales" both end up under a single "Sales" node.
						if (!string.IsNullOrEmpty(businessObject.Category))
						{
							foreach (Node cNode in parentNode.Items)
							{
								if (cNode.Text == businessObject.Category)
								{
									categoryNode = cNode;
									break;
								}
							}
							if (categoryNode == null)
							{
								categoryNode = new Node
								{
									Text = businessObject.Category,
									Image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Folder()),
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
						parentNode.ItemsAdd(node);

                    
					// Recurses into nested objects and columns under the node just added, whether
					// or not that node went into a category folder.
					this.BuildBusinessObject(businessObject, node, includeCalcColumn);

				}
			}
		}

		public void BuildBusinessObject(
			StiBusinessObject businessObject,
			NodeTreeViewItem item,
			bool includeCalcColumn)
		{
			this.BuildBusinessObject(businessObject, item, includeCalcColumn, false);
		}

		/// <summary>
		/// Unlike the three-argument overload, this one lets the caller choose the isCheckPresent
		/// value passed to AttachTo.
		/// </summary>
		public void BuildBusinessObject(
		    StiBusinessObject businessObject,
		    NodeTreeViewItem item,
		    bool includeCalcColumn,
		    bool isCheckPresent)
		{
			var node = new Node();

			BuildBusinessObject(businessObject, node, includeCalcColumn);
			node.AttachTo(item, isCheckPresent, true);
		}

        public void BuildBusinessObject(
            StiBusinessObject businessObject,
            Node parentNode,
            bool includeCalcColumn)
        {
            // Nested business objects come first, without category folders, and then this object's
            // own columns.
            BuildBusinessObjects(businessObject.BusinessObjects, parentNode, includeCalcColumn, false);

            // Add columns on businessObject level
            if (this.ShowColumns)
            {
                BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
            }
        }

		#endregion
	}
}
