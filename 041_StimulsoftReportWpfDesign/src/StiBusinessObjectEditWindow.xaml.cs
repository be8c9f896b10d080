/*
 * A modal WPF editor for one business object: it edits the object's category, name and alias, and
 * edits its column list in a tree with a property grid beside it. Column adds, deletions,
 * retrievals and property edits act on the live businessObject.Columns collection at once. The
 * constructor keeps cloned copies of the original columns, and Cancel or Escape puts those copies
 * back. OK checks that name and alias are not blank, writes the three text fields back and sets
 * DialogResult. Window size and position are loaded in the constructor and saved when the window
 * closes.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using System.Reflection;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;

#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiBusinessObjectEditWindow.xaml
    /// </summary>
    public partial class StiBusinessObjectEditWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Secondary property grid hosted in propertyGridPresenter; it shows the Tag of whichever
        /// tree node is selected.
        /// </summary>
        private StiPropertyGrid properties;

        /// <summary>
        /// Edited in place: column changes are written to its Columns collection immediately,
        /// before OK is pressed.
        /// </summary>
        StiBusinessObject businessObject;
        /// <summary>
        /// Used only to reach the report designer, whose window becomes the owner of the child
        /// dialogs.
        /// </summary>
        StiDictionary dictionary;
        /// <summary>
        /// Clones of the columns taken when the window opens; btCancel_Click copies them back into
        /// businessObject.Columns.
        /// </summary>
        StiDataColumnsCollection Columns;
        /// <summary>
        /// Name as of the last time the name box lost focus; Window_LostFocus compares the alias to
        /// it to decide whether the alias should follow the name.
        /// </summary>
        private string lastName;

        #endregion

        /// <summary>
        /// newForm only changes the title. All other setup is the same for new and existing
        /// objects.
        /// </summary>
        public StiBusinessObjectEditWindow(StiWpfDesignerControl designer, StiDictionary dictionary, StiBusinessObject businessObject, bool newForm)
        {
            InitializeComponent();
            // In the XAML designer no business object or dictionary exists, so setup stops after
            // the markup is built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);
            this.dictionary = dictionary;
            this.businessObject = businessObject;
            this.properties = new StiPropertyGrid(designer) { IsMainPropertyGrid = false };
            this.propertyGridPresenter.Content = this.properties;

            // Pairs with SaveStateWindow in ThisClosed, so the window reopens with its last saved
            // placement.
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);

            if (newForm) this.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew"));

            Localize();
            Build();

            this.tbColumnNew.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataColumn());
            this.tbCalcColumnNew.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewCalculatedColumn());
            this.tbDelete.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove());

            this.textBoxCategory.Text = businessObject.Category;
            this.tbName.Text = businessObject.Name;
            this.tbAlias.Text = businessObject.Alias;
            this.lastName = businessObject.Name;

            // A nested business object (one with a parent) cannot have its category edited, so the
            // label and box are disabled.
            if (businessObject.ParentBusinessObject != null)
            {
                this.labelCategory.IsEnabled = false;
                this.textBoxCategory.IsEnabled = false;
            }

            // The snapshot holds clones, not the same objects. Edits made through the property
            // grid change the live columns, and Cancel can still undo them.
            this.Columns = new StiDataColumnsCollection();
            foreach (StiDataColumn column in businessObject.Columns)
            {
                this.Columns.Add(column.Clone() as StiDataColumn);
            }
        }

        private void Localize()
        {
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category");
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.tbRetrieveColumns.Content = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            this.tbGetColumnsFromAssembly.Content = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");

            this.tbRetrieveColumns.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns"));
            this.tbColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
            this.tbCalcColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));
            this.tbDelete.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete"));
        }

        /// <summary>
        /// Returns the text of the first TextBlock among the first three children of a node's
        /// StackPanel header, or null if the node or header doesn't fit that shape. Header content
        /// is built by StiWpfDataBuilderEx.GetNodeContent, so the icon may come before the label.
        /// </summary>
        private static string GetTextNode(StiTreeViewItem node)
        {
            if (node != null)
            {
                StackPanel panel = node.Header as StackPanel;
                if (panel != null)
                {
                    TextBlock textBlock = panel.Children[0] as TextBlock;
                    if (textBlock != null) return textBlock.Text;

                    textBlock = panel.Children[1] as TextBlock;
                    if (textBlock != null) return textBlock.Text;

                    textBlock = panel.Children[2] as TextBlock;
                    if (textBlock != null) return textBlock.Text;
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the whole tree from businessObject.Columns after any change. It has one root
        /// "Columns" node with a null Tag, and one child per column whose Tag is the StiDataColumn
        /// itself. Callers then select a node by Tag.
        /// </summary>
        private void Build()
        {
            object selectedTag = null;
            if (tvColumns.SelectedItem != null) selectedTag = ((StiTreeViewItem)tvColumns.SelectedItem).Tag;

            tvColumns.Items.Clear();

            StiTreeViewItem node = new StiTreeViewItem();
            node.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Columns"), StiControlsWpfImages.Dictionary.ColumnsOrder());
            tvColumns.Items.Add(node);
            node.IsExpanded = true;

            foreach (StiDataColumn column in businessObject.Columns)
            {
                StiTreeViewItem node2 = new StiTreeViewItem();
                // Calculated columns get their own icon; plain data columns share the root's icon.
                StiScaleImage image = (column is StiCalcDataColumn) ? StiControlsWpfImages.Dictionary.CalcColumn() : StiControlsWpfImages.Dictionary.ColumnsOrder();
                node2.Header = StiWpfDataBuilderEx.GetNodeContent(column.Name, image);
                node2.Tag = column;
                node2.IsSelected = true;

                node.Items.Add(node2);
                node2.IsExpanded = true;
            }

            // If the loop left nothing selected, for example when there are no columns, the root
            // is selected, so the property grid always has a selection.
            if (tvColumns.SelectedItem == null) node.IsSelected = true;
        }

        /// <summary>
        /// Finds which column to select after a deletion. It is called before the tree is rebuilt,
        /// so the old sibling nodes are still there. For siblings A, B, C, deleting B (index 1)
        /// gives C, and deleting C (index 2, the last) gives B. An only child has neither
        /// neighbour, so its own Tag is returned.
        /// </summary>
        private static object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                int index = ((StiTreeViewItem)node.Parent).Items.IndexOf(node);
                if (index < ((StiTreeViewItem)node.Parent).Items.Count - 1)
                    node = ((StiTreeViewItem)node.Parent).Items[index + 1] as StiTreeViewItem;

                else if (index > 0)
                    node = ((StiTreeViewItem)node.Parent).Items[index - 1] as StiTreeViewItem;
            }
            return node.Tag;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The category box gets first focus, even when it is disabled for a nested object.
            this.textBoxCategory.Focus();
        }

        /// <summary>
        /// LostFocus bubbles up from child elements, so OriginalSource tells which box lost focus.
        /// Leaving the name box copies the name into the alias while the alias still matches the previous name.
        /// </summary>
        private void Window_LostFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == this.tbName)
            {
                if (this.tbAlias.Text == this.lastName)
                    this.tbAlias.Text = this.tbName.Text;
                this.lastName = this.tbName.Text;
            }
        }

        /// <summary>
        /// Adds the column to the live collection and rebuilds. It then selects the new node by
        /// reference, so the property grid opens on it for editing.
        /// </summary>
        private void tbColumnNew_Click(object sender, RoutedEventArgs e)
        {
            StiDataColumn newItem = new StiDataColumn();
            this.businessObject.Columns.Add(newItem);
            this.Build();
            StiTreeViewHelper.SelectNodeByTag(this.tvColumns, newItem);
        }

        /// <summary>
        /// Same flow as tbColumnNew_Click, but with a calculated column.
        /// </summary>
        private void tbCalcColumnNew_Click(object sender, RoutedEventArgs e)
        {
            StiCalcDataColumn newItem = new StiCalcDataColumn();
            this.businessObject.Columns.Add(newItem);
            this.Build();
            StiTreeViewHelper.SelectNodeByTag(this.tvColumns, newItem);
        }

        private void tbDelete_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is selected, so there is nothing to remove and no prompt is shown.
            if (this.tvColumns.SelectedItem == null) return;

            if (StiMessageBox.Show(StiLocalization.Get("Questions", "qnRemove"), StiLocalization.Get("FormDictionaryDesigner", "title"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // The root node is recognised by its null Tag and its localized "Columns" caption.
                // Deleting it clears every column.
                if (((StiTreeViewItem)this.tvColumns.SelectedItem).Tag == null && GetTextNode(this.tvColumns.SelectedItem as StiTreeViewItem) == StiLocalization.Get("PropertyMain", "Columns"))
                {
                    this.businessObject.Columns.Clear();
                    Build();
                    return;
                }

                var column = ((StiTreeViewItem)this.tvColumns.SelectedItem).Tag as StiDataColumn;
                if (column != null)
                {
                    this.businessObject.Columns.Remove(column);
                    // The neighbour is found before Build, because Build discards the current
                    // nodes.
                    object nextTag = GetNextNodeTag(this.tvColumns.SelectedItem as StiTreeViewItem);
                    this.Build();
                    StiTreeViewHelper.SelectNodeByTag(this.tvColumns, nextTag);
                }
            }
        }

        private void tbRetrieveColumns_Click(object sender, RoutedEventArgs e)
        {
            StiRetrieveColumnsWindow form = new StiRetrieveColumnsWindow(this.businessObject);
            if (this.dictionary != null && this.dictionary.Report.Designer != null)
            {
                form.Owner = StiWindowHelper.FindWindow(this.dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl);
            }
            // The tree is rebuilt only when the retrieve dialog is confirmed.
            if (form.ShowDialog() == true)
            {
                Build();
            }
        }

        private void tbGetColumnsFromAssembly_Click(object sender, RoutedEventArgs e)
        {
            using (var ofd = new System.Windows.Forms.OpenFileDialog())
            {
                ofd.Filter = "Assembly files (*.exe;*.dll)|*.exe;*.dll";
                ofd.Title = StiLocalization.Get("FormDictionaryDesigner", "OpenAssembly");
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(ofd.FileName))
                {
                    Assembly assembly = null;
                    try
                    {
                        // The assembly is loaded from a byte array rather than from its path, so
                        // the file on disk is not kept open by the load.
                        var bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        assembly = Assembly.Load(bytes);
                    }
                    catch (Exception exception)
                    {
                        StiWpfExceptionProvider.Show(exception, null, false);
                    }

                    var form = new StiSelectPropertiesInAssemblyWindow(assembly);
                    if (this.dictionary != null && this.dictionary.Report != null && this.dictionary.Report.Designer != null)
                    {
                        form.Owner = StiWindowHelper.FindWindow(this.dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl);
                    }
                    // Each node chosen in the selection dialog becomes a plain data column. Its
                    // name and alias are both the node's text, and its type is the node's Tag when
                    // that Tag is a Type, otherwise null.
                    if (form.ShowDialog() == true)
                    {
                        List<StiTreeViewItem> columns = form.SelectColumns;
                        foreach (StiTreeViewItem treeNode in columns)
                        {
                            string name = GetTextNode(treeNode);
                            this.businessObject.Columns.Add(new StiDataColumn(name, name, treeNode.Tag as Type));
                        }
                        Build();
                    }
                }
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window through the Cancel restore.
            if (e.Key == Key.Escape)
            {
                // Marked handled so the key press is not processed further once the window is
                // closing.
                e.Handled = true;
                btCancel_Click(sender, e);
            }
        }

        /// <summary>
        /// Clears the live column list and refills it from the snapshot, undoing every column add,
        /// delete and property edit. Category, name and alias need no restore, because only
        /// btOk_Click writes them back.
        /// </summary>
        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            this.businessObject.Columns.Clear();
            foreach (StiDataColumn column in this.Columns)
            {
                this.businessObject.Columns.Add(column);
            }
            Close();
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // Alias is checked before name, so if both are blank the alias error is the one shown.
            // Whitespace-only values count as blank, but the untrimmed text is what gets stored.
            if (this.tbAlias.Text.Trim().Length == 0)
            {
                this.errorProvider.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.tbAlias.Focus();
                this.errorProvider.Visibility = Visibility.Visible;
                return;
            }

            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.tbName.Focus();
                this.errorProvider.Visibility = Visibility.Visible;
                return;
            }

            this.businessObject.Category = this.textBoxCategory.Text;
            this.businessObject.Name = this.tbName.Text;
            this.businessObject.Alias = this.tbAlias.Text;
            // Setting DialogResult closes the modal window and returns true from ShowDialog. The
            // columns are already in businessObject, so nothing else is copied here.
            DialogResult = true;
        }

        private void tvColumns_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.tvColumns.SelectedItem != null)
            {
                // Selecting the root passes its null Tag, so the grid gets an array holding one
                // null entry.
                this.properties.SelectedObjects = new object[] { ((StiTreeViewItem)this.tvColumns.SelectedItem).Tag };
            }
            else
            {
                this.properties.SelectedObjects = null;
            }
        }

        /// <summary>
        /// Saves window placement for the next LoadStateWindow call in the constructor.
        /// </summary>
        private void ThisClosed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }
    }
}
