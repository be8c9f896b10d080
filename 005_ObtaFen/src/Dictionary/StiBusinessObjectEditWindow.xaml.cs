/*
 * Edits a business object's category, name, alias and column list in a modal designer window.
 * Column actions change the object's live Columns collection directly, and each one is followed by
 * a full rebuild of the tree. Clones of the columns are taken at construction so the list can be
 * put back if the window is closed without a successful OK. Selecting a tree node sends its Tag to
 * the designer's property grid. That grid is switched out of main mode while the window is open,
 * and the designer stays locked until the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using ObtaFen.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiBusinessObjectEditWindow : StiWindow
    {
        /// <summary>
        /// Lock state returned by designerControl.Lock in the constructor; the same value must be
        /// handed back to Unlock in This_Closed.
        /// </summary>
        private StiPanelsState windowState;
        private StiBusinessObject businessObject;
        /// <summary>
        /// Backup copies of the columns as they were at construction. The tree never shows them;
        /// This_Closed puts them back into the business object unless OK succeeded.
        /// </summary>
        private StiDataColumnsCollection Columns;
        private bool newForm;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Records whether name and alias matched when the name box gained focus, which decides
        /// whether the alias follows later name edits.
        /// </summary>
        private bool isEqualNameAlias;

        public StiBusinessObjectEditWindow(StiDesignerControl designerControl, StiBusinessObject businessObject, bool newForm)
        {
            InitializeComponent();

            // In the XAML designer, setup stops here and every field stays unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            this.newForm = newForm;
            this.businessObject = businessObject;
            // Locks the designer's panels while the window is open; This_Closed releases the lock
            // with the returned state.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            // Takes the property grid out of main mode so column properties can be edited from
            // this window; This_Closed sets it back to true.
            this.designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            DoScaling();
            Localize();

            this.textBoxCategory.Text = businessObject.Category;
            this.textBoxName.Text = businessObject.Name;
            this.textBoxAlias.Text = businessObject.Alias;
            // For a nested business object the category fields are disabled, although OK still
            // writes the unchanged text back.
            if (businessObject.ParentBusinessObject != null)
            {
                this.labelCategory.IsEnabled = false;
                this.textBoxCategory.IsEnabled = false;
            }

            //дальше клонируем колонки
            Columns = new StiDataColumnsCollection();
            // Cloning is what makes cancel work: later edits go to businessObject.Columns, and
            // these independent copies replace them on close.
            foreach (StiDataColumn column in businessObject.Columns)
            {
                Columns.Add(column.Clone() as StiDataColumn);
            }
        }

        /// <summary>
        /// Set to true only after OK passes the name check; This_Closed reads it to decide whether
        /// the column changes are kept.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        public void Localize()
        {
            // A new object uses the menu caption with its "..." removed; an existing object uses
            // the edit caption. Below, "&" accelerator markers and label colons are stripped the
            // same way.
            this.Title = newForm ? StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", string.Empty) : StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectEdit");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelCategory.Text = StiLocalization.Get("PropertyMain", "Category").Replace(":", "");
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            groupBoxColumns.Header = StiLocalization.Get("PropertyMain", "Columns");
            buttonRetrieveColumns.Content = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            buttonGetColumnsFromAssembly.Content = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");

            buttonRetrieveColumns.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns"));
            buttonColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
            buttonCalcColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));
            buttonDelete.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete"));
        }

        /// <summary>
        /// Gives the three icon-only buttons their images.
        /// </summary>
        private void DoScaling()
        {
            this.buttonColumnNew.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewDataColumn());
            this.buttonCalcColumnNew.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.NewCalculatedColumn());
            this.buttonDelete.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
        }

        /// <summary>
        /// Reads a node's display text by checking header children 0, 1 and 2 in order and
        /// returning the first that is a TextBlock. Returns null when the node is null, when its
        /// header is not a StackPanel, or when none of the three is a TextBlock. Delete uses it to
        /// recognise the root node, and assembly import uses it to name new columns.
        /// </summary>
        private static string GetTextNode(StiTreeViewItem node)
        {
            if (node != null)
            {
                var header = node.Header as StackPanel;
                if (header != null)
                {
                    TextBlock text = header.Children[0] as TextBlock;
                    if (text != null)
                    {
                        return text.Text;
                    }

                    text = header.Children[1] as TextBlock;
                    if (text != null)
                    {
                        return text.Text;
                    }

                    text = header.Children[2] as TextBlock;
                    if (text != null) 
                    {
                        return text.Text;
                    }
                }
            }
            return null;
        }

        private void Build()
        {
            // Every call throws away all nodes and the current selection, so callers that want a
            // column selected look it up by tag afterwards.
            this.treeViewColumns.Items.Clear();
            
            // The root node has no Tag, which is how ButtonDelete_Click and the property grid tell
            // it apart from column nodes.
            var columnsNode = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(
                            StiLocalization.Get("PropertyMain", "Columns"),
                            StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ColumnsOrder()))
            };

            this.treeViewColumns.Items.Add(columnsNode);
            columnsNode.IsExpanded = true;
            columnsNode.BeginInit();

            // The tree is built from the live business object columns, never from the backup
            // clones.
            foreach (StiDataColumn column in businessObject.Columns)
            {
                var node = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(
                                column.Name,
                                column is StiCalcDataColumn ? 
                                StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.CalcColumn()) : 
                                StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ColumnsOrder())),
                    Tag = column,
                    IsSelected = true
                };
                columnsNode.Items.Add(node);
                node.IsExpanded = true;
            }

            columnsNode.EndInit();

            // The root is selected as a fallback only if no column node ended up selected.
            if (this.treeViewColumns.SelectedItem == null)
            {
                columnsNode.IsSelected = true;
            }
        }

        /// <summary>
        /// Finds the tag to select after a node is removed: the next sibling's tag if one exists,
        /// otherwise the previous sibling's. With three siblings, removing index 0 gives index 1
        /// and removing index 2 gives index 1. A node with no siblings or no parent returns its own
        /// tag.
        /// </summary>
        private static object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                int index = ((StiTreeViewItem)node.Parent).Items.IndexOf(node);
                if (index < ((StiTreeViewItem)node.Parent).Items.Count - 1)
                {
                    node = ((StiTreeViewItem)node.Parent).Items[index + 1] as StiTreeViewItem;
                }
                else
                {
                    if (index > 0)
                    {
                        node = ((StiTreeViewItem)node.Parent).Items[index - 1] as StiTreeViewItem;
                    }
                }
            }
            return node.Tag;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the setup run only once for this window.
            this.Loaded -= this.This_Loaded;

            // Clears whatever the grid showed before the window opened, so it doesn't remain on
            // screen before Build selects a node.
            designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
            Build();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumns);
            this.textBoxCategory.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            // Cancel, Escape or closing the window leaves ResDialogResult false. The live column
            // list is then replaced by the clones, which undoes adds, deletes, imports and
            // property edits made in the grid.
            if (!this.ResDialogResult)
            {
                businessObject.Columns.Clear();
                foreach (StiDataColumn column in Columns)
                {
                    businessObject.Columns.Add(column);
                }
            }
            // Runs on every close path, so the lock taken in the constructor is always released.
            this.designerControl.Unlock(this.windowState);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape key goes no further; closing this way counts as a
                // cancel.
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
            if (designerControl.Report != null)
            {
                // The report is marked modified before validation, so a rejected empty name still
                // leaves the flag set.
                designerControl.Report.IsModified = true;
            }
            // A name that is empty or only whitespace keeps the window open and returns focus to
            // the name box. A valid name is stored untrimmed.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.textBoxName.Focus();
                return;
            }

            businessObject.Category = this.textBoxCategory.Text;
            businessObject.Name = this.textBoxName.Text;
            businessObject.Alias = this.textBoxAlias.Text;
            this.ResDialogResult = true;
            this.Close();
        }

        private void ButtonColumnNew_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // A new column with default values is added to the live collection, then selected
            // after the rebuild so its properties appear in the grid.
            var newColumn = new StiDataColumn();
            businessObject.Columns.Add(newColumn);
            Build();
            StiTreeViewHelper.SelectNodeByTag(this.treeViewColumns, newColumn);
        }

        private void ButtonCalcColumnNew_Click(object sender, RoutedEventArgs e)
        {
            var newColumn = new StiCalcDataColumn();
            businessObject.Columns.Add(newColumn);
            Build();
            StiTreeViewHelper.SelectNodeByTag(this.treeViewColumns, newColumn);
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation is asked only when something is selected; answering No leaves
            // everything unchanged.
            if (this.treeViewColumns.SelectedItem == null) return;
            MessageBoxResult result = StiMessageBox.Show(designerControl.Parameters.GetRootWindow(),
                StiLocalization.Get("Questions", "qnRemove"),
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The root node is recognised by its null Tag together with text equal to the
                // localized "Columns" caption. Deleting it removes every column.
                if (((StiTreeViewItem)this.treeViewColumns.SelectedItem).Tag == null && GetTextNode(this.treeViewColumns.SelectedItem as StiTreeViewItem) == StiLocalization.Get("PropertyMain", "Columns"))
                {
                    businessObject.Columns.Clear();
                    Build();
                    return;
                }
                if (((StiTreeViewItem)this.treeViewColumns.SelectedItem).Tag is StiDataColumn)
                {
                    businessObject.Columns.Remove(((StiTreeViewItem)this.treeViewColumns.SelectedItem).Tag as StiDataColumn);
                    // The neighbour is found after the column was removed from the collection but
                    // before Build, while the old node is still in the tree. Its tag is then
                    // selected in the new tree.
                    object tag = GetNextNodeTag(this.treeViewColumns.SelectedItem as StiTreeViewItem);
                    Build();
                    StiTreeViewHelper.SelectNodeByTag(this.treeViewColumns, tag);
                }
            }
        }

        private void ButtonRetrieveColumns_Click(object sender, RoutedEventArgs e)
        {
            // The retrieve window gets the business object itself. The tree is rebuilt only when
            // that window returns true.
            var form = new StiRetrieveColumnsWindow(designerControl, businessObject) { Owner = this };
            if (form.ShowDialog() == true)
            {
                Build();
            }
        }

        private void ButtonGetColumnsFromAssembly_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = @"Assembly files (*.exe;*.dll)|*.exe;*.dll";
                dialog.Title = StiLocalization.Get("FormDictionaryDesigner", "OpenAssembly");
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                {
                    System.Reflection.Assembly asm;
                    try
                    {
                        // Any load failure is shown to the user, and the import is abandoned
                        // without changing any column.
                        asm = System.Reflection.Assembly.LoadFrom(dialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        StiWpfExceptionProvider.Show(ex, null, false);
                        return;
                    }
                    var form = new StiSelectPropertiesInAssemblyWindow(designerControl, asm) { Owner = this };
                    if (form.ShowDialog() == true)
                    {
                        List<StiTreeViewItem> items = form.SelectColumns;
                        foreach (StiTreeViewItem item in items)
                        {
                            // Each chosen property becomes a column whose name and alias are both
                            // the node text. Its type is the node Tag when that is a Type,
                            // otherwise null.
                            string text = GetTextNode(item);
                            this.businessObject.Columns.Add(new StiDataColumn(text, text, item.Tag as Type));
                        }
                        Build();
                    }
                }
            }
        }

        /// <summary>
        /// The selected node's Tag goes to the property grid, so the root node shows nothing and a
        /// column node shows that column's properties.
        /// </summary>
        private void TreeViewColumns_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.treeViewColumns.SelectedItem != null)
            {
                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = ((StiTreeViewItem)this.treeViewColumns.SelectedItem).Tag;
            }
            else
            {
                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Example: name "Orders" and alias "Orders" sets the flag; alias "Order list" clears
            // it.
            this.isEqualNameAlias = (this.textBoxName.Text == this.textBoxAlias.Text);
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // If the two matched on focus, the alias copies the edited name. Renaming "Orders" to
            // "Sales" therefore sets the alias to "Sales", while a distinct alias stays as the
            // user typed it.
            if (isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
    }
}
