using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The data menus of the quick buttons: the columns of a data band's data source (relations as submenus, the tree
    /// node of each column in its item's Tag) and the columns of its business object (the column's path in the Tag).
    /// The item of the column the component shows is bold.
    /// </summary>
    public static class StiWpfQuickButtonHelper
    {
        private static readonly StiDataBuilder dataBuilder = new StiDataBuilder();

        private static void FillItems(ItemsControl parent, TreeNodeCollection nodes, string componentContent, StiSetFieldDelegate onSetField)
        {
            foreach (TreeNode node in nodes)
            {
                var item = new StiMenuItem { Header = node.Text, Tag = node };
                parent.Items.Add(item);

                if (node.Nodes.Count > 0)
                {
                    item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation());
                    dataBuilder.ExpandedNode(node as TreeNodeEx, true);
                    FillItems(item, node.Nodes, componentContent, onSetField);
                }
                else
                {
                    item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataColumn());
                    item.Click += new RoutedEventHandler(onSetField);
                    if ("{" + StiDataBuilder.GetColumnPathFromNode(node) + "}" == componentContent) item.FontWeight = FontWeights.Bold;
                }
            }
        }

        public static void BuildDataSource(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetFieldDelegate onSetField)
        {
            var nodes = new TreeNodeEx();
            dataBuilder.BuildDataSource(dataBand.DataSource, ref nodes, true, false);
            dataBuilder.ExpandedNode(nodes, true);

            if (nodes.Nodes.Count > 0 && contextMenu.Items.Count > 0) contextMenu.Items.Add(new Separator());
            FillItems(contextMenu, nodes.Nodes, componentContent, onSetField);
        }

        private static void FillBusinessObject(ItemsControl parent, StiBusinessObject businessObject, string path, StiSetBusinessObjectFieldDelegate onSetField)
        {
            foreach (StiBusinessObject child in businessObject.BusinessObjects)
            {
                var item = new StiMenuItem { Header = child.ToString(), Tag = child };
                item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject());
                parent.Items.Add(item);
                FillBusinessObject(item, child, path + "." + child.Name, onSetField);
            }

            foreach (StiDataColumn column in businessObject.Columns)
            {
                var item = new StiMenuItem { Header = column.ToString(), Tag = path + "." + column.Name };
                item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataColumn());
                item.Click += new RoutedEventHandler(onSetField);
                parent.Items.Add(item);
            }
        }

        public static void BuildBusinessaObject(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetBusinessObjectFieldDelegate onSetBusinessObjectField)
        {
            var businessObject = dataBand.BusinessObject?.GetTopParentBusinessObject();
            if (businessObject != null)
                FillBusinessObject(contextMenu, businessObject, businessObject.Name, onSetBusinessObjectField);
        }
    }
}
