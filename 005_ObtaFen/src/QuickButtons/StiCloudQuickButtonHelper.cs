extern alias StiReportDesign;
using Stimulsoft.Base;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;


#if !CLOUD
#endif

namespace ObtaFen.QuickButtons
{
    public static class StiCloudQuickButtonHelper
    {
        public static StiCloudQuickButton[] GetQuickButtons(StiDesignerControl designerControl, Type type)
        {
            var attributes = type.GetCustomAttributes(typeof(StiQuickButtonAttribute), false) as StiQuickButtonAttribute[];
            if (attributes == null || attributes.Length == 0) return null;

            int count = attributes.Length;

            if (count > 1)
            {
                Array.Sort(attributes, new Sorter());
            }

            int index = 0;
            var result = new StiCloudQuickButton[count];
            while (index < count)
            {
                var attribute = attributes[index];
                string typeName = attribute.QuickButtonTypeName.Replace("Stimulsoft.Report.QuickButtons.Design", "{0}").Replace("Stimulsoft.Report.Design", "{1}").Replace("Sti", "StiCloud");
                typeName = string.Format(typeName, "ObtaFen.QuickButtons", "ObtaFen");

                result[index++] = (StiCloudQuickButton)StiActivator.CreateObject(
                    Type.GetType(typeName), 
                    new object[] { designerControl });
            }

            return result;
        }

        private sealed class Sorter : IComparer<StiQuickButtonAttribute>
        {
            int IComparer<StiQuickButtonAttribute>.Compare(StiQuickButtonAttribute x, StiQuickButtonAttribute y)
            {
                return x.Order.CompareTo(y.Order);
            }
        }

        public delegate void StiSetFieldDelegate(object sender, RoutedEventArgs e);
        public delegate void StiSetBusinessObjectFieldDelegate(object sender, RoutedEventArgs e);

        private static StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder dataBuilder = new StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder();

        public static void BuildDataSource(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetFieldDelegate OnSetField)
        {
            TreeNodeEx node = new TreeNodeEx();
            dataBuilder.BuildDataSource(dataBand.DataSource, ref node, true);
            dataBuilder.ExpandedNode(node, true);
            if (node.Nodes.Count > 0 && contextMenu.Items.Count > 0) contextMenu.Items.Add(new StiMenuItemSeparator());

            foreach (TreeNode treeNode in node.Nodes)
            {
                StiMenuItem fieldItem = new StiMenuItem { Header = treeNode.Text, Tag = treeNode };
                StiMenuItem itemRoute = fieldItem;
                itemRoute.Click += OnSetField.Invoke;
                contextMenu.Items.Add(itemRoute);

                if (treeNode.Nodes.Count > 0)
                    itemRoute.Icon = StiDesignerWpfImages.Dictionary16.Relation().ToDesignerImage();
                else if (treeNode.Tag is StiDataColumn)
                    itemRoute.Icon = StiCloudDataBuilderEx.GetImagePathFromColumn((StiDataColumn)treeNode.Tag);

                if (treeNode.Nodes.Count > 0)
                    FillMenuItems(treeNode, itemRoute, componentContent, OnSetField);
                else if (GetColumnPathFromNode(treeNode) == componentContent)
                    itemRoute.FontWeight = FontWeights.Bold;
            }
        }

        public static void BuildBusinessaObject(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField)
        {
            StiBusinessObject dataSource = dataBand.BusinessObject.GetTopParentBusinessObject();

            string prefixToSet = dataSource.Name;
            foreach (StiBusinessObject businessObject in dataSource.BusinessObjects)
            {
                if (businessObject.Columns.Count > 0 || businessObject.BusinessObjects.Count > 0)
                {
                    StiMenuItem businessObjectItem = new StiMenuItem();
                    businessObjectItem.Header = businessObject.ToString();
                    businessObjectItem.Icon = StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage();

                    businessObjectItem.Tag = businessObject;
                    StiMenuItem itemRoute = businessObjectItem;
                    contextMenu.Items.Add(itemRoute);

                    if (dataSource.BusinessObjects.Count > 0 || dataSource.Columns.Count > 0)
                    {
                        StiMenuItem emptyItem = new StiMenuItem();
                        emptyItem.Tag = new object[] { prefixToSet + "." + businessObject.Name, businessObject, OnSetBusinessObjectField };
                        itemRoute.Items.Add(emptyItem);
                        itemRoute.SubmenuOpened += new RoutedEventHandler(businessItemExpandChange);
                    }
                }
            }
            foreach (StiDataColumn column in dataSource.Columns)
            {
                StiMenuItem columnItem = new StiMenuItem();
                columnItem.Header = column.ToString();
                columnItem.Icon = StiDesignerWpfImages.Dictionary16.DataColumn().ToDesignerImage();
                columnItem.Tag = prefixToSet + "." + column.Name;

                StiMenuItem itemRoute = columnItem;
                itemRoute.Click += OnSetBusinessObjectField.Invoke;
                contextMenu.Items.Add(itemRoute);
            }
        }

