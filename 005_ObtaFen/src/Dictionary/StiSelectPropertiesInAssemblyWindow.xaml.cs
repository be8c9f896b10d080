/*
 * Lets the user pick public properties from a loaded assembly in a checkable tree grouped by
 * namespace, then type, then property. On first load, Build walks the assembly's types. It adds a
 * node for each public type that has public instance properties, places that node under a
 * namespace node shared by all such types in the namespace, and gives it one child node per
 * property. Checking or unchecking any node's checkbox cascades the same state down its whole
 * subtree. When OK is pressed, ParseNodes gathers every checked property node into SelectColumns
 * before DialogResult is set to true; Cancel or Escape just closes the window.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiSelectPropertiesInAssemblyWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private Assembly assembly;
        #endregion

        #region Fields
        /// <summary>
        /// Created empty in the constructor and filled only by the OK handler; each entry is a tree
        /// node whose Tag holds a property's Type.
        /// </summary>
        public List<StiTreeViewItem> SelectColumns;
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Reads the checkbox that GetCheckedNodeContent puts first in the header panel; a header
        /// of any other shape, or a checkbox whose IsChecked is null, counts as unchecked.
        /// </summary>
        private static bool IsNodeChecked(StiTreeViewItem item)
        {
            var container = item.Header as StackPanel;
            if (container != null && container.Children.Count > 0 && container.Children[0] is StiCheckBox)
            {
                return ((StiCheckBox)container.Children[0]).IsChecked.GetValueOrDefault();
            }
            return false;
        }

        /// <summary>
        /// Sets the header checkbox, then recurses into every child, so the node and all its
        /// descendants end in the same state.
        /// </summary>
        private static void SetNodeChecked(StiTreeViewItem item, bool isChecked)
        {
            var container = item.Header as StackPanel;
            if (container != null && container.Children.Count > 0 && container.Children[0] is StiCheckBox)
            {
                ((StiCheckBox)container.Children[0]).IsChecked = isChecked;
            }
            if (item.Items.Count > 0)
            {
                foreach (StiTreeViewItem nodeItem in item.Items)
                {
                    SetNodeChecked(nodeItem, isChecked);
                }
            }
        }

        /// <summary>
        /// Builds a header row of checkbox, icon and label. The checkbox Tag points back to the
        /// owning tree item so its handlers know which subtree to cascade over. The checkbox must
        /// stay the first child because IsNodeChecked and SetNodeChecked look only there.
        /// </summary>
        private static StackPanel GetCheckedNodeContent(string text, Image image, StiTreeViewItem item)
        {
            var pnHeader = new StackPanel();
            pnHeader.Orientation = Orientation.Horizontal;

            var checkbox = new StiCheckBox();
            checkbox.Margin = new Thickness(0, -3, 0, -3);
            checkbox.Tag = item;
            checkbox.Checked += (sender, e) =>
            {
                var iconContainer = sender as StiCheckBox;
                var viewItem = iconContainer.Tag as StiTreeViewItem;
                if (viewItem != null)
                {
                    SetNodeChecked(viewItem, true);
                }
            };
            checkbox.Unchecked += (sender, e) =>
            {
                var checkBox = sender as StiCheckBox;
                var item = checkBox.Tag as StiTreeViewItem;
                if (item != null)
                {
                    SetNodeChecked(item, false);
                }
            };
            pnHeader.Children.Add(checkbox);

            image.Margin = new Thickness(0.0, 1.0, 0.0, 1.0);
            pnHeader.Children.Add(image);
            var lbl = new TextBlock
            {
                Margin = new Thickness(2, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = text
            };
            pnHeader.Children.Add(lbl);

            return pnHeader;
        }

        /// <summary>
        /// Clears and rebuilds the whole tree on each call. Any exception, such as a failure
        /// loading the assembly's types, is shown to the user and DialogResult is set to false.
        /// </summary>
        public void Build()
        {
            try
            {
                this.treeViewProperties.Items.Clear();
                var hashtable = new Hashtable();
                var types = this.assembly.GetTypes();
                foreach (var type in types)
                {
                    // A namespace node is made only when a qualifying type is found in it, so no
                    // empty namespace nodes appear; an assembly with no such type yields an empty
                    // tree.
                    if (type.IsPublic && type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty).Length > 0)
                    {
                        // A type in the global namespace has a null name; an empty string stands in
                        // for it as the key and the label.
                        var tn = type.Namespace ?? string.Empty;
                        // A missing key returns null from the hashtable, which is the cue to
                        // create and register the namespace node.
                        var node = hashtable[tn] as StiTreeViewItem;
                        if (node == null)
                        {
                            node = new StiTreeViewItem();
                            node.Header = StiSelectPropertiesInAssemblyWindow.GetCheckedNodeContent(tn, StiControlsWpfImages.Dictionary.Namespace().ToImage(), node);
                            this.treeViewProperties.Items.Add(node);
                            hashtable[tn] = node;
                        }
                        var nodeType = new StiTreeViewItem();
                        nodeType.Header = StiSelectPropertiesInAssemblyWindow.GetCheckedNodeContent(type.Name, StiControlsWpfImages.Dictionary.Class().ToImage(), nodeType);
                        node.Items.Add(nodeType);
                        var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                        foreach (var property in properties)
                        {
                            var nodeProperty = new StiTreeViewItem();
                            nodeProperty.Header = StiSelectPropertiesInAssemblyWindow.GetCheckedNodeContent(property.Name,
                                StiDesignerWpfImages.Actions.Properties().ToImage(),
                                nodeProperty);
                            // Only property nodes get a Tag, which is how ParseNodes tells them
                            // apart from namespace and type nodes.
                            nodeProperty.Tag = property.PropertyType;
                            nodeType.Items.Add(nodeProperty);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                StiWpfExceptionProvider.Show(exception, null, false);
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Walks depth-first, parents before children. Unchecked parents are still descended into,
        /// so a property checked on its own is still collected.
        /// </summary>
        private void ParseNodes(ItemCollection nodes)
        {
            foreach (StiTreeViewItem viewItem in nodes)
            {
                if (IsNodeChecked(viewItem) && viewItem.Tag != null)
                {
                    this.SelectColumns.Add(viewItem);
                }
                if (viewItem.Items.Count > 0)
                {
                    ParseNodes(viewItem.Items);
                }
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes the tree build only once, even if Loaded fires again.
            Loaded -= This_Loaded;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewProperties);
            this.Build();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The selection is gathered before DialogResult is set, because setting it closes the
            // dialog.
            this.ParseNodes(this.treeViewProperties.Items);
            this.DialogResult = true;
        }
        #endregion

        #region Constructors
        public StiSelectPropertiesInAssemblyWindow(StiDesignerControl designerControl, Assembly assembly)
        {
            this.InitializeComponent();

            // In the designer the constructor stops after InitializeComponent, so no icon, fields
            // or localized text are set.
            if (DesignerProperties.GetIsInDesignMode(this) == true)
                return;

            this.Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.assembly = assembly;
            this.SelectColumns = new List<StiTreeViewItem>();
            this.Localize();
        }
        #endregion
    }
}
