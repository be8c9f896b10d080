/*
 * Turns quick-button attributes on a report component type into WPF quick-button objects, and
 * fills designer context menus with the fields of a data band's data source or business object.
 * The menu builders add the top level at once and defer deeper levels. A deferred submenu gets one
 * placeholder item whose Tag carries what is needed to fill it, and a SubmenuOpened handler
 * replaces that placeholder the first time the submenu opens. One static StiDataBuilder is shared
 * by the first build and by these later expansions.
 */
extern alias StiReportDesign;
using StiDataBuilder = StiReportDesign::Stimulsoft.Report.Dictionary.StiDataBuilder;
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Dictionary;

namespace ObtaFen.QuickButtons
{
    #region StiWpfQuickButtonHelper
    public static class StiWpfQuickButtonHelper
    {
        #region Methods
        /// <summary>
        /// Returns null when the type itself declares no quick-button attribute; inherited
        /// attributes are not read because the inherit flag is false. Otherwise it returns one
        /// button per attribute in ascending Order, each built with the given designer control.
        /// </summary>
        public static StiWpfQuickButton[] GetQuickButtons(StiDesignerControl designerControl, Type type)
        {
            var attributes = type.GetCustomAttributes(typeof(StiQuickButtonAttribute), false) as StiQuickButtonAttribute[];
            if (attributes == null || attributes.Length == 0) return null;

            var quickButtonsCount = attributes.Length;            
            // Array.Sort is not stable, so attributes with equal Order values may come out in any
            // relative order.
            if (quickButtonsCount > 1) Array.Sort(attributes, new Sorter());
            
            var index = 0;
            var quickButtons = new StiWpfQuickButton[quickButtonsCount];
            foreach (var attribute in attributes)
            {
                // The two namespace replacements must run before the "Sti" replacement. In the
                // other order, the "Sti" inside "Stimulsoft" would be rewritten and the namespace
                // patterns would no longer match. "Sti" is replaced at every place it occurs in
                // the name, not only at the class prefix.
                var quickButtonTypeName = attribute.QuickButtonTypeName.Replace("Stimulsoft.Report.QuickButtons.Design", "{0}")
                    .Replace("Stimulsoft.Report.Design", "{1}")
                    .Replace("Sti", "StiWpf");
                
                // For example, "Stimulsoft.Report.QuickButtons.Design.StiTextQuickButton" becomes
                // "ObtaFen.QuickButtons.StiWpfTextQuickButton". The WPF class
                // must exist under that exact name and take a StiDesignerControl constructor
                // argument.
                var fullName = string.Format(quickButtonTypeName, "ObtaFen.QuickButtons", "ObtaFen");
                quickButtons[index++] = (StiWpfQuickButton)StiActivator.CreateObject(Type.GetType(fullName), new object[] { designerControl});
            }            

            return quickButtons;
        }

        #endregion

        #region Sorter
        /// <summary>
        /// Compares attributes by their Order value so that GetQuickButtons gets them in ascending
        /// order.
        /// </summary>
        private sealed class Sorter : System.Collections.Generic.IComparer<StiQuickButtonAttribute>
        {
            #region IComparer.Compare
            int System.Collections.Generic.IComparer<StiQuickButtonAttribute>.Compare(StiQuickButtonAttribute x, StiQuickButtonAttribute y)
            {
                return x.Order.CompareTo(y.Order);
            }
            #endregion
        }
        #endregion

        #region Delegats
        /// <summary>
        /// Both delegates have the RoutedEventHandler signature, so a caller's handler can be
        /// wrapped and attached to menu item Click events. It is also stored inside placeholder
        /// Tags so that a deferred fill can attach the same handler later.
        /// </summary>
        public delegate void StiSetFieldDelegate(object sender, RoutedEventArgs e);

        public delegate void StiSetBusinessObjectFieldDelegate(object sender, RoutedEventArgs e);
        #endregion

        #region Methods
        /// <summary>
        /// Shared by BuildDataSource and itemExpandChange, so the first build and later on-demand
        /// expansions use the same builder.
        /// </summary>
        private static StiDataBuilder dataBuilder = new StiDataBuilder();

