/*
 * Shows a tree of an assembly's public types grouped by namespace, with a checkable node for each
 * public instance property. The constructor stores the assembly, calls Build to fill the tree,
 * localizes captions and restores the saved window state. Closing the window saves that state
 * again. Each property node keeps its property type in Tag. On OK, ParseNodes walks the whole tree
 * and copies the checked property nodes into SelectColumns.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SL;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SLDesign.ImageCache;
using System.Windows.Threading;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.SLDesign
{
	public partial class StiSelectPropertiesInAssemblyWindow : StiWindow
	{
		/// <summary>
		/// Filled by ParseNodes with StiTreeViewItem nodes, not PropertyInfo objects; each node's
		/// Tag holds a Type.
		/// </summary>
		public System.Collections.ArrayList SelectColumns = new System.Collections.ArrayList();

		#region IStiForm
        private Assembly assembly;
		#endregion

		#region Methods
        /// <summary>
        /// Reads the checkbox that GetCheckedNodeContent puts first in the header panel; a null
        /// IsChecked counts as unchecked.
        /// </summary>
        private bool IsNodeChecked(StiTreeViewItem item)
        {
            StackPanel panel = item.Header as StackPanel;
            if (panel != null && panel.Children.Count > 0 && panel.Children[0] is CheckBox)
            {
                return ((CheckBox)panel.Children[0]).IsChecked.GetValueOrDefault();
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the header is not a panel whose first child is a checkbox.
        /// </summary>
        private void SetNodeChecked(StiTreeViewItem item, bool isChecked)
        {
            StackPanel panel = item.Header as StackPanel;
            if (panel != null && panel.Children.Count > 0 && panel.Children[0] is CheckBox)
            {
                ((CheckBox)panel.Children[0]).IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Children are added in the order checkbox, icon, label; IsNodeChecked and SetNodeChecked
        /// rely on the checkbox being at index 0.
        /// </summary>
        private StackPanel GetCheckedNodeContent(string text, Image image)
        {
            var stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Horizontal;

            var check = new StiCheckBox();
            check.Margin = new Thickness(0, -3, 0, -3);
            stackPanel.Children.Add(check);

            stackPanel.Children.Add(image);

            var textBlock = new TextBlock();
            textBlock.Margin = new Thickness(2, 0, 0, 0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = text;
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }

        public void Build()
        {
            // Clearing first makes a repeated call rebuild the tree instead of appending to it.
            this.treeViewProperties.Items.Clear();

            var hashNamespaces = new System.Collections.StiHashtable();

            Type[] types = this.assembly.GetTypes();
            foreach (var type in types)
            {
                #region Get properties and create nodes
                // Non-public types are skipped, and so are types with no public instance
                // properties, so no empty type nodes appear.
                if (type.IsPublic)
                {
                    PropertyInfo[] properties = type.GetProperties(BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance);

                    if (properties.Length > 0)
                    {
                        // Types in the global namespace report a null Namespace; the empty string
                        // gives them one shared hashtable key and node.
                        string namespaceName = type.Namespace ?? string.Empty;

                        // For two types in namespace "A", the first creates and registers the
                        // namespace node, and the second finds it and adds its type node under it.
                        var nodeNamespace = hashNamespaces[namespaceName] as StiTreeViewItem;
                        if (nodeNamespace == null)
                        {
                            nodeNamespace = new StiTreeViewItem();
                            nodeNamespace.Header = GetCheckedNodeContent(namespaceName, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.DbNamespace));
                            this.treeViewProperties.Items.Add(nodeNamespace);
                            hashNamespaces[namespaceName] = nodeNamespace;
                        }

                        var nodeType = new StiTreeViewItem();
                        nodeType.Header = GetCheckedNodeContent(type.Name, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Class));
                        nodeNamespace.Items.Add(nodeType);

                        foreach (PropertyInfo property in properties)
                        {
                            var node = new StiTreeViewItem();
                            node.Header = GetCheckedNodeContent(property.Name, StiSLDictionaryImageCache.GetImage(StiDictionaryImageId.Column));
                            // A non-null Tag marks a property leaf; namespace and type nodes leave
                            // Tag null, and ParseNodes uses this difference.
                            node.Tag = property.PropertyType;
                            nodeType.Items.Add(node);
                        }
                    }
                }
                #endregion
            }
        }

		public void Localize()
		{
			// Strips the '&' from the localized button texts.
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
			this.Title = StiLocalization.Get("FormTitles", "ConnectionSelectForm");
		}

        DispatcherTimer timer1 = new DispatcherTimer();


        List<StiDataSource> dataSources = new List<StiDataSource>();

        private void ParseNodes(ItemCollection nodes)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                // A checked namespace or type node does not select its children; only checked
                // leaves count, but every level is still visited.
                if (this.IsNodeChecked(node) && node.Tag != null)
                {
                    this.SelectColumns.Add(node);
                }
                if (node.Items.Count > 0)
                {
                    this.ParseNodes(node.Items);
                }
            }
        }

		#endregion

		#region Handlers
		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// SelectColumns is filled before DialogResult is set.
			ParseNodes(this.treeViewProperties.Items);
			this.DialogResult = true;			
		}

		private void btCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes without collecting selections, the same as Cancel.
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void StiWindow_Closed(object sender, EventArgs e)
		{
			// Settings are loaded before the window state is written, so the save writes the
			// stored settings back together with this window's state.
			StiSettings.Load();
			StiWindowHelper.SaveStateWindow(this);
			StiSettings.Save();
		}
		#endregion

		public StiSelectPropertiesInAssemblyWindow(Assembly assembly)
		{
			// InitializeComponent must run first because Build and Focus use treeViewProperties.
			InitializeComponent();
			this.Name = StiWindowHelper.GetName(this);
			this.assembly = assembly;
			this.Build();
			this.treeViewProperties.Focus();

			Localize();
			StiSettings.Load();
			StiWindowHelper.LoadStateWindow(this);
		}
	}
}