        private static void FillMenuItems(StiBusinessObject businessObject, StiMenuItem item, string textToSet, StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField)
        {
            foreach (StiBusinessObject childBusinessObject in businessObject.BusinessObjects)
            {
                if (childBusinessObject.Columns.Count > 0 || childBusinessObject.BusinessObjects.Count > 0)
                {
                    StiMenuItem childBusinessObjectItem = new StiMenuItem();
                    childBusinessObjectItem.Header = childBusinessObject.ToString();
                    childBusinessObjectItem.Icon = StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage();
                    childBusinessObjectItem.Tag = childBusinessObject;
                    StiMenuItem childBusinessObjectItemRoute = childBusinessObjectItem;
                    item.Items.Add(childBusinessObjectItemRoute);

                    if (childBusinessObject.BusinessObjects.Count > 0 || childBusinessObject.Columns.Count > 0)
                    {
                        StiMenuItem emptyItem = new StiMenuItem();
                        emptyItem.Tag = new object[] { textToSet + "." + childBusinessObject.Name, childBusinessObject, OnSetBusinessObjectField };
                        childBusinessObjectItemRoute.Items.Add(emptyItem);
                        childBusinessObjectItemRoute.SubmenuOpened += new RoutedEventHandler(businessItemExpandChange);
                    }
                }
            }
            foreach (StiDataColumn column in businessObject.Columns)
            {
                StiMenuItem columnItem = new StiMenuItem();
                columnItem.Header = column.ToString();
                columnItem.Icon = StiDesignerWpfImages.Dictionary16.DataColumn().ToDesignerImage();
                columnItem.Tag = textToSet + "." + column.Name;

                StiMenuItem columnItemRoute = columnItem;
                columnItemRoute.Click += OnSetBusinessObjectField.Invoke;
                item.Items.Add(columnItemRoute);
            }
        }

        private static void FillMenuItems(TreeNode node, StiMenuItem item, string componentContent, StiSetFieldDelegate OnSetField)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
            {
                StiMenuItem loadingItem = new StiMenuItem();
                loadingItem.Tag = new object[] { componentContent, OnSetField };
                loadingItem.Header = "Loading";
                StiMenuItem loadingItemRoute = loadingItem;
                item.Items.Add(loadingItemRoute);
                item.SubmenuOpened += new RoutedEventHandler(itemExpandChange);
            }
            else
            {
                int index = 0;
                foreach (TreeNode treeNode in node.Nodes)
                {
                    StiMenuItem fieldItem = new StiMenuItem { Header = treeNode.Text, Tag = treeNode };
                    StiMenuItem itemRoute = fieldItem;
                    itemRoute.Click += OnSetField.Invoke;
                    item.Items.Add(itemRoute);

                    if (treeNode.Nodes.Count > 0)
                        itemRoute.Icon = StiDesignerWpfImages.Dictionary16.Relation().ToDesignerImage();
                    else if (treeNode.Tag is StiCalcDataColumn)
                        itemRoute.Icon = StiDesignerWpfImages.Dictionary16.CalcColumn().ToDesignerImage();
                    else if (treeNode.Tag is StiDataColumn)
                        itemRoute.Icon = StiDesignerWpfImages.Dictionary16.DataColumn().ToDesignerImage();

                    if (treeNode.Nodes.Count > 0)
                        FillMenuItems(treeNode, (StiMenuItem)item.Items[index], componentContent, OnSetField);
                    else if (GetColumnPathFromNode(treeNode) == componentContent)
                        SetChecked((StiMenuItem)item.Items[index]);

                    index++;
                }
            }
        }
                
        private static string GetColumnPathFromNode(TreeNode treeNode)
        {
            return $"{{{(StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(treeNode, false, false))}}}";
        }

        private static void SetChecked(StiMenuItem item)
        {
            item.FontWeight = FontWeights.Bold;
            while (item.Parent is StiMenuItem)
            {
                item = item.Parent as StiMenuItem;
                item.FontWeight = FontWeights.Bold;
            }
        }

        private static void businessItemExpandChange(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            item.SubmenuOpened -= businessItemExpandChange;
            if (item.Items.Count == 1 && ((StiMenuItem)item.Items[0]).Tag != null)
            {
                object[] tag = ((StiMenuItem)item.Items[0]).Tag as object[];
                string textToSet = (string)tag[0];
                StiBusinessObject businessObject = tag[1] as StiBusinessObject;
                StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField = tag[2] as StiSetBusinessObjectFieldDelegate;
                item.Items.Clear();
                FillMenuItems(businessObject, item, textToSet, OnSetBusinessObjectField);
            }
        }

        private static void itemExpandChange(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            item.SubmenuOpened -= itemExpandChange;

            if (item.Tag is TreeNodeEx node && node.Tag != null)
            {
                object[] tag = ((StiMenuItem)item.Items[0]).Tag as object[];
                string componentContent = (string)tag[0];
                StiSetFieldDelegate OnSetField = tag[1] as StiSetFieldDelegate;
                dataBuilder.ExpandedNode(node, true);
                item.Items.Clear();
                FillMenuItems(node, item, componentContent, OnSetField);
            }
        }
    }
}
