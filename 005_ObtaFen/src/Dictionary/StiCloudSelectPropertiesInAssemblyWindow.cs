/*
 * Shows the public types of one assembly as a checkable tree with three levels: namespace, then
 * type, then property. The caller reads the checked properties from SelectColumns once the dialog
 * returns true. The tree is built once, when the window loads. Checking a node's box also sets the
 * boxes of every node below it to the same value. On OK, a recursive walk collects the
 * property-level nodes that are checked. Only the property-level nodes carry a Tag.
 */
using ObtaFen.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudSelectPropertiesInAssemblyWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private System.Reflection.Assembly assembly;
        #endregion

        #region Properties
        /// <summary>
        /// Filled only by ParseNodes when OK is pressed. Each entry is a property node whose Tag
        /// holds that property's Type. The constructor creates the list, so the list stays null in
        /// design mode.
        /// </summary>
        public System.Collections.Generic.List<StiTreeViewItem> SelectColumns;
        #endregion

        #region Events
        /// <summary>
        /// Raises when this window loaded.
        /// </summary>
        private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribing makes the tree build only once, even if Loaded is raised again.
            this.Loaded -= OnWindowLoaded;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewProperties);
            this.Build();
        }

        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // Marking the key as handled keeps Escape from being processed again after the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collects the checked nodes before DialogResult is set, because setting DialogResult
            // closes the dialog.
            this.ParseNodes(this.treeViewProperties.Items);
            this.DialogResult = true;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the tree from scratch. For example, public types Ns.A with properties X and Y and
        /// Ns.B with property Z give one "Ns" node, holding A (X, Y) and B (Z). Namespace nodes are
        /// added in the order their namespaces first appear.
        /// </summary>
        public void Build()
        {
            try
            {
                this.treeViewProperties.Items.Clear();
                // Maps each namespace string to its tree node, so later types from the same
                // namespace reuse that node.
                var assemblies = new System.Collections.Hashtable();

                // GetTypes may throw if some types cannot be loaded. The catch below then reports
                // the error and sets DialogResult to false.
                var types = assembly.GetTypes();

                foreach (var type in types)
                {
                    // Nested types report IsPublic as false, so only public top-level types are
                    // listed.
                    if (type.IsPublic)
                    {
                        var properties = type.GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public);
                        // A type with no public instance properties gets no node, and neither does
                        // a namespace whose types all lack them.
                        if (properties.Length > 0)
                        {
                            var nameSpace = type.Namespace ?? string.Empty;
                            // A type in the global namespace has a null Namespace, so it is keyed
                            // by an empty string instead, which the Hashtable indexer accepts.
                            var itemNameSpace = assemblies[nameSpace] as StiTreeViewItem;
                            if (itemNameSpace == null)
                            {
                                itemNameSpace = new StiTreeViewItem();
                                itemNameSpace.Header = GetCheckedNodeContent(nameSpace, StiDesignerWpfImages.Dictionary16.Namespace().ToDesignerImage(), itemNameSpace);
                                this.treeViewProperties.Items.Add(itemNameSpace);

                                assemblies[nameSpace] = itemNameSpace;
                            }

                            var item = new StiTreeViewItem();
                            item.Header = GetCheckedNodeContent(type.Name, StiDesignerWpfImages.Dictionary16.Class().ToDesignerImage(), item);
                            itemNameSpace.Items.Add(item);

                            foreach (var property in properties)
                            {
                                var itemProperty = new StiTreeViewItem();
                                itemProperty.Header = GetCheckedNodeContent(property.Name, StiDesignerWpfImages.Panels.Properties().ToDesignerImage(), itemProperty);
                                // Only property nodes get a Tag. ParseNodes relies on this to tell
                                // them apart from namespace and type nodes.
                                itemProperty.Tag = property.PropertyType;
                                item.Items.Add(itemProperty);
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                StiWpfExceptionProvider.Show(e, null, false);
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Depth-first walk over the whole tree. Checked namespace and type nodes have no Tag, so
        /// they are skipped, but their children are still visited.
        /// </summary>
        private void ParseNodes(System.Windows.Controls.ItemCollection nodes)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                if (IsNodeChecked(node) && node.Tag != null)
                {
                    this.SelectColumns.Add(node);
                }

                if (node.Items.Count > 0)
                {
                    this.ParseNodes(node.Items);
                }
            }
        }

        /// <summary>
        /// Works only with headers built by GetCheckedNodeContent, which place the check box first
        /// in a StackPanel. An indeterminate (null) state counts as unchecked.
        /// </summary>
        private static bool IsNodeChecked(StiTreeViewItem item)
        {
            var header = item.Header as System.Windows.Controls.StackPanel;
            if (header != null && header.Children.Count > 0 && header.Children[0] is StiCheckBox)
            {
                return ((StiCheckBox)header.Children[0]).IsChecked.GetValueOrDefault();
            }

            return false;
        }

        /// <summary>
        /// Check state flows only downward: unchecking one property leaves its type and namespace
        /// boxes as they are. The cascade ends because a check box raises no Checked or Unchecked
        /// event when set to the value it already holds.
        /// </summary>
        private static void SetNodeChecked(StiTreeViewItem item, bool isChecked)
        {
            var header = item.Header as System.Windows.Controls.StackPanel;
            if (header != null && header.Children.Count > 0 && header.Children[0] is StiCheckBox)
            {
                ((StiCheckBox)header.Children[0]).IsChecked = isChecked;
            }

            if (item.Items.Count > 0)
            {
                foreach (StiTreeViewItem innerNode in item.Items)
                {
                    SetNodeChecked(innerNode, isChecked);
                }
            }
        }

        /// <summary>
        /// Child order matters: IsNodeChecked and SetNodeChecked expect the check box at index 0.
        /// </summary>
        private static System.Windows.Controls.StackPanel GetCheckedNodeContent(string text, System.Windows.Controls.Image image, StiTreeViewItem item)
        {
            var stackPanel = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };

            var checkBox = new StiCheckBox
            {
                Margin = new System.Windows.Thickness(0, -3, 0, -3),
                Tag = item
            };
            checkBox.Checked += (sender, e) =>
            {
                var check = sender as StiCheckBox;
                var node = check.Tag as StiTreeViewItem;
                if (node != null)
                {
                    SetNodeChecked(node, true);
                }
            };
            checkBox.Unchecked += (sender, e) =>
            {
                var check = sender as StiCheckBox;
                var node = check.Tag as StiTreeViewItem;
                if (node != null)
                {
                    SetNodeChecked(node, false);
                }
            };
            stackPanel.Children.Add(checkBox);

            image.Margin = new System.Windows.Thickness(0, 1, 0, 1);
            stackPanel.Children.Add(image);

            var textBlock = new System.Windows.Controls.TextBlock
            {
                Margin = new System.Windows.Thickness(2, 0, 0, 0),
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Text = text
            };
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }
        #endregion

        #region Localization
        public void Localize()
        { 
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");

            // Any ampersand is removed from the localized button text before it is shown.
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Constructors
        public StiCloudSelectPropertiesInAssemblyWindow(StiDesignerControl designerControl, System.Reflection.Assembly assembly)
        {
            this.InitializeComponent();

            // In the XAML designer, this return skips the fields, the list and localization.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.assembly = assembly;

            this.SelectColumns = new System.Collections.Generic.List<StiTreeViewItem>();
            this.Localize();
        }
        #endregion
    }
}
