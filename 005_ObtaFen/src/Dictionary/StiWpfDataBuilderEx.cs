using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;

#if STIDESIGNER
using Stimulsoft.Shared.Designer.ToolboxReports;
#else
#endif

namespace ObtaFen.Dictionary
{
	internal sealed class StiWpfDataBuilderEx
	{
		#region NodeHelper
		internal class NodeHelper
		{
			#region Fields
			public int level;
			public List<StiDataSource> datas;
			#endregion
		}
        #endregion

        #region Properties.Static
        public static string NoColumn
        {
            get
            {
                return string.Format("[{0}]", StiLocalization.Get("Report", "No"));
            }
        }

        public static string NotAssigned
        {
            get
            {
                return string.Format("[{0}]", StiLocalization.Get("Report", "NotAssigned"));
            }
        }
        #endregion

        #region Properties
        public bool ShowParameters;
		public bool UseAliases;
		public bool ShowColumns = true;
		#endregion

		#region Methods.Static
		public static StackPanel GetNodeContent(string text, Image image)
		{
			var sp = new StackPanel { IsHitTestVisible = false, Orientation = Orientation.Horizontal };
			image.Margin = new Thickness(0, 1, 0, 1);

			var label = new TextBlock
			{
				VerticalAlignment = VerticalAlignment.Center,
				Margin = new Thickness(6, 0, 0, 0),
				Text = text
			};

			sp.Children.Add(image);
			sp.Children.Add(label);

			return sp;
		}

		public void BuildDataSource(StiDataSource data, ItemCollection nodes, bool includeCalcColumn)
		{
			if (data == null)
				return;

			Image image;
			if (data is StiUndefinedDataSource)
				image = StiControlsWpfImages.Dictionary.UndefinedDataSource().ToImage();
			else if (data.Inherited)
				image = StiControlsWpfImages.Dictionary.LockedDataSource().ToImage();
			else
				image = StiControlsWpfImages.Dictionary.DataSource().ToImage();

			var useAliases = data.Dictionary?.Report?.Designer?.UseAliases;
			string text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && useAliases == true);

			var node = new StiTreeViewItem
			{
				Tag = data,
                Header = GetNodeContent(text, image)
			};
			CheckDataSource(data, node);

			nodes.Add(node);
		}

