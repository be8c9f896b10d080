/*
 * Lets the user edit, order and fill the list of dialog items for one report variable, showing
 * each item as a node in a tree view and its properties in the designer's shared property grid.
 * The constructor locks the designer's panels, detaches the property grid from its main role and
 * builds one node per item, with each node's Tag holding the item. Selecting a node sends its item
 * to the property grid, and property-grid edits rebuild the matching node labels. The item list
 * and the tree are kept in the same order, so positions taken from one are used on the other.
 * Closing detaches the grid handler, restores the grid and unlocks the designer with the state
 * saved at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Data;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using System.ComponentModel;

namespace ObtaFen.Dictionary
{
    #region StiCloudDialogInfoItemsEditor
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudDialogInfoItemsEditor : StiWindow
    {
        #region Fields
        /// <summary>
        /// Panel state returned by the designer's Lock call in the constructor; it is handed back
        /// to Unlock when the window closes.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
        /// <summary>
        /// The caller's item list, edited in place; it may start null, in which case the add and
        /// column-import handlers create it.
        /// </summary>
        private List<StiDialogInfoItem> items;
        /// <summary>
        /// Type of the variable being edited; it decides which concrete item class
        /// NewDialogInfoItem creates and whether expression items are range items.
        /// </summary>
        private Type variableType;
        /// <summary>
        /// Owning edit window; its VariableDateTimeType formats node labels and its report supplies
        /// the dictionary for importing column data.
        /// </summary>
        private StiCloudVariableEditWindow editForm;
        private bool resDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// Setting this property stores the value and then closes the window, which in turn runs
        /// the This_Closed cleanup.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return this.resDialogResult;
            }
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the title, the close button text and the tooltips of the add, remove and
        /// column-import buttons from localized strings.
        /// </summary>
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Items");

            buttonClose.Content = StiLocalization.Get("Buttons", "Close");

            this.buttonAddValue.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ValueNew"));
            this.buttonAddExpression.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ExpressionNew"));
            this.buttonRemove.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Remove"));
            this.buttonGetItemsFromColumn.ToolTip = StiHint.CreateHint(StiLocalization.Get("Wizards", "SelectColumns"));
        }

        /// <summary>
        /// Fills the toolbar buttons with designer images; the two add buttons also get a text
        /// label via GetAddContent.
        /// </summary>
        private void DoScale()
        {
            this.buttonAddValue.Content = GetAddContent(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewVariable()), StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "NewItem")));
            this.buttonAddExpression.Content = GetAddContent(StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.NewExpression()), StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ExpressionNew")));

            this.buttonGetItemsFromColumn.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.ItemsFromColumn());
            this.buttonRemove.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            this.buttonUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            this.buttonDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        /// <summary>
        /// Builds a horizontal panel with the image first and the text 6 units to its right, used
        /// as button content.
        /// </summary>
        private object GetAddContent(Image image, string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Margin = new Thickness(6, 0, 0, 0);

            StackPanel panel = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                VerticalAlignment = VerticalAlignment.Center
            };
            panel.Children.Add(image);
            panel.Children.Add(textBlock);
            return panel;
        }

        /// <summary>
        /// Maps variableType to a new item of the matching class; a nullable type and its list type
        /// share the class of the plain type, and a type that matches no branch yields null.
        /// </summary>
        private StiDialogInfoItem NewDialogInfoItem()
        {
            StiDialogInfoItem item = null;

            // All integer types, signed or unsigned and of any width, share the long item class.
            if (this.variableType == typeof(sbyte) ||
                this.variableType == typeof(ushort) ||
                this.variableType == typeof(uint) ||
                this.variableType == typeof(ulong) ||
                this.variableType == typeof(byte) ||
                this.variableType == typeof(short) ||
                this.variableType == typeof(int) ||
                this.variableType == typeof(long) ||
                this.variableType == typeof(sbyte?) ||
                this.variableType == typeof(ushort?) ||
                this.variableType == typeof(uint?) ||
                this.variableType == typeof(ulong?) ||
                this.variableType == typeof(byte?) ||
                this.variableType == typeof(short?) ||
                this.variableType == typeof(int?) ||
                this.variableType == typeof(long?) ||
                this.variableType == typeof(ByteList) ||
                this.variableType == typeof(ShortList) ||
                this.variableType == typeof(IntList) ||
                this.variableType == typeof(LongList)
                )
            {
                item = new StiLongDialogInfoItem();
            }

            else if (this.variableType == typeof(string) ||
                this.variableType == typeof(StringList))
            {
                item = new StiStringDialogInfoItem();
            }

            else if (this.variableType == typeof(double) ||
                this.variableType == typeof(float) ||
                this.variableType == typeof(double?) ||
                this.variableType == typeof(float?) ||
                this.variableType == typeof(FloatList) ||
                this.variableType == typeof(DoubleList))
            {
                item = new StiDoubleDialogInfoItem();
            }

            else if (this.variableType == typeof(decimal) ||
                this.variableType == typeof(decimal?) ||
                this.variableType == typeof(DecimalList))
            {
                item = new StiDecimalDialogInfoItem();
            }

            else if (this.variableType == typeof(DateTime) ||
                this.variableType == typeof(DateTimeOffset) ||
                this.variableType == typeof(DateTimeOffset?) ||
                this.variableType == typeof(DateTimeList) ||
                this.variableType == typeof(DateTime?))
            {
                item = new StiDateTimeDialogInfoItem();
            }

            else if (this.variableType == typeof(TimeSpan) ||
                this.variableType == typeof(TimeSpanList) ||
                this.variableType == typeof(TimeSpan?))
            {
                item = new StiTimeSpanDialogInfoItem();
            }

            else if (this.variableType == typeof(bool) ||
                this.variableType == typeof(bool?) ||
                this.variableType == typeof(BoolList))
            {
                item = new StiBoolDialogInfoItem();
            }

            else if (this.variableType == typeof(char) ||
                this.variableType == typeof(char?) ||
                this.variableType == typeof(CharList))
            {
                item = new StiCharDialogInfoItem();
            }

            else if (this.variableType == typeof(Guid) ||
                this.variableType == typeof(Guid?) ||
                this.variableType == typeof(GuidList))
            {
                item = new StiGuidDialogInfoItem();
            }

            else if (this.variableType == typeof(System.Drawing.Image) ||
                this.variableType == typeof(System.Windows.Forms.ImageList))
            {
                item = new StiImageDialogInfoItem();
            }

            // Ranges
            if (this.variableType == typeof(ByteRange) ||
                this.variableType == typeof(ShortRange) ||
                this.variableType == typeof(IntRange) ||
                this.variableType == typeof(LongRange)
                )
            {
                item = new StiLongRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(StringRange))
            {
                item = new StiStringRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(DoubleRange) ||
                this.variableType == typeof(FloatRange))
            {
                item = new StiDoubleRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(DecimalRange))
            {
                item = new StiDecimalRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(DateTimeRange))
            {
                item = new StiDateTimeRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(TimeSpanRange))
            {
                item = new StiTimeSpanRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(CharRange))
            {
                item = new StiCharRangeDialogInfoItem();
            }

            else if (this.variableType == typeof(GuidRange))
            {
                item = new StiGuidRangeDialogInfoItem();
            }

            return item;
        }

        /// <summary>
        /// Enables the remove, up and down buttons from the current selection.
        /// </summary>
        private void UpdateState()
        {
            // With no nodes there is nothing to select, move or remove.
            if (this.treeViewItems.Items.Count == 0)
            {
                this.buttonRemove.IsEnabled = false;
                this.buttonUp.IsEnabled = false;
                this.buttonDown.IsEnabled = false;
            }
            else
            {
                // IndexOf returns -1 when nothing is selected, so up stays disabled then; with
                // three nodes and the last one selected (index 2), remove and up are enabled and
                // down is disabled because 2 is not less than 2.
                this.buttonRemove.IsEnabled = this.treeViewItems.SelectedItem != null;
                this.buttonUp.IsEnabled = this.treeViewItems.Items.IndexOf(this.treeViewItems.SelectedItem) > 0;
                this.buttonDown.IsEnabled = this.treeViewItems.SelectedItem != null && this.treeViewItems.Items.IndexOf(this.treeViewItems.SelectedItem) < this.treeViewItems.Items.Count - 1;
            }
        }

        /// <summary>
        /// Clears the tree and makes one node per item in list order, which keeps the tree
        /// positions aligned with the list indexes used by the move handlers.
        /// </summary>
        private void Build()
        {
            this.treeViewItems.Items.Clear();
            if (this.items == null) return;

            foreach (StiDialogInfoItem item in this.items)
            {
                StiTreeViewItem node = GetNode(item);
                this.treeViewItems.Items.Add(node);
            }
        }

        /// <summary>
        /// The node's Tag holds the item itself; selection, removal, moves and label refresh all
        /// find the item through this Tag.
        /// </summary>
        private StiTreeViewItem GetNode(StiDialogInfoItem item)
        {
            StiTreeViewItem node = new StiTreeViewItem();
            node.Header = GetNodeContent(item);
            node.Tag = item;

            return node;
        }

        /// <summary>
        /// Builds a node label of an icon plus the item's text, formatted by the edit window's
        /// date-time setting.
        /// </summary>
        private StackPanel GetNodeContent(StiDialogInfoItem item)
        {
            StackPanel nodePanel = new StackPanel() { Orientation = Orientation.Horizontal };

            var nameLabel = new TextBlock() { Margin = new Thickness(6, 0, 2, 0), Text = item.ToString(this.editForm.VariableDateTimeType) };

            // An item whose text is empty or only whitespace gets a localized generic caption
            // instead, one for expression items and one for value items.
            if (nameLabel.Text.Trim().Length == 0)
            {
                if (item is StiExpressionDialogInfoItem || item is StiExpressionRangeDialogInfoItem)
                    nameLabel.Text = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                else
                    nameLabel.Text = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
            }

            // Both expression item classes get the expression icon; every other item gets the
            // variable icon.
            var image = item is StiExpressionDialogInfoItem || item is StiExpressionRangeDialogInfoItem ?
                StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Expression()) :
                StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Variable());

            nodePanel.Children.Add(image);
            nodePanel.Children.Add(nameLabel);

            return nodePanel;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs only once because the handler removes itself first.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            // Clears whatever the shared property grid showed before, so it shows nothing until a
            // node is selected.
            this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;

            // Selects the first node so its item can be shown in the property grid when the window
            // opens.
            if (this.treeViewItems.Items.Count > 0)
            {
                ((StiTreeViewItem)this.treeViewItems.Items[0]).IsSelected = true;
            }

            // Subscribed here and removed in This_Closed, so grid edits refresh node labels only
            // while this window is open.
            this.designerControl.PropertiesPanelService.propertyGridShell.ValueChanged += this.Properties_PropertyChanged;
        }

        /// <summary>
        /// Reverses the constructor's setup: detaches the grid handler, gives the grid back its
        /// main role and unlocks the designer panels with the saved state.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.designerControl.PropertiesPanelService.propertyGridShell.ValueChanged -= this.Properties_PropertyChanged;

            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;
            this.designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Escape closes the window directly, without setting ResDialogResult.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Appends a new typed item to the list and the tree and selects its node.
        /// </summary>
        private void ButtonAddValue_Click(object sender, RoutedEventArgs e)
        {
            var item = this.NewDialogInfoItem();

            // Creates the list on first add when the caller passed null.
            if (this.items == null)
                this.items = new List<StiDialogInfoItem>();

            this.items.Add(item);
            var node = GetNode(item);
            this.treeViewItems.Items.Add(node);
            node.IsSelected = true;
        }

        /// <summary>
        /// Range-typed variables get the range expression item; all others get the plain expression
        /// item.
        /// </summary>
        private void ButtonAddExpression_Click(object sender, RoutedEventArgs e)
        {
            StiDialogInfoItem item;
            if (StiTypeFinder.FindType(this.variableType, typeof(Stimulsoft.Report.Range)))
                item = new StiExpressionRangeDialogInfoItem();
            else
                item = new StiExpressionDialogInfoItem();

            if (this.items == null)
                this.items = new List<StiDialogInfoItem>();

            this.items.Add(item);
            var node = GetNode(item);
            this.treeViewItems.Items.Add(node);
            node.IsSelected = true;
        }

        /// <summary>
        /// Removes the selected node and the item in its Tag from the list, keeping tree and list
        /// in step.
        /// </summary>
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            if (this.treeViewItems.SelectedItem != null)
            {
                var node = this.treeViewItems.SelectedItem as StiTreeViewItem;
                this.treeViewItems.Items.Remove(node);
                this.items.Remove(node.Tag as StiDialogInfoItem);
            }
        }

        /// <summary>
        /// Moves the selected node and its item one place up; the index read from the tree is
        /// reused on the list, which holds only while both have the same order. For example, a node
        /// at index 2 is removed and reinserted at 1, and its item likewise.
        /// </summary>
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            var node = this.treeViewItems.SelectedItem as StiTreeViewItem;
            int index = this.treeViewItems.Items.IndexOf(node);
            this.treeViewItems.Items.Remove(node);
            this.treeViewItems.Items.Insert(index - 1, node);
            node.IsSelected = true;

            var item = node.Tag as StiDialogInfoItem;
            this.items.Remove(item);
            this.items.Insert(index - 1, item);
        }

        /// <summary>
        /// Mirror of ButtonUp_Click: the node at index 1 is removed and reinserted at 2, and the
        /// list is updated with the same index.
        /// </summary>
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            var node = this.treeViewItems.SelectedItem as StiTreeViewItem;
            int index = this.treeViewItems.Items.IndexOf(node);
            this.treeViewItems.Items.Remove(node);
            this.treeViewItems.Items.Insert(index + 1, node);
            node.IsSelected = true;

            var item = node.Tag as StiDialogInfoItem;
            this.items.Remove(item);
            this.items.Insert(index + 1, item);
        }

        /// <summary>
        /// Shows the selected node's item in the property grid, or nothing when selection is
        /// cleared, then refreshes the button states.
        /// </summary>
        private void TreeViewItems_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.treeViewItems.SelectedItem == null)
                this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
            else
                this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = (this.treeViewItems.SelectedItem as StiTreeViewItem).Tag;

            this.UpdateState();
        }

        /// <summary>
        /// Rebuilds the label of each node whose Tag is one of the changed objects, compared by
        /// reference; objects without a node are ignored.
        /// </summary>
        private void Properties_PropertyChanged(object sender, PropertyGridValueArgs e)
        {
            if (e.Objs != null)
            {
                foreach (var tag in e.Objs)
                {
                    var node = this.treeViewItems.Items.Cast<StiTreeViewItem>().FirstOrDefault(x => x.Tag == tag);
                    if (node != null)
                        node.Header = this.GetNodeContent(node.Tag as StiDialogInfoItem);
                }
            }
            else
            {
                var item = this.treeViewItems.SelectedItem as StiTreeViewItem;
                item.Header = this.GetNodeContent(item.Tag as StiDialogInfoItem);
            }
        }

        /// <summary>
        /// Replaces the whole item list with items built from two data columns chosen in a child
        /// window, one for keys and one for values.
        /// </summary>
        private void ButtonGetItemsFromColumnClick(object sender, RoutedEventArgs e)
        {
            var wind = new StiCloudDialogInfoGetItemsFromColumnWindow(this.designerControl, this.editForm.report) { Owner = this };
            if (wind.ShowDialog() == true)
            {
                var keys = Stimulsoft.Report.Dictionary.StiDataColumn.GetDatasFromDataColumn(this.editForm.report.Dictionary, wind.textBoxColumnKeys.Text);
                var values = Stimulsoft.Report.Dictionary.StiDataColumn.GetDatasFromDataColumn(this.editForm.report.Dictionary, wind.textBoxColumnValues.Text);

                // The list is cleared only when at least one of the columns returned data.
                if (keys != null || values != null)
                {
                    if (this.items == null)
                        this.items = new List<StiDialogInfoItem>();
                    else
                        this.items.Clear();
                    // The item count is the longer of the two arrays and the shorter one is padded
                    // with null; for 5 keys and 3 values, items 3 and 4 get a key but a null
                    // value.
                    int keysLength = keys != null ? keys.Length : 0;
                    int valuesLength = values != null ? values.Length : 0;
                    int count = Math.Max(keysLength, valuesLength);
                    for (int i = 0; i < count; i++)
                    {
                        var key = (i < keysLength) ? keys[i] : null;
                        var value = (i < valuesLength) ? values[i] : null;

                        var item = this.NewDialogInfoItem();
                        // The key is converted to the variable's type and the value to a string.
                        item.KeyObject = Stimulsoft.Base.StiConvert.ChangeType(key, this.variableType);
                        item.Value = Stimulsoft.Base.StiConvert.ChangeType(value, typeof(string)) as string;
                        this.items.Add(item);
                    }

                    // Rebuilds the tree from the new list, discarding the old nodes.
                    this.Build();
                }
            }
        }

        /// <summary>
        /// Setting ResDialogResult to true also closes the window.
        /// </summary>
        private void buttonCloseClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ResDialogResult = true;
        }
        #endregion

        /// <summary>
        /// Builds the editor around the caller's item list; in the designer's design mode it stops
        /// after InitializeComponent, skipping all setup.
        /// </summary>
        public StiCloudDialogInfoItemsEditor(StiDesignerControl designerControl, List<StiDialogInfoItem> items, Type variableType, StiCloudVariableEditWindow editForm)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            // Locks the designer panels and keeps the returned state for Unlock in This_Closed;
            // the property grid is then flagged as not the main grid while this window uses it.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewItems);

            this.HelpUrl = "user-manual/data_data_dictionary_variables_panel_request_from_user_items_dialog.htm";
            this.editForm = editForm;

            this.Localize();
            this.items = items;
            this.variableType = variableType;

            this.DoScale();
            // Runs before Build, while the tree is still empty, so remove, up and down start
            // disabled until a selection changes.
            this.UpdateState();
            this.Build();
            // Column import is disabled for range types.
            this.buttonGetItemsFromColumn.IsEnabled = !StiTypeFinder.FindType(variableType, typeof(Stimulsoft.Report.Range));
        }
    }
    #endregion    
}