        /// <summary>
        /// Each top-level node becomes an item whose Tag is its TreeNode and whose Click runs
        /// OnSetField. Nodes with children get a relation icon and a submenu; leaves get their
        /// column's icon.
        /// </summary>
        public static void BuildDataSource(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetFieldDelegate OnSetField)
        {
            TreeNodeEx nodes = new TreeNodeEx();
            dataBuilder.BuildDataSource(dataBand.DataSource, ref nodes, true, false);

            dataBuilder.ExpandedNode(nodes, true);
            // A separator is added only when the menu already has items and there is at least one
            // field, so an empty data source adds nothing.
            if (nodes.Nodes.Count > 0 && contextMenu.Items.Count > 0) contextMenu.Items.Add(new StiMenuItemSeparator());

            foreach (TreeNode node in nodes.Nodes)
            {
                var item = new StiMenuItem()
                {
                    Header = node.Text,
                    Tag = node
                };
                item.Click += new RoutedEventHandler(OnSetField);
                contextMenu.Items.Add(item);

                if (node.Nodes.Count > 0)
                    item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation());

                else
                {
                    StiDataColumn column = node.Tag as StiDataColumn;
                    if (column != null) item.Icon = StiCloudDataBuilderEx.GetImagePathFromColumn(column);
                }

                // componentContent is braced, e.g. "{Customers.Name}", so the node path is braced
                // the same way before the compare. Here only top-level leaves are bolded; deeper
                // matches go through SetChecked.
                if (node.Nodes.Count > 0) FillMenuItems(node, item, componentContent, OnSetField);
                else if (GetColumnPathFromNode(node) == componentContent) item.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// Starts from the top parent business object. Each child object that has columns or
        /// children becomes a submenu filled on first open. The top object's columns become items
        /// whose Tag is a dotted path, e.g. object "Customers" with column "Name" gives
        /// "Customers.Name".
        /// </summary>
        public static void BuildBusinessaObject(StiContextMenu contextMenu, StiDataBand dataBand, string componentContent, StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField)
        {
            var businessObject = dataBand.BusinessObject.GetTopParentBusinessObject();
            string textToWrite = businessObject.Name;
            
            foreach (StiBusinessObject businessObject2 in businessObject.BusinessObjects)
            {
                if (businessObject2.Columns.Count > 0 || businessObject2.BusinessObjects.Count > 0)
                {
                    var item2 = new StiMenuItem()
                    {
                        Header = businessObject2.ToString(),
                        Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = businessObject2
                    };
                    contextMenu.Items.Add(item2);

                    if (businessObject.BusinessObjects.Count > 0 || businessObject.Columns.Count > 0)
                    {
                        // The placeholder has no header. Its Tag array holds the path, the child
                        // object and the handler, and businessItemExpandChange reads them back in
                        // that index order.
                        var item = new StiMenuItem
                        {
                            Tag = new object[] { textToWrite + "." + businessObject2.Name, businessObject2, OnSetBusinessObjectField }
                        };
                        item2.Items.Add(item);
                        item2.SubmenuOpened += businessItemExpandChange;
                    }
                }
            }

            foreach (StiDataColumn column in businessObject.Columns)
            {
                var item = new StiMenuItem()
                {
                    Header = column.ToString(),
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataColumn()),
                    Tag = textToWrite + "." + column.Name
                };
                item.Click += new RoutedEventHandler(OnSetBusinessObjectField);
                contextMenu.Items.Add(item);
            }
        }

        /// <summary>
        /// Builds one submenu level, extending textToSet; e.g. "Customers.Orders" with column "Id"
        /// gives the tag "Customers.Orders.Id". Nested objects again get a placeholder, so each
        /// level is built only when it is opened.
        /// </summary>
        private static void FillMenuItems(StiBusinessObject businessObject, StiMenuItem item, string textToSet, StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField)
        {
            foreach (StiBusinessObject businessObject2 in businessObject.BusinessObjects)
            {
                if (businessObject2.Columns.Count > 0 || businessObject2.BusinessObjects.Count > 0)
                {
                    var item2 = new StiMenuItem()
                    {
                        Header = businessObject2.ToString(),
                        Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject()),
                        Tag = businessObject2
                    };
                    item.Items.Add(item2);

                    if (businessObject2.BusinessObjects.Count > 0 || businessObject2.Columns.Count > 0)
                    {
                        var item3 = new StiMenuItem
                        {
                            Tag = new object[] { textToSet + "." + businessObject2.Name, businessObject2, OnSetBusinessObjectField }
                        };
                        item2.Items.Add(item3);
                        item2.SubmenuOpened += businessItemExpandChange;
                    }
                }
            }