		private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, bool includeCalcColumn)
		{
			var datas = new StiDataSourcesCollection(null);
			FillFromNodeEx(parentNode, ref datas, ref level);

			ExpandedDataSource(dataSource, parentNode, datas, includeCalcColumn);
		}

		private void ExpandedDataSource(StiDataSource dataSource, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
		{
			++level;

			try
			{
				if (!datas.Contains(dataSource))
				{
					datas.Add(dataSource);
					BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
					datas.Remove(dataSource);
				}
				BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);
				var sqlDataSource = dataSource as StiSqlSource;
				if (sqlDataSource != null && sqlDataSource.Parameters.Count > 0)
					BuildParameters(sqlDataSource, sqlDataSource.Parameters, parentNode);
			}
			finally
			{
				--level;
			}
		}

		private void CheckDataSource(StiDataSource dataSource, StiTreeViewItem parentNode)
		{
			bool needPlus = CheckRelations(dataSource);
			if (!needPlus)
				needPlus = CheckColumns(dataSource);
			if (!needPlus)
			{
				var sqlDataSource = dataSource as StiSqlSource;
				if (sqlDataSource != null && sqlDataSource.Parameters.Count > 0)
					needPlus = CheckParameters(sqlDataSource, sqlDataSource.Parameters);
			}
			if (needPlus)
			{
				StiEmptyTreeViewItem fakeNode = new StiEmptyTreeViewItem();
				parentNode.Items.Add(fakeNode);
			}
		}

		/// <summary>
		/// Check, have Data Source relations.
		/// </summary>
		private bool CheckRelations(StiDataSource dataSource)
		{
			var dictionary = dataSource.Dictionary;

			if (dictionary != null)
			{
				foreach (StiDataRelation rel in dictionary.Relations)
				{
					if (rel.ChildSource == dataSource &&
						dictionary.Restrictions.IsAllowShow(rel.Name, StiDataType.Relation))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool CheckColumns(StiDataSource dataSource)
		{
			var dictionary = dataSource.Dictionary;
			if (dictionary == null) return false;

			StiDataColumnsCollection columns = dataSource.Columns;

			foreach (StiDataColumn column in columns)
			{
				if (IsSkipColumn(column) == false)
				{
					if (column.DataSource == null ||
						dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.DataColumn))
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool CheckParameters(StiSqlSource dataSource, StiDataParametersCollection parameters)
		{
			if (!ShowParameters)
				return false;

			foreach (StiDataParameter param in parameters)
			{
				if (dataSource.Dictionary != null && param.DataSource != null)
				{
					return true;
				}
			}
			return false;
		}

        private void BuildRelations(StiDataRelationsCollection relations, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
		{
			if (relations.Count <= 0) return;

			List<StiDataRelation> list = relations.Cast<StiDataRelation>().Where(relation => relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation)).ToList();

			list.Sort((x1, x2) => UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

			foreach (StiDataRelation relation in list)
			{
				Image image;

				if (relation.Inherited)
					image = StiControlsWpfImages.Dictionary.LockedDataRelation().ToImage();
				else
					image = relation.Active
                        ? StiDesignerWpfImages.Actions.MakeRelationActive().ToImage()
                        : StiControlsWpfImages.Dictionary.DataRelation().ToImage();

				StiTreeViewItem node = new StiTreeViewItem();
				FillNodeEx(node, datas, this.level);
				node.Tag = relation;
				var useAliases = relation.Dictionary?.Report?.Designer?.UseAliases;
				string text = relation.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataRelation && useAliases == true);
				node.Header = GetNodeContent(text, image);

				CheckDataSource(relation.ParentSource, node);
				parentNode.Items.Add(node);
			}
		}

		private void ExpandedRelations(StiTreeViewItem parentNode, bool includeCalcColumn)
		{
			StiDataRelation rel = parentNode.Tag as StiDataRelation;
			if (rel.ParentSource == null) return;

			StiDataSourcesCollection datas = new StiDataSourcesCollection(null);
			FillFromNodeEx(parentNode, ref datas, ref level);

			ExpandedDataSource(rel.ParentSource, parentNode, datas, includeCalcColumn);
		}

		public void BuildBusinessObject(
			StiBusinessObject data,
			ItemCollection nodes,
			StiDictionary dictionary,
			bool includeCalcColumn,
			bool includeColumns)
		{
			if (data == null || !dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.BusinessObject))
				return;

			var useAliases = data.Dictionary?.Report?.Designer?.UseAliases;
			string text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);

			var node = new StiTreeViewItem
			{
				Header = GetNodeContent(text, StiControlsWpfImages.Dictionary.BusinessObject().ToImage()),
				Tag = data
			};
			CheckBusinessObject(data, node, includeCalcColumn, includeColumns);

			nodes.Add(node);
		}

		/// <summary>
		/// Построение дерева Business Objects
		/// </summary>
		public void BuildBusinessObjects(StiBusinessObjectsCollection businessObjects, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
		{
			foreach (StiBusinessObject businessObject in businessObjects)
			{
				if (dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject))
				{
                    var useAliases = businessObject.Dictionary?.Report?.Designer?.UseAliases;
					string text = businessObject.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);

					var node = new StiTreeViewItem
					{
						Header = GetNodeContent(text, StiControlsWpfImages.Dictionary.BusinessObject().ToImage()),
						Tag = businessObject
					};
					CheckBusinessObject(businessObject, node, includeCalcColumn, includeColumns);

					nodes.Add(node);
				}
			}
		}

		internal void ExpandedBusinessObject(
			StiBusinessObject businessObject,
            StiTreeViewItem parentNode,
			bool includeCalcColumn,
			bool includeColumns)
		{
			StiDictionary dictionary = businessObject.Dictionary;

			StiBusinessObjectsCollection businessObjects = businessObject.BusinessObjects;

			foreach (StiBusinessObject oneBusiness in businessObjects)
			{
				if (dictionary.Restrictions.IsAllowShow(oneBusiness.Name, StiDataType.BusinessObject))
				{
                    var useAliases = oneBusiness.Dictionary?.Report?.Designer?.UseAliases;
					string text = oneBusiness.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);

					var node = new StiTreeViewItem
					{
						Header = GetNodeContent(text, StiControlsWpfImages.Dictionary.BusinessObject().ToImage()),
						Tag = oneBusiness
					};
					CheckBusinessObject(oneBusiness, node, includeCalcColumn, includeColumns);

					parentNode.Items.Add(node);
				}
			}

			if (includeColumns)
				BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
		}

		public void ExpandedDataObject(StiTreeViewItem node, bool includeCalcColumn, bool includeColumns)
		{
			if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
			{
				node.BeginInit();
				var obj = node.Tag;
				node.Items.Clear();

				if (obj is StiDataBand)
					obj = (object)(obj as StiDataBand).DataSource ?? (obj as StiDataBand).BusinessObject;

				if (obj is StiDataSource)
					ExpandedDataSource(obj as StiDataSource, node, includeCalcColumn);

				else if (obj is StiDataRelation)
					ExpandedRelations(node, includeCalcColumn);

				else if (obj is StiBusinessObject)
					ExpandedBusinessObject(obj as StiBusinessObject, node, includeCalcColumn, includeColumns);

				else if (obj is StiDataColumn)
					ExpandedDataColumn(obj as StiDataColumn, node);

				else if (obj is PropertyInfo)
					ExpandedType((obj as PropertyInfo).PropertyType, node);

				node.EndInit();
			}
		}

		internal static void FillFromNodeEx(StiTreeViewItem node, ref StiDataSourcesCollection datas, ref int level)
		{
			NodeHelper helper = node.InternalTag1 as NodeHelper;
			if (helper == null) return;

			if (helper.datas != null && helper.datas.Count > 0)
			{
				foreach (StiDataSource dc in helper.datas)
				{
					datas.Add(dc);
				}
			}
			level = helper.level;
		}

		internal static void FillNodeEx(StiTreeViewItem node, StiDataSourcesCollection datas, int level)
		{
			NodeHelper helper = new NodeHelper();
			helper.level = level;
			if (datas.Count > 0)
			{
				helper.datas = new List<StiDataSource>(datas.Count);
				foreach (StiDataSource dc in datas)
				{
					helper.datas.Add(dc);
				}
			}
			node.InternalTag1 = helper;
		}

		private void ExpandedDataColumn(StiDataColumn column, StiTreeViewItem node)
		{
			BuildType(column.Type, node);
		}

		private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
		{
			if (dataSource == null || dataSource.Dictionary == null) return;

			List<StiDataColumn> list = new List<StiDataColumn>();

			// Copy to list all data-columns
			foreach (StiDataColumn column in columns)
			{
				if (IsSkipColumn(column) == false)
				{
					if ((column.DataSource == null || dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.DataColumn)))
					{
						if (!(column is StiCalcDataColumn) || includeCalcColumn)
						{
							list.Add(column);
						}
					}
				}
			}

			list.Sort((x1, x2) => UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

			foreach (StiDataColumn column in list)
			{
				var useAliases = column.DataSource?.Dictionary?.Report?.Designer?.UseAliases;
				string text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && useAliases == true);

				Image image = GetImagePathFromColumn(column);

				StiTreeViewItem node = new StiTreeViewItem
				{
					Tag = column,
					Header = GetNodeContent(text, image)
				};

				if (CheckColumns(column.Type))
				{
					node.Items.Add(new StiEmptyTreeViewItem());
				}
				else
				{
					BuildType(column.Type, node);
				}

				parentNode.Items.Add(node);
			}
		}

		private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
		{
			if (businessObject == null || businessObject.Dictionary == null) return;

			List<StiDataColumn> list = new List<StiDataColumn>();

			// Copy to list all data-columns
			foreach (StiDataColumn column in columns)
			{
				if (IsSkipColumn(column) == false)
				{
					if (column.BusinessObject == null || businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.DataColumn))
					{
						if (!(column is StiCalcDataColumn) || includeCalcColumn)
						{
							list.Add(column);
						}
					}
				}
			}

			list.Sort((x1, x2) => UseAliases ? x1.Alias.CompareTo(x2.Alias) : x1.Name.CompareTo(x2.Name));

			foreach (StiDataColumn column in list)
			{
				var useAliases = column.DataSource?.Dictionary?.Report?.Designer?.UseAliases;
				string text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && useAliases == true);

				Image image = GetImagePathFromColumn(column);

				StiTreeViewItem node = new StiTreeViewItem();
                node.Header = GetNodeContent(text, image);
				node.Tag = column;

				if (CheckColumns(column.Type))
				{
					node.Items.Add(new StiEmptyTreeViewItem());
				}
				else
				{
					BuildType(column.Type, node);
				}

				parentNode.Items.Add(node);
			}
		}

		private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, StiTreeViewItem parentNode)
		{
			if (!ShowParameters) return;

			var parameterNode = new StiTreeViewItem
			{
				Header = GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiControlsWpfImages.Dictionary.DataParameter().ToImage())
			};

			if (dataSource != null && dataSource.Dictionary != null)
			{
				foreach (StiDataParameter param in parameters)
				{
					if (param.DataSource != null)
					{
						Image image;
						if (dataSource.Inherited)
							image = StiControlsWpfImages.Dictionary.LockedParameter().ToImage();
						else
							image = StiControlsWpfImages.Dictionary.DataParameter().ToImage();

						var node = new StiTreeViewItem
						{
							Header = GetNodeContent(param.ToString(), image),
							Tag = param
						};
						parameterNode.Items.Add(node);

						if (designerControl != null)
						{
							var expresion = param.Expression;
							if (!string.IsNullOrEmpty(expresion))
							{
								if (expresion.StartsWith("{"))
									expresion = expresion.Remove(0, 1);

								if (expresion.EndsWith("}"))
									expresion = expresion.Remove(expresion.Length - 1, 1);

								if (designerControl.Report.Dictionary.Variables.Contains(expresion))
									node.SetImageInfo(StiDesignerWpfImages.Actions.Attachment().ToImage());
							}
						}
					}
				}
			}
			parentNode.Items.Add(parameterNode);
		}

		private void ExpandedType(Type propertyType, StiTreeViewItem node)
		{
			BuildType(propertyType, node);
		}

		private void BuildType(Type propertyType, StiTreeViewItem parentNode)
		{
			int maxLevel = 5;
			if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
			{
				maxLevel = 2;
			}

			level++;

			if (level < maxLevel && !(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
			{
				if (propertyType.IsClass || propertyType.IsInterface)
				{
					if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
					{
						PropertyInfo[] infoArr = propertyType.GetProperties();
						foreach (PropertyInfo info in infoArr)
						{
							object[] attrArr = info.GetCustomAttributes(typeof(BrowsableAttribute), true);
							if (attrArr.Length == 0 || ((BrowsableAttribute)attrArr[0]).Browsable)
							{
								StiTreeViewItem node = new StiTreeViewItem();
                                node.Header = GetNodeContent(info.Name, StiControlsWpfImages.Dictionary.DataColumn().ToImage());
								node.Tag = info;

								if (CheckType(info.PropertyType))
								{
									node.Items.Add(new StiEmptyTreeViewItem());
								}
								else
								{
									BuildType(info.PropertyType, node);
								}

								parentNode.Items.Add(node);
							}
						}
					}
				}
			}

			level--;
		}

		/// <summary>
		/// Check the BusinessObject
		/// </summary>
		internal void CheckBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
		{
			bool flag = CheckBusinessObjects(businessObject.BusinessObjects);
			if (!flag && includeColumns)
				flag = CheckColumns(businessObject, includeCalcColumn);

			if (flag)
			{
				StiEmptyTreeViewItem fakeNode = new StiEmptyTreeViewItem();
				parentNode.Items.Add(fakeNode);
			}
		}

		/// <summary>
		/// Check the BusinessObjects
		/// </summary>
		private bool CheckBusinessObjects(StiBusinessObjectsCollection objects)
		{
			foreach (StiBusinessObject businessObject in objects)
			{
				if (businessObject.Dictionary == null || businessObject.Dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.DataSource))
				{
					return true;
				}
			}
			return false;
		}

		private bool CheckColumns(StiBusinessObject businessObject, bool includeCalcColumn)
		{
			if (businessObject == null || businessObject.Dictionary == null) return false;

			StiDataColumnsCollection columns = businessObject.Columns;

			foreach (StiDataColumn column in columns)
			{
				if (IsSkipColumn(column) == false)
				{
					if (column.BusinessObject == null || businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.DataColumn))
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

		private bool CheckColumns(Type propertyType)
		{
			if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
			{
				if (propertyType.IsClass || propertyType.IsInterface)
				{
					if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
					{
						PropertyInfo[] infoArr = propertyType.GetProperties();
						foreach (PropertyInfo info in infoArr)
						{
							object[] attrArr = info.GetCustomAttributes(typeof(BrowsableAttribute), true);
							if (attrArr.Length == 0 || ((BrowsableAttribute)attrArr[0]).Browsable)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		private bool CheckType(Type propertyType)
		{
			if (!(propertyType is StiUndefinedType) && propertyType != typeof(System.Drawing.Image) && propertyType != typeof(string))
			{
				if (propertyType.IsClass || propertyType.IsInterface)
				{
					if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
					{
						PropertyInfo[] infoArr = propertyType.GetProperties();
						foreach (PropertyInfo info in infoArr)
						{
							object[] attrArr = info.GetCustomAttributes(typeof(BrowsableAttribute), true);
							if (attrArr.Length == 0 || ((BrowsableAttribute)attrArr[0]).Browsable)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		public static Image GetImageFromVariable(StiVariable variable)
		{
			Type type = variable.Type;
			if (type == typeof(bool) || type == typeof(bool?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableBool().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableBool().ToImage();
			}
			if (type == typeof(char) || type == typeof(char?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableChar().ToImage();
			}
			if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableDateTime().ToImage();
			}
			if (type == typeof(decimal) || type == typeof(decimal?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableDecimal().ToImage();
			}
			if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
				type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
				type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) ||
				type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableInt().ToImage();
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableFloat().ToImage();
			}
			if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableImage().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableImage().ToImage();
			}
			if (type == typeof(CharRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeChar().ToImage();
			}
			if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeDateTime().ToImage();
			}
			if (type == typeof(DecimalRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeDecimal().ToImage();
			}
			if (type == typeof(IntRange) || type == typeof(LongRange) || type == typeof(ByteRange) || type == typeof(ShortRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeInt().ToImage();
			}
			if (type == typeof(FloatRange) || type == typeof(DoubleRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeFloat().ToImage();
			}
			if (type == typeof(StringRange) || type == typeof(GuidRange))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableRangeString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableRangeString().ToImage();
			}
			if (type == typeof(BoolList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListBool().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListBool().ToImage();
			}
			if (type == typeof(StringList) || type == typeof(GuidList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListString().ToImage();
			}
			if (type == typeof(CharList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListChar().ToImage();
			}
			if (type == typeof(DateTimeList) || type == typeof(TimeSpanList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListDateTime().ToImage();
			}
			if (type == typeof(DecimalList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListDecimal().ToImage();
			}
			if (type == typeof(IntList) || type == typeof(LongList) || type == typeof(ByteList) || type == typeof(ShortList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListInt().ToImage();
			}
			if (type == typeof(FloatList) || type == typeof(DoubleList))
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableListFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableListFloat().ToImage();
			}
			if (type != null && type.IsArray)
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableBinary().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableBinary().ToImage();
			}
			else
			{
				if (!variable.Inherited)
					return StiControlsWpfImages.Dictionary.VariableString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.LockedVariableString().ToImage();
			}
		}

		public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
		{
			string[] items = path.Split('.');
			string checkName = items[0];

			foreach (StiDataSource source in dictionary.DataSources)
			{
				if (StiNameValidator.CorrectName(source.Name) == checkName && path.Length > source.Name.Length)
				{
					var subpath = path.Substring(source.Name.Length + 1);
					return GetColumnFromPath(subpath, source);
				}
			}

			return null;
		}

		public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
		{
			char[] charSeparators = new char[] { '.' };
			string[] items = path.Split(charSeparators);

			int i = 0;
			string checkName = items[i];
			StiDataColumn column = null;

			while (true)
			{
				#region Try find the column
				foreach (StiDataColumn c in dataSource.Columns)
				{
					if (StiNameValidator.CorrectName(c.Name) == checkName && i == items.Length - 1)
					{
						return c;
					}
				}
				#endregion

				#region Try find sub data source
				StiDataRelationsCollection relations = dataSource.GetParentRelations();
				foreach (StiDataRelation relation in relations)
				{
					if (StiNameValidator.CorrectName(relation.Name) == checkName && i < items.Length - 1)
					{
						string subPath = path.Substring(relation.Name.Length + 1);
						column = GetColumnFromPath(subPath, relation.ParentSource);
						return column;
					}
				}
				#endregion

				#region Ended search
				if (i == items.Length - 1)
				{
					break;
				}

				#endregion

				++i;
				checkName += "." + items[i];
			}

			return column;
		}

		public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
		{
			string path = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name);
			do
			{
				node = node.Parent as StiTreeViewItem;
				if (node == null) break;

				StiDataRelation rel = node.Tag as StiDataRelation;
				if (rel != null) path = StiNameValidator.CorrectName(rel.Name) + "." + path;

				StiDataSource ds = node.Tag as StiDataSource;
				if (ds != null)
				{
					path = StiNameValidator.CorrectName(ds.Name) + "." + path;
					break;
				}

			} while ((node.Tag as StiBusinessObject) == null);

			StiBusinessObject bo = node?.Tag as StiBusinessObject;
			if (bo != null) path = StiNameValidator.CorrectBusinessObjectName(bo.GetCorrectFullName()) + "." + path;

			return path;
		}

		public static bool IsSkipColumn(StiDataColumn column)
		{
			if (column.DataSource is StiBusinessObjectSource)
			{
				string name = column.Name;
				if (name.StartsWith("_ID", StringComparison.InvariantCulture) ||
					name.StartsWith("_parentID", StringComparison.InvariantCulture) ||
					name.StartsWith("_Current", StringComparison.InvariantCulture))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>The icon of a data column of the type (the property grid's column lists).</summary>
		public static Image GetDataColumnImageFromType(Type type)
		{
			return GetDataColumnImageFromType(type, true);
		}

		private static Image GetDataColumnImageFromType(Type type, bool isDataColumn)
		{
			if (type == typeof(bool) || type == typeof(bool?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnBool().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnBool().ToImage();
			}
			if (type == typeof(char) || type == typeof(char?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnChar().ToImage();
			}
			if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnDateTime().ToImage();
			}
			if (type == typeof(decimal) || type == typeof(decimal?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnDecimal().ToImage();
			}
			if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
				type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
				type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) ||
				type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnInt().ToImage();
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnFloat().ToImage();
			}
			if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnImage().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnImage().ToImage();
			}
			if (type == typeof(CharRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeChar().ToImage();
			}
			if (type == typeof(DateTimeRange) || type == typeof(TimeSpanRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeDateTime().ToImage();
			}
			if (type == typeof(DecimalRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeDecimal().ToImage();
			}
			if (type == typeof(IntRange) || type == typeof(LongRange) || type == typeof(ByteRange) || type == typeof(ShortRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeInt().ToImage();
			}
			if (type == typeof(FloatRange) || type == typeof(DoubleRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeFloat().ToImage();
			}
			if (type == typeof(StringRange) || type == typeof(GuidRange))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableRangeString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableRangeString().ToImage();
			}
			if (type == typeof(BoolList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListBool().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListBool().ToImage();
			}
			if (type == typeof(StringList) || type == typeof(GuidList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListString().ToImage();
			}
			if (type == typeof(CharList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListChar().ToImage();
			}
			if (type == typeof(DateTimeList) || type == typeof(TimeSpanList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListDateTime().ToImage();
			}
			if (type == typeof(DecimalList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListDecimal().ToImage();
			}
			if (type == typeof(IntList) || type == typeof(LongList) || type == typeof(ByteList) || type == typeof(ShortList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListInt().ToImage();
			}
			if (type == typeof(FloatList) || type == typeof(DoubleList))
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedVariableListFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.VariableListFloat().ToImage();
			}
			if (type != null && type.IsArray)
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnBinary().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnBinary().ToImage();
			}
			else
			{
				if (!isDataColumn)
					return StiControlsWpfImages.Dictionary.LockedDataColumnString().ToImage();
				else
					return StiControlsWpfImages.Dictionary.DataColumnString().ToImage();
			}
		}

		public static Image GetCloudDataColumnImageID(Type type, bool isCalc)
		{
			if (type == typeof(bool) || type == typeof(bool?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnBool().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnBool().ToImage();
			}
			if (type == typeof(char) || type == typeof(char?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnChar().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnChar().ToImage();
			}
			if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnDateTime().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnDateTime().ToImage();
			}
			if (type == typeof(decimal) || type == typeof(decimal?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnDecimal().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnDecimal().ToImage();
			}
			if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
				type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
				type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) ||
				type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnInt().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnInt().ToImage();
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnFloat().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnFloat().ToImage();
			}
			if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnImage().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnImage().ToImage();
			}
			if (type != null && type.IsArray)
			{
				if (!isCalc)
					return StiControlsWpfImages.Dictionary.DataColumnBinary().ToImage();
				else
					return StiControlsWpfImages.Dictionary.CalcColumnBinary().ToImage();
			}

			if (!isCalc)
				return StiControlsWpfImages.Dictionary.DataColumnString().ToImage();
			else
				return StiControlsWpfImages.Dictionary.CalcColumnString().ToImage();
		}

		public static Image GetLockedCalcImageFromType(Type type, bool inherited)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnBool().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnBool().ToImage();
            }
            if (type == typeof(char) || type == typeof(char?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnChar().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnChar().ToImage();
            }
            if (type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(DateTime?) || type == typeof(TimeSpan?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnDateTime().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnDateTime().ToImage();
            }
            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnDecimal().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnDecimal().ToImage();
            }
            if (type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong) ||
                type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort) ||
                type == typeof(int?) || type == typeof(uint?) || type == typeof(long?) || type == typeof(ulong?) ||
                type == typeof(byte?) || type == typeof(sbyte?) || type == typeof(short?) || type == typeof(ushort?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnInt().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnInt().ToImage();
            }
            if (type == typeof(float) || type == typeof(double) || type == typeof(float?) || type == typeof(double?))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnFloat().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnFloat().ToImage();
            }
            if (type == typeof(System.Drawing.Image) || type == typeof(System.Drawing.Bitmap))
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnImage().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnImage().ToImage();
            }
            if (type != null && type.IsArray)
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnBinary().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnBinary().ToImage();
            }
            else
            {
                if (!inherited)
                    return StiControlsWpfImages.Dictionary.CalcColumnString().ToImage();
                else
                    return StiControlsWpfImages.Dictionary.LockedCalcColumnString().ToImage();
            }
        }

        public static Image GetImagePathFromColumn(StiDataColumn column)
		{
			if (column != null)
			{
				if (column is StiCalcDataColumn)
				{
					var inherited = column.DataSource != null ? column.DataSource.Inherited : column.BusinessObject.Inherited;
					return GetLockedCalcImageFromType(column.Type, inherited);
				}
				else if (column.DataSource != null)
				{
					return GetDataColumnImageFromType(column.Type, !column.DataSource.Inherited);
				}
				else if (column.BusinessObject != null)
				{
					return GetDataColumnImageFromType(column.Type, !column.BusinessObject.Inherited);
				}
			}
			return StiControlsWpfImages.Dictionary.DataColumn().ToImage();
		}

		public static string GetColumnPathFromNode(StiTreeViewItem node, bool useRelationName = false)
		{
			string path = string.Empty;

			if (node.Tag is StiDataColumn) path = ((StiDataColumn)node.Tag).Name;
			if (node.Tag is StiDataSource) path = ((StiDataSource)node.Tag).Name;
			if (node.Tag is StiBusinessObject) path = ((StiBusinessObject)node.Tag).Name;

			path = StiNameValidator.CorrectName(path);
			do
			{
				if (node == null) break;
				node = node.Parent as StiTreeViewItem;

				if (node != null && node.Tag is StiDataRelation)
				{
					if (useRelationName)
						path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource) + "." + path;
					else
						path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + "." + path;
				}

				if (node != null && node.Tag is StiDataSource)
				{
					path = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + "." + path;
					break;
				}

			} while (node == null || !(node.Tag is StiBusinessObject));

			if (node != null && node.Tag is StiBusinessObject)
			{
				path = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName()) + "." + path;
			}

			return path;
		}

		public static string GetParameterPathFromNode(StiTreeViewItem node)
		{
			StiDataParameter param = node.Tag as StiDataParameter;
			var ds = param.DataSource;

			var report = ds.Dictionary.Report;
			if (report.ScriptLanguage == StiReportLanguageType.CSharp || report.ScriptLanguage == StiReportLanguageType.JS)
				return ($"{StiNameValidator.CorrectName(ds.Name)}.Parameters[\"{param.Name}\"].ParameterValue");

			return ($"{StiNameValidator.CorrectName(ds.Name)}.Parameters(\"{param.Name}\").ParameterValue");
		}

		public static string GetPropertyInfoPathFromNode(StiTreeViewItem node)
		{
			string path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name);

			do
			{
				node = node.Parent as StiTreeViewItem;

				if (node.Tag is StiBusinessObject)
				{
					path = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName()) + "." + path;
					break;
				}

				if (node.Tag is StiDataColumn)
				{
					path = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name) + "." + path;

				}

				if (node.Tag is PropertyInfo)
				{
					path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name) + "." + path;

				}

				if (node.Tag is StiDataSource)
				{
					path = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + "." + path;
					break;
				}

				if (node.Tag is StiDataRelation)
				{
					path = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + "." + path;

				}

			}
			while (true);

			return path;
		}

		public static string GetDataBandColumnPathFromNode(StiTreeViewItem node, bool useRelationName)
		{
			string path = string.Empty;

			if (node.Tag is StiDataColumn)
				path = ((StiDataColumn)node.Tag).Name;

			if (node.Tag is StiDataBand)
				path = ((StiDataBand)node.Tag).Name;

			path = StiNameValidator.CorrectName(path);
			do
			{
				node = node.Parent as StiTreeViewItem;
				StiDataRelation relation = node.Tag as StiDataRelation;
				if (relation != null)
				{
					if (useRelationName)
						path = StiNameValidator.CorrectName(relation.NameInSource) + "." + path;
					else
						path = StiNameValidator.CorrectName(relation.Name) + "." + path;
				}
			} while (node.Tag as StiDataBand == null);

			StiDataBand db = node.Tag as StiDataBand;
			path = StiNameValidator.CorrectName(db.Name) + "." + path;

			return path;
		}
		#endregion

		#region Methods
		public void BuildDataSource(StiDataSource dataSource, ref StiTreeViewItem dataNode, bool includeCalcColumn)
		{
			if (dataSource != null)
			{
				Image image;
				if (dataSource is StiUndefinedDataSource)
					image = StiControlsWpfImages.Dictionary.UndefinedDataSource().ToImage();
				else if (dataSource.Inherited)
					image = StiControlsWpfImages.Dictionary.LockedDataSource().ToImage();
				else
					image = StiControlsWpfImages.Dictionary.DataSource().ToImage();

				var useAliases = dataSource.Dictionary?.Report?.Designer?.UseAliases;
				string text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && useAliases == true);

				dataNode.Tag = dataSource;
                dataNode.Header = GetNodeContent(text, image);
				CheckDataSource(dataSource, dataNode);
			}
			else
				dataNode = null;
		}

		public bool BuildTreeView(StiReport report, StiTreeView treeView, string columnText)
		{
			treeView.BeginInit();

			Image image = StiControlsWpfImages.Dictionary.Close().ToImage();
            StiTreeViewItem emptyNode = new StiTreeViewItem();
            emptyNode.Header = GetNodeContent(NoColumn, image);
			treeView.Items.Add(emptyNode);

			foreach (StiDataSource s in report.DataSources)
			{
				StiTreeViewItem node = new StiTreeViewItem();
				BuildDataSource(s, ref node, false);

				if (node != null && node.Items.Count > 0) treeView.Items.Add(node);
			}

			BuildBusinessObjects(report.Dictionary.BusinessObjects, treeView.Items, report.Dictionary, false, true);


			treeView.AddHandler(
				TreeViewItem.ExpandedEvent,
				new RoutedEventHandler(this.TreeViewData_Expanded));

			treeView.AddHandler(
				TreeViewItem.CollapsedEvent,
				new RoutedEventHandler(this.TreeViewData_Collapsed));

			bool isSelected = false;

			if (columnText != null && columnText != NoColumn)
				isSelected = StiTreeViewHelper.SelectNode(columnText, treeView.Items, report);

			if (!isSelected)
			{
				StiTreeViewItem firstNode = (StiTreeViewItem)treeView.Items[0];
				firstNode.IsSelected = true;
				firstNode.BringIntoView();
			}

			if (treeView.SelectedItem == null)
			{
				emptyNode.IsSelected = true;
				emptyNode.BringIntoView();
			}

			treeView.EndInit();

			return isSelected;
		}

		private void TreeViewData_Expanded(object sender, RoutedEventArgs e)
		{
			StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;

			object tag = node.Tag;

			if (tag != null)
			{
				if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
				{
					ExpandedDataObject(node, true, true);
				}
			}
		}

		private void TreeViewData_Collapsed(object sender, RoutedEventArgs e)
		{
			bool flag = false;
			StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;

			object tag = node.InternalTag;
			if (tag != null)
			{
				string control = tag as string;
				if (control != null && (control == "DataSources" || control == "BusinessObjects"))
					flag = true;
			}
			else
			{
				tag = node.Tag;
				if (tag != null)
				{
					if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
						flag = true;
				}
			}

			if (flag)
			{
				node.Items.Clear();
				var emptyNode = new StiEmptyTreeViewItem();
				node.Items.Add(emptyNode);
			}
		}

		public void treeViewSimpleExpanded(object sender, RoutedEventArgs e)
		{
			StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;

			object tag = node.Tag;

            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo || tag is StiDataBand)
                {
                    ExpandedDataObject(node, true, true);
                }
            }
		}

        public void treeViewSimpleCollapsed(object sender, RoutedEventArgs e)
		{
			bool flag = false;
			StiTreeViewItem node = e.OriginalSource as StiTreeViewItem;

			object tag = node.InternalTag;
			if (tag != null)
			{
				string control = tag as string;
				if (control != null && (control == "DataSources" || control == "BusinessObjects"))
					flag = true;
			}
			else
			{
				tag = node.Tag;
				if (tag != null)
				{
					if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
						flag = true;
				}
			}

			if (flag)
			{
				node.Items.Clear();
				var emptyNode = new StiEmptyTreeViewItem();
				node.Items.Add(emptyNode);
			}
		}
		#endregion

		#region Methods
		public StiWpfDataBuilderEx()
		{
		}

		public StiWpfDataBuilderEx(
			StiDesignerControl designerControl,
			Hashtable usedRelations,
			Hashtable usedDataSources,
			Hashtable usedColumns)
		{
			this.designerControl = designerControl;
			this.usedRelations = usedRelations;
			this.usedDataSources = usedDataSources;
			this.usedColumns = usedColumns;
		}
		#endregion


		#region Fields
		private StiDesignerControl designerControl;

		private Hashtable usedRelations;
		private Hashtable usedDataSources;
		private Hashtable usedColumns;
		private int level;
		#endregion
	}
}
