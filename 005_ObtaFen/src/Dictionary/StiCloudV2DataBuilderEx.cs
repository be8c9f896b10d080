#if CLOUD
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Controls;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using Image = System.Windows.Controls.Image;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using Stimulsoft.Base.Controls;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Dictionary
{
    internal sealed class StiCloudV2DataBuilderEx
    {
        #region Fields
        private StiDesignerControl designerControl = null;
        private Hashtable usedRelations = null;
        private Hashtable usedDataSources = null;
        private Hashtable usedColumns = null;
        private int level = 0;
        public bool ShowParameters = false;
        public bool ShowColumns = true;
        public bool UseAliases = false;

        public static string NoColumn
        {
            get
            {
                return "[" + Base.Localization.StiLocalization.Get("Report", "No") + "]";
            }
        }

        public static string NotAssigned
        {
            get
            {
                return "[" + Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]";
            }
        }
        #endregion

        #region Methods
        public static StackPanel GetNodeContent(string text, Image image)
        {
            StackPanel panel = new StackPanel();
            panel.IsHitTestVisible = false;
            panel.Orientation = Orientation.Horizontal;
            image.Margin = new Thickness(0, 1, 0, 1);

            TextBlock textBlock = new TextBlock();
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(6, 0, 0, 0);
            textBlock.Text = text;

            panel.Children.Add(image);
            panel.Children.Add(textBlock);

            return panel;
        }

        public void BuildDataSource(Stimulsoft.Report.Dictionary.StiDataSource data, ItemCollection nodes, bool includeCalcColumn)
        {
            if (data == null) return;

            Image smallImage;
            if (data is StiUndefinedDataSource)
                smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedDataSource());
            else if (data.Inherited)
                smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataSource());
            else if (data.IsCloud)
                smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CloudDataSource());
            else
                smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource());

            var useAliases = data.Dictionary?.Report?.Designer?.UseAliases;
            var text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && useAliases == true);

            var item = new StiTreeViewItem { Tag = data, Header = GetNodeContent(text, smallImage) };
            CheckDataSource(data, item);

            nodes.Add(item);
        }

        private void ExpandedDataSource(Stimulsoft.Report.Dictionary.StiDataSource dataSource, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            var datas = new StiDataSourcesCollection(null);
            StiCloudV2DataBuilderEx.FillFromNodeEx(parentNode, ref datas, ref level);
            this.ExpandedDataSource(dataSource, parentNode, datas, includeCalcColumn);
        }

        private void ExpandedDataSource(Stimulsoft.Report.Dictionary.StiDataSource dataSource, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            level++;

            try
            {
                if (!datas.Contains(dataSource))
                {
                    datas.Add(dataSource);
                    BuildRelations(dataSource.GetParentRelations(), parentNode, datas, includeCalcColumn);
                    datas.Remove(dataSource);
                }

                BuildColumns(dataSource, dataSource.Columns, parentNode, includeCalcColumn);

                var sqlSource = dataSource as StiSqlSource;
                if (sqlSource != null && sqlSource.Parameters.Count > 0)
                {
                    BuildParameters(sqlSource, sqlSource.Parameters, parentNode);
                }
            }
            finally
            {
                level--;
            }
        }

        private void CheckDataSource(StiDataSource dataSource, StiTreeViewItem parentNode)
        {
            bool check = CheckRelations(dataSource);
            if (!check) check = CheckColumns(dataSource);
            if (!check)
            {
                var sqlSource = dataSource as StiSqlSource;
                if (sqlSource != null && sqlSource.Parameters.Count > 0)
                {
                    check = CheckParameters(sqlSource, sqlSource.Parameters);
                }
            }

            if (check)
            {
                parentNode.Items.Add(new StiEmptyTreeViewItem());
            }
        }

        private bool CheckRelations(StiDataSource dataSource)
        {
            var dictionary = dataSource.Dictionary;
            if (dictionary != null)
            {
                foreach (StiDataRelation relation in dictionary.Relations)
                {
                    if (relation.ChildSource == dataSource)
                    {
                        if (dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool CheckColumns(StiDataSource dataSource)
        {
            StiDictionary dictionary = dataSource.Dictionary;
            if (dictionary == null)
                return false;

            StiDataColumnsCollection columns = dataSource.Columns;
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if ((column.DataSource == null) || (dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.DataColumn)))
                        return true;
                }
            }
            return false;
        }

        private bool CheckParameters(StiSqlSource dataSource, StiDataParametersCollection parameters)
        {
            if (!this.ShowParameters) return false;

            foreach (StiDataParameter parameter in parameters)
            {
                if (dataSource.Dictionary != null && parameter.DataSource != null) return true;
            }

            return false;
        }

        private void BuildRelations(StiDataRelationsCollection relations, StiTreeViewItem parentNode, StiDataSourcesCollection datas, bool includeCalcColumn)
        {
            if (relations.Count <= 0) return;

            var list = relations.Cast<StiDataRelation>()
                .Where(relation => relation.Dictionary == null || relation.Dictionary.Restrictions.IsAllowShow(relation.Name, StiDataType.Relation))
                .ToList();

            // Sorting
            list.Sort((x1, x2) =>
            {
                return UseAliases
                    ? x1.Alias.CompareTo(x2.Alias)
                    : x1.Name.CompareTo(x2.Name);
            });

            foreach (StiDataRelation relation in list)
            {
                Image smallImage;
                if (relation.IsCloud)
                    smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationCloud());
                else if (relation.Inherited)
                    smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedRelation());
                else
                    smallImage = relation.Active
                        ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.RelationActive())
                        : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Relation());

                var item = new StiTreeViewItem();
                FillNodeEx(item, datas, level);

                item.Tag = relation;

                var useAliases = relation.Dictionary?.Report?.Designer?.UseAliases;
                var text = relation.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataRelation && useAliases == true);

                item.Header = GetNodeContent(text, smallImage);

                CheckDataSource(relation.ParentSource, item);

                parentNode.Items.Add(item);
            }
        }

        private void ExpandedRelations(StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            StiDataRelation relation = parentNode.Tag as StiDataRelation;
            StiDataSource parentSource = relation.ParentSource;

            if (parentSource == null) return;

            var datas = new StiDataSourcesCollection(null);
            StiCloudV2DataBuilderEx.FillFromNodeEx(parentNode, ref datas, ref level);

            ExpandedDataSource(relation.ParentSource, parentNode, datas, includeCalcColumn);
        }

        public void BuildBusinessObject(StiBusinessObject data, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
        {
            if (data == null || !dictionary.Restrictions.IsAllowShow(data.Name, StiDataType.BusinessObject)) return;

            var useAliases = data.Dictionary?.Report?.Designer?.UseAliases;
            var text = data.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);

            var item = new StiTreeViewItem
            {
                Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                Tag = data
            };
            CheckBusinessObject(data, item, includeCalcColumn, includeColumns);

            nodes.Add(item);
        }

        public void BuildBusinessObjects(StiBusinessObjectsCollection businessObjects, ItemCollection nodes, StiDictionary dictionary, bool includeCalcColumn, bool includeColumns)
        {
            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (!dictionary.Restrictions.IsAllowShow(businessObject.Name, StiDataType.BusinessObject)) continue;

                var useAliases = businessObject.Dictionary?.Report?.Designer?.UseAliases;
                var text = businessObject.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);
                var item = new StiTreeViewItem
                {
                    Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                    Tag = businessObject
                };
                CheckBusinessObject(businessObject, item, includeCalcColumn, includeColumns);

                nodes.Add(item);
            }
        }

        internal void ExpandedBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            var dictionary = businessObject.Dictionary;
            var objects = businessObject.BusinessObjects;
            foreach (StiBusinessObject item in objects)
            {
                if (dictionary.Restrictions.IsAllowShow(item.Name, StiDataType.BusinessObject))
                {
                    var useAliases = item.Dictionary?.Report?.Designer?.UseAliases;
                    var text = item.ToString(StiOptions.Dictionary.ShowOnlyAliasForBusinessObject && useAliases == true);
                    var node = new StiTreeViewItem
                    {
                        Header = GetNodeContent(text, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                        Tag = item
                    };
                    CheckBusinessObject(item, node, includeCalcColumn, includeColumns);

                    parentNode.Items.Add(node);
                }
            }

            if (includeColumns)
            {
                this.BuildColumns(businessObject, businessObject.Columns, parentNode, includeCalcColumn);
            }
        }

        public void ExpandedDataObject(StiTreeViewItem node, bool includeCalcColumn, bool includeColumns)
        {
            if (node.Items.Count == 1 && node.Items[0] is StiEmptyTreeViewItem)
            {
                node.BeginInit();
                var tag = node.Tag;
                node.Items.Clear();
                if (tag is StiDataBand)
                {
                    object source = ((StiDataBand)tag).DataSource;
                    if (source == null)
                        source = ((StiDataBand)tag).BusinessObject;

                    tag = source;
                }

                if (tag is StiDataSource)
                    ExpandedDataSource(tag as StiDataSource, node, includeCalcColumn);
                else if (tag is StiDataRelation)
                    ExpandedRelations(node, includeCalcColumn);
                else if (tag is StiBusinessObject)
                    ExpandedBusinessObject(tag as StiBusinessObject, node, includeCalcColumn, includeColumns);
                else if (tag is StiDataColumn)
                    ExpandedDataColumn(tag as StiDataColumn, node);
                else if (tag is PropertyInfo)
                    ExpandedType((tag as PropertyInfo).PropertyType, node);

                node.EndInit();
            }
        }

        internal static void FillFromNodeEx(StiTreeViewItem node, ref StiDataSourcesCollection datas, ref int level)
        {
            NodeHelper nh = node.InternalTag1 as NodeHelper;
            if (nh != null)
            {
                if (nh.datas != null && nh.datas.Count > 0)
                    foreach (StiDataSource data in nh.datas) datas.Add(data);

                level = nh.level;
            }
        }

        internal class NodeHelper
        {
            public int level = 0;
            public List<StiDataSource> datas = null;
        }

        internal static void FillNodeEx(StiTreeViewItem node, StiDataSourcesCollection datas, int level)
        {
            NodeHelper nh = new NodeHelper();
            nh.level = level;
            if (datas.Count > 0)
            {
                nh.datas = new List<StiDataSource>(datas.Count);
                foreach (StiDataSource data in datas)
                    nh.datas.Add(data);
            }
            node.InternalTag1 = nh;
        }

        private void ExpandedDataColumn(StiDataColumn column, StiTreeViewItem node)
        {
            BuildType(column.Type, node);
        }

        private void BuildColumns(StiDataSource dataSource, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (dataSource == null || dataSource.Dictionary == null)
                return;

            var list = new List<StiDataColumn>();
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if ((column.DataSource == null) || dataSource.Dictionary.Restrictions.IsAllowShow(column.DataSource.Name + "." + column.Name, StiDataType.DataColumn))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                            list.Add(column);
                    }
                }
            }

            // Sorting
            list.Sort((x1, x2) =>
            {
                return UseAliases
                    ? x1.Alias.CompareTo(x2.Alias)
                    : x1.Name.CompareTo(x2.Name);
            });

            foreach (StiDataColumn column in list)
            {
                var useAliases = column.DataSource?.Dictionary?.Report?.Designer?.UseAliases;
                var text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && useAliases == true);
                var image = StiCloudV2DataBuilderEx.GetImagePathFromColumn(column);
                var item = new StiTreeViewItem { Tag = column, Header = GetNodeContent(text, image) };
                if (CheckColumns(column.Type))
                {
                    item.Items.Add(new StiEmptyTreeViewItem());
                }
                else
                {
                    BuildType(column.Type, item);
                }

                parentNode.Items.Add(item);
            }
        }

        private void BuildColumns(StiBusinessObject businessObject, StiDataColumnsCollection columns, StiTreeViewItem parentNode, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null)
                return;

            var list = new List<StiDataColumn>();
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if ((column.BusinessObject == null) || businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.DataColumn))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                            list.Add(column);
                    }
                }
            }

            // Sorting
            list.Sort((x1, x2) =>
            {
                return UseAliases
                    ? x1.Alias.CompareTo(x2.Alias)
                    : x1.Name.CompareTo(x2.Name);
            });

            foreach (StiDataColumn column in list)
            {
                var useAliases = column.DataSource?.Dictionary?.Report?.Designer?.UseAliases;
                var text = column.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataColumn && useAliases == true);
                var image = StiCloudV2DataBuilderEx.GetImagePathFromColumn(column);
                var item = new StiTreeViewItem { Header = GetNodeContent(text, image), Tag = column };
                if (CheckColumns(column.Type))
                {
                    item.Items.Add(new StiEmptyTreeViewItem());
                }
                else
                {
                    BuildType(column.Type, item);
                }

                parentNode.Items.Add(item);
            }
        }

        private void BuildParameters(StiSqlSource dataSource, StiDataParametersCollection parameters, StiTreeViewItem parentNode)
        {
            if (!this.ShowParameters) return;

            var parametersNode = new StiTreeViewItem { Header = GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Parameter())) };

            if (dataSource != null && dataSource.Dictionary != null)
            {
                foreach (StiDataParameter parameter in parameters)
                {
                    if (parameter.DataSource != null)
                    {
                        Image smallImage = dataSource.Inherited
                            ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedParameter())
                            : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Parameter());

                        var node = new StiTreeViewItem { Header = GetNodeContent(parameter.ToString(), smallImage), Tag = parameter };
                        parametersNode.Items.Add(node);

                        if (designerControl != null)
                        {
                            string expression = parameter.Expression;
                            if (!string.IsNullOrEmpty(expression))
                            {
                                if (expression.StartsWith("{")) expression = expression.Remove(0, 1);
                                if (expression.EndsWith("}")) expression = expression.Remove(expression.Length - 1, 1);
                                if (designerControl.Report.Dictionary.Variables.Contains(expression))
                                {
                                    node.SetImageInfo(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Attachment()));
                                }
                            }
                        }
                    }
                }
            }

            parentNode.Items.Add(parametersNode);
        }

        private void ExpandedType(Type propertyType, StiTreeViewItem node)
        {
            BuildType(propertyType, node);
        }

        private void BuildType(Type propertyType, StiTreeViewItem parentNode)
        {
            int maxLevel = 5;

            if (StiTypeFinder.FindInterface(propertyType, typeof(IComponent)))
                maxLevel = 2;

            level++;
            if (level < maxLevel)
            {
                if ((!(propertyType is StiUndefinedType)) && (propertyType != typeof(System.Drawing.Image)) && (propertyType != typeof(string)))
                {
                    if (propertyType.IsClass || propertyType.IsInterface)
                    {
                        if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                        {
                            PropertyInfo[] info = propertyType.GetProperties();
                            foreach (PropertyInfo item in info)
                            {
                                object[] attribs = item.GetCustomAttributes(typeof(BrowsableAttribute), true);
                                if (attribs.Length == 0 || ((BrowsableAttribute)attribs[0]).Browsable)
                                {
                                    StiTreeViewItem node = new StiTreeViewItem();
                                    node.Header = GetNodeContent(item.Name, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumn()));
                                    node.Tag = item;

                                    if (CheckType(item.PropertyType))
                                    {
                                        node.Items.Add(new StiEmptyTreeViewItem());
                                    }
                                    else
                                    {
                                        BuildType(item.PropertyType, node);
                                    }

                                    parentNode.Items.Add(node);
                                }
                            }
                        }
                    }
                }
            }
            level--;
        }

        internal void CheckBusinessObject(StiBusinessObject businessObject, StiTreeViewItem parentNode, bool includeCalcColumn, bool includeColumns)
        {
            bool check = CheckBusinessObjects(businessObject.BusinessObjects);
            if (!check && includeColumns)
                check = CheckColumns(businessObject, includeCalcColumn);

            if (check)
            {
                StiEmptyTreeViewItem item = new StiEmptyTreeViewItem();
                parentNode.Items.Add(item);
            }
        }

        private bool CheckBusinessObjects(StiBusinessObjectsCollection objects)
        {
            foreach (StiBusinessObject item in objects)
            {
                if (item.Dictionary == null || item.Dictionary.Restrictions.IsAllowShow(item.Name, StiDataType.None))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CheckColumns(StiBusinessObject businessObject, bool includeCalcColumn)
        {
            if (businessObject == null || businessObject.Dictionary == null)
                return false;

            StiDataColumnsCollection columns = businessObject.Columns;
            foreach (StiDataColumn column in columns)
            {
                if (!IsSkipColumn(column))
                {
                    if ((column.DataSource == null) || businessObject.Dictionary.Restrictions.IsAllowShow(column.BusinessObject.Name + "." + column.Name, StiDataType.DataColumn))
                    {
                        if (!(column is StiCalcDataColumn) || includeCalcColumn)
                            return true;
                    }
                }
            }
            return false;
        }

        private bool CheckColumns(Type propertyType)
        {
            if ((!(propertyType is StiUndefinedType)) && (propertyType != typeof(System.Drawing.Image)) && (propertyType != typeof(string)))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        PropertyInfo[] info = propertyType.GetProperties();
                        foreach (PropertyInfo item in info)
                        {
                            object[] attribs = item.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            if (attribs.Length == 0 || ((BrowsableAttribute)attribs[0]).Browsable)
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
            if ((!(propertyType is StiUndefinedType)) && (propertyType != typeof(System.Drawing.Image)) && (propertyType != typeof(string)))
            {
                if (propertyType.IsClass || propertyType.IsInterface)
                {
                    if (!StiTypeFinder.FindInterface(propertyType, typeof(IEnumerable)))
                    {
                        PropertyInfo[] info = propertyType.GetProperties();
                        foreach (PropertyInfo item in info)
                        {
                            object[] attribs = item.GetCustomAttributes(typeof(BrowsableAttribute), true);
                            if (attribs.Length == 0 || ((BrowsableAttribute)attribs[0]).Browsable)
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
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableBool());
            }
            else if ((type == typeof(char)) || (type == typeof(char?)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableChar());
            }
            else if ((type == typeof(DateTime)) || (type == typeof(TimeSpan)) || (type == typeof(DateTime?)) || (type == typeof(TimeSpan?)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableDateTime());
            }
            else if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableDecimal());
            }
            else if ((type == typeof(int)) || (type == typeof(uint)) || (type == typeof(long)) || (type == typeof(ulong)) ||
                (type == typeof(byte)) || (type == typeof(sbyte)) || (type == typeof(short)) || (type == typeof(ushort)) ||
                (type == typeof(int?)) || (type == typeof(uint?)) || (type == typeof(long?)) || (type == typeof(ulong?)) ||
                (type == typeof(byte?)) || (type == typeof(sbyte?)) || (type == typeof(short?)) || (type == typeof(ushort?)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableInt());
            }
            else if ((type == typeof(float)) || (type == typeof(double)) || (type == typeof(float?)) || (type == typeof(double?)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableFloat());
            }
            else if ((type == typeof(System.Drawing.Image)) || (type == typeof(Bitmap)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableImage())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableImage());
            }
            else if (type == typeof(CharRange))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeChar());
            }
            else if ((type == typeof(DateTimeRange)) || (type == typeof(TimeSpanRange)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDateTime());
            }
            else if (type == typeof(DecimalRange))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDecimal());
            }
            else if ((type == typeof(IntRange)) || (type == typeof(LongRange)) || (type == typeof(ByteRange)) || (type == typeof(ShortRange)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeInt());
            }
            else if ((type == typeof(FloatRange)) || (type == typeof(DoubleRange)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeFloat());
            }
            else if ((type == typeof(StringRange)) || (type == typeof(GuidRange)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeString())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeString());
            }
            else if (type == typeof(BoolList))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListBool());
            }
            else if ((type == typeof(StringList)) || (type == typeof(GuidList)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListString())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListString());
            }
            else if (type == typeof(CharList))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListChar());
            }
            else if ((type == typeof(DateTimeList)) || (type == typeof(TimeSpanList)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDateTime());
            }
            else if (type == typeof(DecimalList))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDecimal());
            }
            else if ((type == typeof(IntList)) || (type == typeof(LongList)) || (type == typeof(ByteList)) || (type == typeof(ShortList)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListInt());
            }
            else if ((type == typeof(FloatList)) || (type == typeof(DoubleList)))
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListFloat());
            }
            else if (type != null && type.IsArray)
            {
                return !variable.Inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableBinary())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableBinary());
            }

            return !variable.Inherited
                ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableString())
                : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableString());
        }

        public static StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            string[] splitter = path.Split('.');
            string dataSourcePath = splitter[0];
            foreach (StiDataSource data in dictionary.DataSources)
            {
                if (StiNameValidator.CorrectName(data.Name) == dataSourcePath && path.Length > data.Name.Length)
                {
                    string columnPath = path.Substring(data.Name.Length + 1);
                    return GetColumnFromPath(columnPath, data);
                }
            }

            return null;
        }

        public static StiDataColumn GetColumnFromPath(string path, StiDataSource dataSource)
        {
            string[] splitter = path.Split('.');
            int index = 0;
            string columnName = splitter[index];
            while (true)
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (StiNameValidator.CorrectName(column.Name) == columnName && (index == splitter.Length - 1))
                    {
                        return column;
                    }
                }

                StiDataRelationsCollection parentRelations = dataSource.GetParentRelations();
                foreach (StiDataRelation parentRelation in parentRelations)
                {
                    if (StiNameValidator.CorrectName(parentRelation.Name) == columnName && index < splitter.Length - 1)
                    {
                        string columnPath = path.Substring(parentRelation.Name.Length + 1);
                        return GetColumnFromPath(columnPath, parentRelation.ParentSource);
                    }
                }

                if (index == splitter.Length - 1) return null;
                index++;
                columnName = columnName + "." + splitter[index];
            }
        }

        public static string GetColumnPathFromNodeWithAlias(StiTreeViewItem node)
        {
            string path = StiNameValidator.CorrectName(((StiDataColumn)node.Tag).Name);
            do
            {
                node = node.Parent as StiTreeViewItem;
                if (node == null) break;

                var relation = node.Tag as StiDataRelation;
                if (relation != null)
                {
                    path = StiNameValidator.CorrectName(relation.Name) + "." + path;
                }

                var dataSource = node.Tag as StiDataSource;
                if (dataSource != null)
                {
                    path = StiNameValidator.CorrectName(dataSource.Name) + "." + path;
                    break;
                }

                var businessObject = node.Tag as StiBusinessObject;
                if (businessObject != null)
                {
                    path = StiNameValidator.CorrectBusinessObjectName(businessObject.GetCorrectFullName(), false) + "." + path;
                    break;
                }
            }
            while (true);

            return path;
        }

        public static bool IsSkipColumn(StiDataColumn column)
        {
            if (column.DataSource is StiBusinessObjectSource)
            {
                string colName = column.Name;

                if (colName.StartsWith("_ID", StringComparison.InvariantCulture)
                    || colName.StartsWith("_parentID", StringComparison.InvariantCulture)
                    || colName.StartsWith("_Current", StringComparison.InvariantCulture))
                    return true;
            }

            return false;
        }

        private static Image GetDataColumnImageFromType(Type type, bool isDataColumn)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnBool());
            }
            else if ((type == typeof(char)) || (type == typeof(char?)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnChar());
            }
            else if ((type == typeof(DateTime)) || (type == typeof(TimeSpan)) || (type == typeof(DateTime?)) || (type == typeof(TimeSpan?)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnDateTime());
            }
            else if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnDecimal());
            }
            else if ((type == typeof(int)) || (type == typeof(uint)) || (type == typeof(long)) || (type == typeof(ulong)) ||
                (type == typeof(byte)) || (type == typeof(sbyte)) || (type == typeof(short)) || (type == typeof(ushort)) ||
                (type == typeof(int?)) || (type == typeof(uint?)) || (type == typeof(long?)) || (type == typeof(ulong?)) ||
                (type == typeof(byte?)) || (type == typeof(sbyte?)) || (type == typeof(short?)) || (type == typeof(ushort?)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnInt());
            }
            else if ((type == typeof(float)) || (type == typeof(double)) || (type == typeof(float?)) || (type == typeof(double?)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnFloat());
            }
            else if ((type == typeof(System.Drawing.Image)) || (type == typeof(Bitmap)))
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnImage())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnImage());
            }
            else if (type == typeof(CharRange))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeChar());
            }
            else if ((type == typeof(DateTimeRange)) || (type == typeof(TimeSpanRange)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDateTime());
            }
            else if (type == typeof(DecimalRange))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeDecimal());
            }
            else if ((type == typeof(IntRange)) || (type == typeof(LongRange)) || (type == typeof(ByteRange)) || (type == typeof(ShortRange)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeInt());
            }
            else if ((type == typeof(FloatRange)) || (type == typeof(DoubleRange)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeFloat());
            }
            else if ((type == typeof(StringRange)) || (type == typeof(GuidRange)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableRangeString())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableRangeString());
            }
            else if (type == typeof(BoolList))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListBool());
            }
            else if ((type == typeof(StringList)) || (type == typeof(GuidList)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListString())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListString());
            }
            else if (type == typeof(CharList))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListChar());
            }
            else if ((type == typeof(DateTimeList)) || (type == typeof(TimeSpanList)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDateTime());
            }
            else if (type == typeof(DecimalList))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListDecimal());
            }
            else if ((type == typeof(IntList)) || (type == typeof(LongList)) || (type == typeof(ByteList)) || (type == typeof(ShortList)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListInt());
            }
            else if ((type == typeof(FloatList)) || (type == typeof(DoubleList)))
            {
                return !isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedVariableListFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.VariableListFloat());
            }
            else if (type != null && type.IsArray)
            {
                return isDataColumn
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBinary())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnBinary());
            }

            return isDataColumn
                ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnString())
                : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataColumnString());
        }

        public static Image GetCloudDataColumnImageID(Type type, bool isCalc)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBool());
            }
            else if ((type == typeof(char)) || (type == typeof(char?)))
            {
                return !isCalc
                   ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnChar())
                   : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnChar());
            }
            else if ((type == typeof(DateTime)) || (type == typeof(TimeSpan)) || (type == typeof(DateTime?)) || (type == typeof(TimeSpan?)))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDateTime());
            }
            else if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDecimal());
            }
            else if ((type == typeof(int)) || (type == typeof(uint)) || (type == typeof(long)) || (type == typeof(ulong)) ||
                (type == typeof(byte)) || (type == typeof(sbyte)) || (type == typeof(short)) || (type == typeof(ushort)) ||
                (type == typeof(int?)) || (type == typeof(uint?)) || (type == typeof(long?)) || (type == typeof(ulong?)) ||
                (type == typeof(byte?)) || (type == typeof(sbyte?)) || (type == typeof(short?)) || (type == typeof(ushort?)))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnInt());
            }
            else if ((type == typeof(float)) || (type == typeof(double)) || (type == typeof(float?)) || (type == typeof(double?)))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnFloat());
            }
            else if ((type == typeof(System.Drawing.Image)) || (type == typeof(Bitmap)))
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnImage())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnImage());
            }
            else if (type != null && type.IsArray)
            {
                return !isCalc
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnBinary())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBinary());
            }

            return !isCalc
                ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumnString())
                : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnString());
        }

        public static Image GetLockedCalcImageFromType(Type type, bool inherited)
        {
            if (type == typeof(bool) || type == typeof(bool?))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBool())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnBool());
            }
            else if ((type == typeof(char)) || (type == typeof(char?)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnChar())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnChar());
            }
            else if ((type == typeof(DateTime)) || (type == typeof(TimeSpan)) || (type == typeof(DateTime?)) || (type == typeof(TimeSpan?)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDateTime())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnDateTime());
            }
            else if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnDecimal())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnDecimal());
            }
            else if ((type == typeof(int)) || (type == typeof(uint)) || (type == typeof(long)) || (type == typeof(ulong)) ||
                (type == typeof(byte)) || (type == typeof(sbyte)) || (type == typeof(short)) || (type == typeof(ushort)) ||
                (type == typeof(int?)) || (type == typeof(uint?)) || (type == typeof(long?)) || (type == typeof(ulong?)) ||
                (type == typeof(byte?)) || (type == typeof(sbyte?)) || (type == typeof(short?)) || (type == typeof(ushort?)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnInt())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnInt());
            }
            else if ((type == typeof(float)) || (type == typeof(double)) || (type == typeof(float?)) || (type == typeof(double?)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnFloat())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnFloat());
            }
            else if ((type == typeof(System.Drawing.Image)) || (type == typeof(Bitmap)))
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnImage())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnImage());
            }
            else if (type != null && type.IsArray)
            {
                return !inherited
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnBinary())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnBinary());
            }

            return !inherited
                ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.CalcColumnString())
                : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedCalcColumnString());
        }

        public static Image GetImagePathFromColumn(StiDataColumn column)
        {
            if (column != null)
            {
                if (column is StiCalcDataColumn)
                {
                    var inherited = column.DataSource != null ? column.DataSource.Inherited : column.BusinessObject.Inherited;

                    return StiCloudV2DataBuilderEx.GetLockedCalcImageFromType(column.Type, inherited);
                }
                if (column.DataSource != null)
                {
                    return StiCloudV2DataBuilderEx.GetDataColumnImageFromType(column.Type, !column.DataSource.Inherited);
                }
                if (column.BusinessObject != null)
                {
                    return StiCloudV2DataBuilderEx.GetDataColumnImageFromType(column.Type, !column.BusinessObject.Inherited);
                }
            }
            return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataColumn());
        }

        public static string GetColumnPathFromNode(StiTreeViewItem node, bool useRelationName = false)
        {
            string path = string.Empty;

            if (node.Tag is StiDataColumn)
                path = ((StiDataColumn)node.Tag).Name;

            if (node.Tag is StiDataSource)
                path = ((StiDataSource)node.Tag).Name;

            if (node.Tag is StiBusinessObject)
                path = ((StiBusinessObject)node.Tag).Name;

            string field = StiNameValidator.CorrectName(path);
            do
            {
                if (node == null) break;
                node = node.Parent as StiTreeViewItem;
                if ((node != null) && (node.Tag is StiDataRelation))
                {
                    if (useRelationName)
                        field = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).NameInSource) + "." + field;
                    else
                        field = StiNameValidator.CorrectName(((StiDataRelation)node.Tag).Name) + "." + field;
                }
                if ((node != null) && (node.Tag is StiDataSource))
                {
                    field = StiNameValidator.CorrectName(((StiDataSource)node.Tag).Name) + "." + field;
                    break;
                }
            }
            while ((node != null) && (!(node.Tag is StiBusinessObject)));

            if ((node != null) && (node.Tag is StiBusinessObject))
                field = StiNameValidator.CorrectBusinessObjectName(((StiBusinessObject)node.Tag).GetCorrectFullName()) + "." + field;

            return field;
        }

        public static string GetParameterPathFromNode(StiTreeViewItem node)
        {
            var parameter = node.Tag as StiDataParameter;
            var dataSource = parameter.DataSource;
            var report = dataSource.Dictionary.Report;
            var language = report.ScriptLanguage;

            if (language == StiReportLanguageType.CSharp ||
                language == StiReportLanguageType.JS)
            {
                return $"{StiNameValidator.CorrectName(dataSource.Name)}.Parameters[\"{parameter.Name}\"].ParameterValue";
            }

            return $"{StiNameValidator.CorrectName(dataSource.Name)}.Parameters(\"{parameter.Name}\").ParameterValue";
        }

        public static string GetPropertyInfoPathFromNode(StiTreeViewItem node)
        {
            string path = StiNameValidator.CorrectName(((PropertyInfo)node.Tag).Name);
            do
            {
                node = node.Parent as StiTreeViewItem;
                if (node == null) break;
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


            string field = StiNameValidator.CorrectName(path);
            StiDataRelation rel;
            StiDataBand band;
            do
            {
                node = node.Parent as StiTreeViewItem;
                rel = node.Tag as StiDataRelation;
                if (rel != null)
                {
                    if (useRelationName)
                        field = StiNameValidator.CorrectName(rel.NameInSource) + "." + field;
                    else
                        field = StiNameValidator.CorrectName(rel.Name) + "." + field;
                }

                band = node.Tag as StiDataBand;
            }
            while (band == null);

            field = StiNameValidator.CorrectName(band.Name) + "." + field;
            return field;
        }

        /// <summary>
        /// Builds dataSource node
        /// </summary>
        public void BuildDataSource(Stimulsoft.Report.Dictionary.StiDataSource dataSource,
            ref StiTreeViewItem dataNode, bool includeCalcColumn)
        {
            if (dataSource != null)
            {
                Image smallImage;
                if (dataSource is StiUndefinedDataSource)
                    smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.UndefinedDataSource());
                else if (dataSource.Inherited)
                    smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.LockedDataSource());
                else
                    smallImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource());

                var useAliases = dataSource.Dictionary?.Report?.Designer?.UseAliases;
                var text = dataSource.ToString(StiOptions.Dictionary.ShowOnlyAliasForDataSource && useAliases == true);

                dataNode.Tag = dataSource;
                dataNode.Header = GetNodeContent(text, smallImage);

                CheckDataSource(dataSource, dataNode);
            }
            else
            {
                dataNode = null;
            }
        }

        public bool BuildTreeView(StiReport report, StiTreeView treeView, string columnText)
        {
            treeView.BeginInit();

            var node = new StiTreeViewItem
            {
                Header = GetNodeContent(NoColumn, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close()))
            };

            treeView.Items.Add(node);

            foreach (StiDataSource dataSource in report.DataSources)
            {
                var dataNode = new StiTreeViewItem();
                this.BuildDataSource(dataSource, ref dataNode, false);

                if (dataNode != null && ((CollectionView)dataNode.Items).Count > 0)
                    treeView.Items.Add(dataNode);
            }

            this.BuildBusinessObjects(report.Dictionary.BusinessObjects, treeView.Items, report.Dictionary, false, true);

            treeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewData_Expanded));
            treeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewData_Collapsed));

            bool find = false;
            if (columnText != null && columnText != NoColumn)
            {
                find = StiTreeViewHelper.SelectNode(columnText, treeView.Items, this.designerControl.Report);
            }

            if (!find)
            {
                var firstNode = (StiTreeViewItem)treeView.Items[0];
                firstNode.IsSelected = true;
                firstNode.BringIntoView();
            }

            if (treeView.SelectedItem == null)
            {
                node.IsSelected = true;
                node.BringIntoView();
            }

            treeView.EndInit();

            return find;
        }

        private void TreeViewData_Expanded(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as StiTreeViewItem;
            object tagObj = node.Tag;
            if (tagObj != null)
            {
                if ((tagObj is StiDataSource) ||
                    (tagObj is StiBusinessObject) ||
                    (tagObj is StiDataRelation) ||
                    (tagObj is StiDataColumn) ||
                    (tagObj is PropertyInfo))
                {
                    this.ExpandedDataObject(node, true, true);
                }
            }
        }

        private void TreeViewData_Collapsed(object sender, RoutedEventArgs e)
        {
            var clear = false;
            var node = e.OriginalSource as StiTreeViewItem;
            object tag = node.InternalTag;
            if (tag != null)
            {
                string sTag = tag as string;
                if (sTag != null)
                {
                    if (sTag == "DataSources" || sTag == "BusinessObjects")
                        clear = true;
                }
            }
            else
            {
                tag = node.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation))
                    {
                        clear = true;
                    }
                }
            }

            if (clear)
            {
                node.Items.Clear();
                var emptyItem = new StiEmptyTreeViewItem();
                node.Items.Add(emptyItem);
            }
        }

        public void treeViewSimpleExpanded(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as StiTreeViewItem;
            object tagObj = node.Tag;
            if (tagObj != null)
            {
                if ((tagObj is StiDataSource) ||
                    (tagObj is StiBusinessObject) ||
                    (tagObj is StiDataRelation) ||
                    (tagObj is StiDataColumn) ||
                    (tagObj is PropertyInfo) || (tagObj is StiDataBand))
                {
                    this.ExpandedDataObject(node, true, true);
                }
            }
        }

        public void treeViewSimpleCollapsed(object sender, RoutedEventArgs e)
        {
            var clear = false;
            var node = e.OriginalSource as StiTreeViewItem;
            object tag = node.InternalTag;
            if (tag != null)
            {
                string sTag = tag as string;
                if (sTag != null)
                {
                    if (sTag == "DataSources" || sTag == "BusinessObjects")
                        clear = true;
                }
            }
            else
            {
                tag = node.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation))
                    {
                        clear = true;
                    }
                }
            }

            if (clear)
            {
                node.Items.Clear();
                var emptyItem = new StiEmptyTreeViewItem();
                node.Items.Add(emptyItem);
            }
        }
        #endregion

        #region Constructors
        public StiCloudV2DataBuilderEx()
        {
        }

        public StiCloudV2DataBuilderEx(StiDesignerControl designerControl, 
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
    }
}
#endif