            foreach (StiDataColumn column in businessObject.Columns)
            {
                var item2 = new StiMenuItem
                {
                    Header = column.ToString(),
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataColumn()),
                    Tag = textToSet + "." + column.Name
                };
                item2.Click += new RoutedEventHandler(OnSetBusinessObjectField);
                item.Items.Add(item2);
            }
        }

        /// <summary>
        /// A node whose only child is named "Loading" has not been expanded yet. For such a node, a
        /// placeholder carrying componentContent and the handler is added, and itemExpandChange
        /// builds the real children when the submenu opens.
        /// </summary>
        private static void FillMenuItems(TreeNode node, StiMenuItem item, string componentContent, StiSetFieldDelegate OnSetField)
        {
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == "Loading")
            {
                var loadingItem = new StiMenuItem()
                {
                    Tag = new object[] { componentContent, OnSetField},
                    Header = "Loading"
                };
                item.Items.Add(loadingItem);

                item.SubmenuOpened += itemExpandChange;
                return;
            }

            // item.Items[index] is the childItem just added only because item.Items is empty on
            // entry. Callers pass either a new item or one that itemExpandChange has just cleared.
            int index = 0;
            foreach (TreeNode childNode in node.Nodes)
            {
                var childItem = new StiMenuItem()
                {
                    Header = childNode.Text,
                    Tag = childNode
                };
                childItem.Click += new RoutedEventHandler(OnSetField);
                item.Items.Add(childItem);

                if (childNode.Nodes.Count > 0)
                    childItem.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataRelation());

                else
                {
                    StiCalcDataColumn calcColumn = childNode.Tag as StiCalcDataColumn;
                    if (calcColumn != null)
                        childItem.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.CalcColumn());
                    else
                    {
                        StiDataColumn column = childNode.Tag as StiDataColumn;
                        if (column != null) childItem.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataColumn());
                    }
                }

                // A leaf whose braced path equals componentContent is bolded along with all of its
                // parent menu items.
                if (childNode.Nodes.Count > 0) FillMenuItems(childNode, (StiMenuItem)item.Items[index], componentContent, OnSetField);
                else if (GetColumnPathFromNode(childNode) == componentContent) SetChecked((StiMenuItem)item.Items[index]);

                index++;
            }
        }

        /// <summary>
        /// Braces the builder's path, e.g. "Customers.Name" becomes "{Customers.Name}", to match
        /// the braced form of componentContent.
        /// </summary>
        private static string GetColumnPathFromNode(TreeNode treeNode)
        {
            return "{" + StiDataBuilder.GetColumnPathFromNode(treeNode, false, false) + "}";
        }

        /// <summary>
        /// Walks up through the parent items, so the whole path to the current column is bold. The
        /// loop stops at the first parent that is not a StiMenuItem, such as the context menu.
        /// </summary>
        private static void SetChecked(StiMenuItem item)
        {
            item.FontWeight = FontWeights.Bold;
            while (item.Parent is StiMenuItem)
            {
                item = item.Parent as StiMenuItem;
                item.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// The handler unsubscribes first, so the fill happens only once. The check for a single
        /// item with a non-null Tag confirms the placeholder is still present before it is cleared.
        /// </summary>
        private static void businessItemExpandChange(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            item.SubmenuOpened -= businessItemExpandChange;

            if (item.Items.Count == 1 && ((StiMenuItem)item.Items[0]).Tag != null)
            {
                var tag = ((StiMenuItem)item.Items[0]).Tag as object[];
                string textToSet = (string)tag[0];
                StiBusinessObject objectName = tag[1] as StiBusinessObject;
                StiSetBusinessObjectFieldDelegate OnSetBusinessObjectField = tag[2] as StiSetBusinessObjectFieldDelegate;

                item.Items.Clear();
                FillMenuItems(objectName, item, textToSet, OnSetBusinessObjectField);
            }
        }

        /// <summary>
        /// The placeholder's Tag is read before Items.Clear removes it. The shared builder then
        /// expands the node, so FillMenuItems sees its real children instead of the "Loading"
        /// marker.
        /// </summary>
        private static void itemExpandChange(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            item.SubmenuOpened -= itemExpandChange;

            var node = item.Tag as TreeNodeEx;

            if (node != null && node.Tag != null)
            {
                var tag = ((StiMenuItem)item.Items[0]).Tag as object[];
                string textToSet = (string)tag[0];
                StiSetFieldDelegate OnSetField = tag[1] as StiSetFieldDelegate;

                dataBuilder.ExpandedNode(node, true);

                item.Items.Clear();
                FillMenuItems(node, item, textToSet, OnSetField);
            }
        }
        #endregion    
    }
    #endregion
}
