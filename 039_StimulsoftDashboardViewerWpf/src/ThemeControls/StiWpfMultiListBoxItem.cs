/*
 * A list box item with a three-state check that wraps either a combo box item or a list box item
 * as its content. When IsChecked changes, the callback copies the state into a wrapped
 * StiListBoxItem. It then walks up the logical parents to notify any enclosing StiWpfListBox and
 * StiWpfMultiListBox. Label and Value are copied from the wrapped item once, at construction.
 */
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.ListBox;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Components.ListBox;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiWpfMultiListBoxItem : ListBoxItem
    {
        #region Properties

        /// <summary>
        /// Collapsed by default; this class only stores the value.
        /// </summary>
        public static readonly DependencyProperty ShowSeparatorProperty = 
            DependencyProperty.Register("ShowSeparator", typeof(Visibility), typeof(StiWpfMultiListBoxItem), new PropertyMetadata(Visibility.Collapsed));

        public Visibility ShowSeparator
        {
            get
            {
                return (Visibility)GetValue(ShowSeparatorProperty);
            }
            set
            {
                SetValue(ShowSeparatorProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false; WPF calls IsCheckedChanged only when the effective value actually
        /// changes.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(StiWpfMultiListBoxItem),
            new PropertyMetadata(false, IsCheckedChanged));

        public bool? IsChecked
        {
            get
            {
                return (bool?)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        private static void IsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var node = (StiWpfMultiListBoxItem)d;

            if (node.Content is StiListBoxItem legacyItem)
            {
                // The indeterminate null is stored as false on the wrapped item; a wrapped
                // StiComboBoxItem gets no copy.
                legacyItem.Checked = node.IsChecked ?? false;
            }

            // The enclosing StiWpfListBox or StiWpfMultiListBox, whichever hosts the item, is
            // notified.
            var checkedBox = node.GetListBox<StiWpfListBox>();
            checkedBox?.InvokeCheckedChanged(node);
            // The two searches run independently, so an item inside both kinds of list box
            // notifies each.
            node.GetListBox<StiWpfMultiListBox>()?.InvokeCheckedChanged(node);
        }

        public string Label { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// A plain property, not linked to IsChecked or to the wrapped item's Checked.
        /// </summary>
        public bool Checked { get; set; }

        #endregion

        #region Methods

        private T GetListBox<T>() where T : ListBox
        {
            // Follows FrameworkElement.Parent, the logical parent, and stops with null at the
            // first parent that is not a FrameworkElement.
            var parent = this.Parent as FrameworkElement;
            while (true)
            {
                if (parent == null)
                    return null;

                var treeView = parent as T;
                if (treeView != null)
                    return treeView;

                parent = parent.Parent as FrameworkElement;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A null item throws when Label is read; later changes to the item's Label or Value are
        /// not reflected here.
        /// </summary>
        public StiWpfMultiListBoxItem(StiComboBoxItem item)
        {
            Content = item;
            this.Label = item.Label;
            this.Value = item.Value;
        }

        public StiWpfMultiListBoxItem(StiListBoxItem item)
        {
            Content = item;
            this.Label = item.Label;
            this.Value = item.Value;
        }

        #endregion
    }
}
