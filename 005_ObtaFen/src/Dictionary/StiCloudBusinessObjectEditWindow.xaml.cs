/*
 * Provides a designer dialog for editing a business object's category, name, alias and column
 * list. The constructor locks the designer's panels and keeps clones of the starting columns.
 * Every column action then changes businessObject.Columns directly and rebuilds the tree.
 * Selecting a tree node shows its column in the designer's property grid. OK copies the text
 * fields back and closes the window. On close, the cloned columns are put back unless OK was
 * accepted, and the designer is unlocked with the state saved at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf;
using SForms = System.Windows.Forms;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudBusinessObjectEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Returned by designerControl.Lock in the constructor and handed back to Unlock in
        /// This_Closed, so the two calls always pair up.
        /// </summary>
        private StiPanelsState windowState;
        private StiBusinessObject businessObject;
        /// <summary>
        /// Holds clones of the incoming columns taken at construction. Every edit in this window
        /// goes straight to businessObject.Columns, and this copy is put back when the window
        /// closes without OK.
        /// </summary>
        private StiDataColumnsCollection Columns;
        private bool newForm = false;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Records, when the name box gains focus, whether the alias equals the name. Example: name
        /// "Orders" and alias "Orders", renamed to "Sales", gives alias "Sales". With alias "Ord",
        /// the alias is left alone.
        /// </summary>
        private bool isEqualNameAlias;
        private bool resDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this property also closes the window. This_Closed reads the stored value to
        /// decide whether the column edits are kept. Setting it to false closes the window and
        /// discards the edits.
        /// </summary>
        public bool ResDialogResult
        {
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
            get
            {
                return this.resDialogResult;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // The title depends on whether the window edits a new object. The replacements strip
            // the "..." from the menu text, the "&" access-key markers from the button captions
            // and the colons from the labels.
            if (this.newForm)
                this.Title = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", string.Empty);
            else
                this.Title = StiLocalization.Get("FormDictionaryDesigner", "BusinessObjectEdit");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.buttonRetrieveColumns.Content = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            this.buttonGetColumnsFromAssembly.Content = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");
            this.buttonRetrieveColumns.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns"));
            this.buttonColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew"));
            this.buttonCalcColumnNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew"));
            this.buttonDelete.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete"));
        }

        private void DoScale()
        {
            buttonColumnNew.Content = StiDesignerWpfImages.Actions.NewDataColumn().ToDesignerImage();
            buttonCalcColumnNew.Content = StiDesignerWpfImages.Actions.NewCalcColumn().ToDesignerImage();
            buttonDelete.Content = StiDesignerWpfImages.Actions.Delete().ToDesignerImage();
        }
        #endregion

        #region Methods.TreeView
        /// <summary>
        /// Returns the text of the first TextBlock found among the header StackPanel's first three
        /// children. Returns null when the node is null or its header is not a StackPanel. The
        /// delete handler uses it to recognise the root "Columns" node, and the assembly import
        /// uses it to name new columns.
        /// </summary>
        private static string GetTextNode(StiTreeViewItem node)
        {
            if (node != null)
            {
                StackPanel panel = node.Header as StackPanel;

                if (panel != null)
                {
                    TextBlock blockText = panel.Children[0] as TextBlock;
                    if (blockText != null) return blockText.Text;

                    blockText = panel.Children[1] as TextBlock;
                    if (blockText != null) return blockText.Text;

                    blockText = panel.Children[2] as TextBlock;
                    if (blockText != null) return blockText.Text;
                }
            }
            return null;
        }

        /// <summary>
        /// Discards and recreates the whole tree. It holds one root node, labelled with the
        /// localized "Columns" text and with a null Tag, and one child per column in
        /// businessObject.Columns. Callers that want a particular column selected call
        /// SelectNodeByTag after this.
        /// </summary>
        private void Build()
        {
            this.tvColumns.Items.Clear();

            StiTreeViewItem node = new StiTreeViewItem();
            node.Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Columns"), StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage());

            StiTreeViewItem nodeColumns = node;
            this.tvColumns.Items.Add(nodeColumns);
            nodeColumns.IsExpanded = true;

            nodeColumns.BeginInit();
            foreach (StiDataColumn column in this.businessObject.Columns)
            {
                //Node column
                StiTreeViewItem nodeColumn = new StiTreeViewItem();
                // Calculated columns get their own icon. All other columns share the root's icon.
                var image = column is StiCalcDataColumn
                    ? StiDesignerWpfImages.Dictionary16.CalcColumn().ToDesignerImage()
                    : StiDesignerWpfImages.Dictionary16.ColumnsOrder().ToDesignerImage();
                nodeColumn.Header = StiCloudDataBuilderEx.GetNodeContent(column.Name, image);
                // The column object itself is the tag, which the property grid, SelectNodeByTag
                // and the delete handler all rely on.
                nodeColumn.Tag = column;
                nodeColumn.IsSelected = true;

                nodeColumns.Items.Add(nodeColumn);
                nodeColumn.IsExpanded = true;
            }
            nodeColumns.EndInit();

            // The root is selected only when nothing else ended up selected, so the property grid
            // always has a selection after a rebuild.
            if (this.tvColumns.SelectedItem == null)
            {
                nodeColumns.IsSelected = true;
            }
        }

        /// <summary>
        /// Chooses which tag to select after a node is deleted: the next sibling if there is one,
        /// otherwise the previous sibling, otherwise the node's own tag. Example: for children A,
        /// B, C, deleting C (index 2 of 3) gives B's tag, and deleting A gives B's tag.
        /// </summary>
        private static object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                int index = (node.Parent as StiTreeViewItem).Items.IndexOf(node);
                if (index < (node.Parent as StiTreeViewItem).Items.Count - 1)
                {
                    node = (node.Parent as StiTreeViewItem).Items[index + 1] as StiTreeViewItem;
                }
                else
                {
                    if (index > 0)
                    {
                        node = (node.Parent as StiTreeViewItem).Items[index - 1] as StiTreeViewItem;
                    }
                }
            }
            return node.Tag;
        }
        #endregion

        /// <summary>
        /// In design mode only the XAML is initialised. The constructor stops there without locking
        /// the designer or reading the business object.
        /// </summary>
        public StiCloudBusinessObjectEditWindow(StiDesignerControl designerControl, StiBusinessObject businessObject, bool newForm)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.newForm = newForm;
            this.businessObject = businessObject;

            // Locks the designer's panels while the dialog is open. The property grid is then
            // marked as not the main one, and This_Closed reverses both steps.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties,
                StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;
            this.DoScale();
            this.Localize();

            this.textBoxCategory.Text = businessObject.Category;
            this.textBoxName.Text = businessObject.Name;
            this.textBoxAlias.Text = businessObject.Alias;

            // A nested business object, one with a parent, cannot have its category edited.
            if (businessObject.ParentBusinessObject != null)
            {
                this.labelCategory.IsEnabled = false;
                this.textBoxCategory.IsEnabled = false;
            }

            // The clones are the snapshot that This_Closed restores. Edits made through the
            // property grid go to the live column objects, so those edits are dropped on cancel as
            // well.
            this.Columns = new StiDataColumnsCollection();
            foreach (StiDataColumn column in businessObject.Columns)
            {
                this.Columns.Add(column.Clone() as StiDataColumn);
            }
        }

        #region Handlers
        /// <summary>
        /// The handler unsubscribes itself so it runs only once. The property grid is cleared
        /// before the tree is built, and the tree's selection then decides what the grid shows.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= This_Loaded;

            designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;

            this.Build();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvColumns);

            this.textBoxCategory.Focus();
        }

        /// <summary>
        /// Cancel, Escape and the title-bar close all end up here with resDialogResult still false.
        /// In that case the live column list is replaced by the snapshot clones. Unlock comes last,
        /// after the restore.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;

            if (!this.resDialogResult)
            {
                this.businessObject.Columns.Clear();
                foreach (StiDataColumn column in this.Columns)
                    this.businessObject.Columns.Add(column);
            }

            designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Escape closes the window the same way Cancel does, so the column edits are discarded.
        /// </summary>
        private void This_Down(object sender, KeyEventArgs e)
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

        /// <summary>
        /// The report is marked modified before validation, so an OK rejected for an empty name
        /// still sets IsModified.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // A whitespace-only name is rejected and focus returns to the name box. An accepted
            // name is stored untrimmed.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.textBoxName.Focus();
                return;
            }
            this.businessObject.Category = this.textBoxCategory.Text;
            this.businessObject.Name = this.textBoxName.Text;
            this.businessObject.Alias = this.textBoxAlias.Text;

            ResDialogResult = true;
        }

        /// <summary>
        /// The new column is added to the live list at once and then selected after the rebuild.
        /// </summary>
        private void OnColumnNewClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            StiDataColumn newColumn = new StiDataColumn();
            businessObject.Columns.Add(newColumn);

            this.Build();

            this.tvColumns.SelectNodeByTag(newColumn);
        }

        private void buttonCalcColumnNewClick(object sender, RoutedEventArgs e)
        {
            StiCalcDataColumn newCalcColumn = new StiCalcDataColumn();
            businessObject.Columns.Add(newCalcColumn);

            this.Build();

            this.tvColumns.SelectNodeByTag(newCalcColumn);
        }

        /// <summary>
        /// The user is asked to confirm first. With the root node selected, every column is
        /// removed. With a column node selected, only that column is removed.
        /// </summary>
        private void buttonDeleteClick(object sender, RoutedEventArgs e)
        {
            if (this.tvColumns.SelectedItem == null) return;

            var result = CloudMessageBox.Show(
                designerControl.Parameters.GetRootWindow(), 
                StiLocalization.Get("Questions", "qnRemove"),
                StiLocalization.Get("FormDictionaryDesigner", "title"),
                MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                if ((this.tvColumns.SelectedItem as StiTreeViewItem).Tag == null &&
                    GetTextNode(this.tvColumns.SelectedItem as StiTreeViewItem) == StiLocalization.Get("PropertyMain", "Columns"))
                {
                    this.businessObject.Columns.Clear();
                    this.Build();
                }
                else if ((this.tvColumns.SelectedItem as StiTreeViewItem).Tag is StiDataColumn)
                {
                    this.businessObject.Columns.Remove((this.tvColumns.SelectedItem as StiTreeViewItem).Tag as StiDataColumn);

                    // The neighbour tag is taken before Build, while the old tree nodes still
                    // exist to give sibling positions.
                    object tag = GetNextNodeTag(this.tvColumns.SelectedItem as StiTreeViewItem);
                    this.Build();
                    this.tvColumns.SelectNodeByTag(tag);
                }
            }
        }

        /// <summary>
        /// The child window receives the business object itself. The tree is rebuilt only when that
        /// window returns true.
        /// </summary>
        private void buttonRetrieveColumnsClick(object sender, RoutedEventArgs e)
        {
            var retColumnsWindow = new StiCloudRetrieveColumnsWindow(designerControl, businessObject) {Owner = this};
            var f = retColumnsWindow.ShowDialog();
            if (f == true)
            {
                this.Build();
            }
        }

        /// <summary>
        /// Loads the chosen .exe or .dll. A load failure is reported and the import stops.
        /// </summary>
        private void buttonGetColumnsFromAssemblyClick(object sender, RoutedEventArgs e)
        {
            using (var d = new SForms.OpenFileDialog())
            {
                d.Filter = @"Assembly files (*.exe;*.dll)|*.exe;*.dll";
                d.Title = StiLocalization.Get("FormDictionaryDesigner", "OpenAssembly");
                d.RestoreDirectory = true;
                if (d.ShowDialog() == SForms.DialogResult.OK && !string.IsNullOrEmpty(d.FileName))
                {
                    Assembly assembly;

                    try
                    {
                        assembly = Assembly.LoadFrom(d.FileName);
                    }
                    catch (Exception ex)
                    {
                        StiWpfExceptionProvider.Show(ex, null, false);
                        return;
                    }

                    var selectPropertiesInAssemblyWindow =
                        new StiCloudSelectPropertiesInAssemblyWindow(designerControl, assembly) {Owner = this};
                    var f = selectPropertiesInAssemblyWindow.ShowDialog();
                    if (f == true)
                    {
                        var selectColumns = selectPropertiesInAssemblyWindow.SelectColumns;
                        foreach (var node in selectColumns)
                        {
                            var name = GetTextNode(node);
                            // Each selected node's text becomes both the name and the alias of the
                            // new column. The node's Tag supplies the type, which is null if the
                            // Tag is not a Type.
                            this.businessObject.Columns.Add(new StiDataColumn(name, name, node.Tag as Type));
                        }
                        this.Build();
                    }
                }
            }
        }

        /// <summary>
        /// The selected node's tag is shown in the property grid. For the root node the tag is
        /// null, so the grid is empty.
        /// </summary>
        private void tvColumnsSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.tvColumns.SelectedItem != null)
            {
                this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject =
                    (this.tvColumns.SelectedItem as StiTreeViewItem).Tag;
            }
            else
            {
                this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
            }
        }

        private void TextBoxNameGotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        /// <summary>
        /// Alias and name stay in step only when they matched at the moment the name box gained
        /// focus.
        /// </summary>
        private void TextBoxNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion
    }
}
