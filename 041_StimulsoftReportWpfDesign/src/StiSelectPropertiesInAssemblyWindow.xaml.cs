/*
 * Shows a dialog that lists the public types of one assembly as a check-box tree of namespace,
 * type and property nodes. When OK is pressed, it collects the checked property nodes into
 * SelectColumns. The constructor only stores the assembly and hooks Loaded, and Build fills the
 * tree once the window has loaded. Every node header is a horizontal StackPanel whose first child
 * is the check box, and IsNodeChecked and SetNodeChecked rely on that layout. Checking or
 * unchecking a node gives every node below it the same state, and only property nodes carry a Tag,
 * which ParseNodes uses to tell them apart.
 */
namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiSelectPropertiesInAssemblyWindow.xaml
    /// </summary>
    public partial class StiSelectPropertiesInAssemblyWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Properties
        /// <summary>
        /// Set by the constructor and read only by Build.
        /// </summary>
        private System.Reflection.Assembly assembly;

        /// <summary>
        /// Appended to by ParseNodes on OK; every entry is a property node whose Tag holds that
        /// property's type.
        /// </summary>
        public System.Collections.Generic.List<Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem> SelectColumns = new System.Collections.Generic.List<Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem>();
        #endregion

        #region Methods
        public void Localize()
        {
            // Replace turns the & access-key marker in the localized text into the underscore that
            // WPF uses for access keys.
            this.buttonOk.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");
        }

        /// <summary>
        /// Returns false when the header is not a StackPanel or its first child is not a check box;
        /// a null (indeterminate) check state also counts as unchecked.
        /// </summary>
        private static bool IsNodeChecked(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
        {
            var sp = item.Header as System.Windows.Controls.StackPanel;
            if (sp != null)
            {
                if (sp.Children.Count > 0 && sp.Children[0] is Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)
                {
                    Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBox = sp.Children[0] as Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
                    return checkBox.IsChecked == true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets this node's box if it has one, then recurses, so every descendant takes the same
        /// state even below nodes whose header has no check box.
        /// </summary>
        private static void SetNodeChecked(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item, bool isChecked)
        {
            var sp = item.Header as System.Windows.Controls.StackPanel;
            if (sp != null)
            {
                if (sp.Children.Count > 0 && sp.Children[0] is Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox)
                {
                    Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox checkBox = sp.Children[0] as Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
                    checkBox.IsChecked = isChecked;
                }
            }

            if (item.Items.Count > 0)
            {
                foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item2 in item.Items)
                {
                    SetNodeChecked(item2, isChecked);
                }
            }
        }

        /// <summary>
        /// Builds a header of check box, icon, then text; the check box must stay first for
        /// IsNodeChecked and SetNodeChecked to find it.
        /// </summary>
        private static System.Windows.Controls.StackPanel GetCheckedNodeContent(string text, Stimulsoft.Base.StiScaleImage scaleImage, Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
        {
            System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };

            Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cb = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox();
            cb.Margin = new System.Windows.Thickness(0, -3, 0, -3);
            // The Tag points back at the node this header belongs to, so the handlers can cascade
            // from it; the variable called parent in them is that same node.
            cb.Tag = item;
            // Checking a node pushes true to its whole subtree; WPF raises Checked only on an
            // actual change, so boxes that are already checked raise nothing.
            cb.Checked += delegate (object sender, System.Windows.RoutedEventArgs e)
            {
                Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cb2 = sender as Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
                Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem parent = cb2.Tag as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                if (parent != null) SetNodeChecked(parent, true);
            };
            cb.Unchecked += delegate (object sender, System.Windows.RoutedEventArgs e)
            {
                Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cb2 = sender as Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
                Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem parent = cb2.Tag as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                if (parent != null) SetNodeChecked(parent, false);
            };
            sp.Children.Add(cb);
            sp.Children.Add(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(scaleImage));

            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Margin = new System.Windows.Thickness(2, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Text = text;
            sp.Children.Add(textBlock);
            return sp;
        }

        public void Build()
        {
            try
            {
                // Clearing first means a repeated call rebuilds the tree instead of adding
                // duplicates; the namespace map below is local, so each call starts empty.
                this.treeViewProperties.Items.Clear();

                // Maps each namespace to its node, so types from the same namespace share one
                // top-level node. The global namespace has a null name, so it is keyed by an empty
                // string, which the Hashtable accepts.
                var itemsHeler = new System.Collections.Hashtable();

                // GetTypes can throw, for example when some types fail to load; any exception here
                // ends in the catch below.
                System.Type[] types = assembly.GetTypes();
                foreach (System.Type type in types)
                {
                    // Only public top-level types pass; IsPublic is false for nested types, even
                    // public ones.
                    if (type.IsPublic)
                    {
                        System.Reflection.PropertyInfo[] propertys = type.GetProperties(
                            System.Reflection.BindingFlags.Instance |
                            System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.GetProperty);

                        // Types with no public instance properties get no node, so a namespace
                        // node appears only when at least one of its types qualifies.
                        if (propertys.Length > 0)
                        {
                            var _namespace = type.Namespace ?? string.Empty;
                            // Example: types A.B.X and A.B.Y both find or create the single node
                            // keyed "A.B", and each adds its own type node under it.
                            var tnode = itemsHeler[_namespace] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                            if (tnode == null)
                            {
                                tnode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                                tnode.Header = GetCheckedNodeContent(_namespace, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Namespace(), tnode);

                                this.treeViewProperties.Items.Add(tnode);
                                itemsHeler[_namespace] = tnode;
                            }

                            var typeNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                            typeNode.Header = GetCheckedNodeContent(type.Name, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Class(), typeNode);
                            tnode.Items.Add(typeNode);

                            foreach (System.Reflection.PropertyInfo property in propertys)
                            {
                                var propertyNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                                propertyNode.Header = GetCheckedNodeContent(property.Name, Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Actions.Properties(), propertyNode);
                                // Only property nodes get a Tag; ParseNodes relies on this to skip
                                // checked namespace and type nodes.
                                propertyNode.Tag = property.PropertyType;
                                typeNode.Items.Add(propertyNode);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure shows the error and closes the window without DialogResult being set
                // to true.
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
                this.Close();
            }
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unhooking first keeps Build to one run even if Loaded fires again for this window.
            this.Loaded -= this.OnLoaded;
            this.Build();
        }

        private void ParseNodes(System.Windows.Controls.ItemCollection nodes)
        {
            // Walks the whole tree depth-first; children are visited whether or not their parent
            // is checked.
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem node in nodes)
            {
                // A checked node is collected only if it has a Tag, which in this tree means a
                // property node.
                if (IsNodeChecked(node) && (node.Tag != null)) this.SelectColumns.Add(node);
                if (node.Items.Count > 0) this.ParseNodes(node.Items);
            }
        }

        private void buttonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, so ParseNodes has to run
            // before it.
            this.ParseNodes(this.treeViewProperties.Items);
            this.DialogResult = true;
        }
        #endregion
        public StiSelectPropertiesInAssemblyWindow(System.Reflection.Assembly assembly)
        {
            this.InitializeComponent();

            // Inside the XAML designer the constructor stops after InitializeComponent, so nothing
            // that needs a real assembly runs.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewProperties);

            this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);
            this.assembly = assembly;
            this.treeViewProperties.Focus();
            this.Localize();

            // Build is deferred to Loaded instead of running in the constructor.
            this.Loaded += this.OnLoaded;
        }
    }
}
