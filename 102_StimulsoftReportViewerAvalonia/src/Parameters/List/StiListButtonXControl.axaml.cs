/*
 * Lets the user pick the value of a list-typed report variable from a drop-down button whose
 * flyout layout depends on the variable's dialog info. When user values are allowed, the flyout
 * shows Add, Remove all and Close commands around a scrollable stack of typed editor controls.
 * Otherwise it shows a find box, a Select all toggle and a stack of checkable menu items, one per
 * dialog item. Both layouts put their items in panelAllowUserValues, and GetResult reads that
 * stack back into a typed list. Closing the flyout commits the choice: it refreshes the button
 * caption, applies the value to the variable, raises SelectedValue and sets the variable's label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.List;
using Stimulsoft.Report.Viewer.Avalonia.Parameters.Value;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public class StiListButtonXControl : UserControl, IStiValueItemControl, IStiListButtonXControl
    {

        #region Fields
        /// <summary>
        /// Fixed at construction. It chooses the dialog item class, the editor control class and
        /// the result list class, so those three switches must stay in step.
        /// </summary>
        private StiListType listType;
        /// <summary>
        /// Bundles the variable, this control and the list type, and is handed to every editor
        /// control created in AddNewItem.
        /// </summary>
        private ButtonListInfo buttonInfo;
        /// <summary>
        /// buttonAdd, separator1, buttonRemoveAll and buttonClose exist only in the user-values
        /// layout, and gridFind, textBoxFind and buttonSelectAll only in the other one; whichever
        /// set was not built stays null.
        /// </summary>
        private StiMenuItem buttonAdd;
        private Separator separator1;
        private StiMenuItem buttonRemoveAll;
        private StiMenuItem buttonClose;
        private StackPanel panelAllowUserValues;
        private StiMenuItem buttonSelectAll;
        private TextBox textBoxFind;
        private Grid gridFind;
        /// <summary>
        /// Dialog items read once in the constructor. BuildList rebuilds the filtered stack from
        /// this list, not from the current children.
        /// </summary>
        private List<StiDialogInfoItem> list;
        private Flyout flyoutItems;
        private Grid panelItems;
        /// <summary>
        /// Looked up by name from the loaded XAML. Its Content shows the selection summary and its
        /// Flyout hosts panelItems.
        /// </summary>
        internal StiDropDownButton2 mainButton;
        #endregion

        #region IValueItemControl

        /// <summary>
        /// Builds a new list through GetResult on every read, so the two reads in
        /// InvokeSelectedValue produce separate list objects.
        /// </summary>
        public object Value => GetResult();

        public StiVariable Variable { get; }

        public event EventHandler SelectedValue;

        public void InvokeSelectedValue()
        {
            // The return value tells whether the variable's value was removed; in that case
            // subscribers get null as the sender instead of the values.
            var isRemoved = StiVariableHelper.ApplyVariableValue(Report, Variable, Value);

            var val = Value;
            // A list result is flattened to an object array so subscribers receive plain values;
            // any other value passes through unchanged.
            val = val is IStiList list ? (object[])list.ToObjectArray() : val;

            if (val != null)
                SelectedValue?.Invoke(isRemoved ? null : val, EventArgs.Empty);
        }

        #endregion

        #region IListButtonControl

        /// <summary>
        /// Refreshes the variable's dialog info, keeps only the items that have a binding equal to
        /// selectedObject, and rebuilds the item stack from copies of them.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            StiVariableHelper.RefreshDialogInfo(Report, Variable);

            var dialogInfoList = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null, null);
            var checkedItems = new HashSet<StiDialogInfoItem>();
            // Normalises the selected object into an array so it can be compared with each
            // binding.
            var selectedObjects = Dictionary.Helpers.StiVariableBindingHelper.GetArray(selectedObject);

            foreach (var item in dialogInfoList)
            {
                if (item.ValueBinding != null)
                {
                    foreach (var binding in item.ValueBinding)
                    {
                        if (Dictionary.Helpers.StiVariableBindingHelper.IsEqualBinding(binding, selectedObjects))
                        {
                            // Deduplicates on KeyObject: if two matching items share key 5, only
                            // the first one found is kept.
                            if (!checkedItems.Any(i => i.KeyObject.Equals(item.KeyObject)))
                            {
                                checkedItems.Add(item);
                            }
                        }
                    }
                }
            }

            // Existing children are dropped first, so any values or check states shown before are
            // discarded.
            panelAllowUserValues.Children.Clear();

            foreach (var item in checkedItems)
            {
                // The copy carries over only the key, display text and bindings, built with the
                // item class that matches listType.
                var copyItem = GetDialogInfoItem(item.KeyObject, item.Value, item.ValueBinding);
                if (copyItem != null)
                {
                    // checkSize is false so focus is not moved for each item; visibility is
                    // updated once after the loop.
                    AddNewItem(copyItem, true, false);
                }
            }

            RefreshItemSelectionText();
            UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Maps listType to a dialog item subclass: Float shares the Double item, and Byte, Short
        /// and Int share the Long item. Any other type throws NotSupportedException.
        /// </summary>
        private StiDialogInfoItem GetDialogInfoItem(object key, string value, List<object> valueBinding)
        {
            switch (this.listType)
            {
                case StiListType.DateTimeList:
                    return new StiDateTimeDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.TimeSpanList:
                    return new StiTimeSpanDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.CharList:
                    return new StiCharDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.FloatList:
                case StiListType.DoubleList:
                    return new StiDoubleDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.DecimalList:
                    return new StiDecimalDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.GuidList:
                    return new StiGuidDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.StringList:
                    return new StiStringDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    return new StiLongDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                case StiListType.BoolList:
                    return new StiBoolDialogInfoItem
                    {
                        KeyObject = key,
                        Value = value,
                        ValueBinding = valueBinding
                    };

                default:
                    throw new NotSupportedException(this.listType.ToString());
            }
        }

        public StiReport Report { get; }

        /// <summary>
        /// Shows or hides the find box, item stack and separator, and enables or disables Remove
        /// all, depending on whether the stack has children. Each control is null-checked because
        /// each layout builds only some of them.
        /// </summary>
        internal void UpdateFlowLayoutPanelSize()
        {
            if (this.panelAllowUserValues == null)
                return;

            if (this.panelAllowUserValues.Children.Count == 0)
            {
                if (this.gridFind != null)
                {
                    this.gridFind.IsVisible = false;
                }
                this.panelAllowUserValues.IsVisible = false;

                if (this.buttonRemoveAll != null)
                {
                    this.buttonRemoveAll.IsEnabled = false;
                }

                if (this.separator1 != null)
                {
                    this.separator1.IsVisible = false;
                    // This return only skips the end of the method, which has no further work.
                    return;
                }
            }
            else
            {
                if (this.gridFind != null)
                {
                    this.gridFind.IsVisible = true;
                }

                if (this.buttonRemoveAll != null)
                {
                    // Remove all is enabled only when user values are allowed. The button itself
                    // exists only in that layout.
                    this.buttonRemoveAll.IsEnabled = this.buttonInfo.Variable.DialogInfo.AllowUserValues;
                }
                this.panelAllowUserValues.IsVisible = true;

                if (this.separator1 != null)
                {
                    this.separator1.IsVisible = true;
                }
            }            
        }
        
        /// <summary>
        /// In the user-values layout, builds a typed editor control from buttonInfo and infoItem;
        /// otherwise builds a checkable menu item tagged with infoItem. GetResult and
        /// GetValuesString later read these children back according to the same layout test.
        /// </summary>
        private void AddNewItem(StiDialogInfoItem infoItem, bool isEnabled, bool checkSize)
        {
            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                IStiListItemControl listItemControl = null;
                switch (this.listType)
                {
                    case StiListType.DateTimeList:
                        listItemControl = new StiListDateTimeItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.TimeSpanList:
                        listItemControl = new StiListTimeSpanItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.CharList:
                        listItemControl = new StiListCharItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.FloatList:
                    case StiListType.DoubleList:
                    // Decimal values are edited with the double editor, although GetDialogInfoItem
                    // gives them their own item class.
                    case StiListType.DecimalList:
                        listItemControl = new StiListDoubleItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.GuidList:
                        listItemControl = new StiListGuidItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.StringList:
                        listItemControl = new StiListStringItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.ByteList:
                    case StiListType.ShortList:
                    case StiListType.IntList:
                    case StiListType.LongList:
                        listItemControl = new StiListLongItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                    case StiListType.BoolList:
                        listItemControl = new StiListBoolItemControl(this.buttonInfo, infoItem, isEnabled);
                        break;
                }
                    
                // List types not covered by the switch leave the control null, and nothing is
                // added.
                if (listItemControl != null)
                {
                    this.panelAllowUserValues.Children.Add((Control)listItemControl);
                    // Only the Add button passes checkSize true, so a new blank editor makes the
                    // panel visible and then receives focus.
                    if (checkSize)
                    {
                        UpdateFlowLayoutPanelSize();
                        ((IStiListItemControl)listItemControl).SetFocus();
                    }  
                }
                    
            }
            else
            {
                // StaysOpenOnClick keeps the flyout open while several items are toggled. The Tag
                // holds the dialog item whose KeyObject becomes the result value.
                var item = new StiMenuItem()
                {
                    IsCheckable = true,
                    StaysOpenOnClick = true,
                    Tag = infoItem
                };

                // A null infoItem comes only from the Add button, which exists only in the
                // user-values layout, so in this branch it is normally set.
                if (infoItem != null)
                {
                    item.IsChecked = infoItem.Checked;
                    // The header uses the item's display text when present and falls back to the
                    // key's text.
                    if (string.IsNullOrEmpty(infoItem.Value))
                    {
                        // DateTime keys are formatted by the variable's DateTimeType; for example,
                        // Date shows only the short date in the current culture. Any other
                        // DateTimeType value leaves the header unset.
                        if (this.listType == StiListType.DateTimeList && infoItem.KeyObject is DateTime dateTime)
                        {
                            switch (this.buttonInfo.Variable.DialogInfo.DateTimeType)
                            {
                                case Dictionary.StiDateTimeType.DateAndTime:
                                    item.Header = dateTime.ToString();
                                    break;
                                case Dictionary.StiDateTimeType.Date:
                                    item.Header = dateTime.ToShortDateString();
                                    break;
                                case Dictionary.StiDateTimeType.Time:
                                    item.Header = dateTime.ToShortTimeString();
                                    break;
                            }
                        }
                        else
                        {
                            item.Header = (infoItem.KeyObject == null) ? string.Empty : infoItem.KeyObject.ToString();
                        }
                    }
                    else
                        item.Header = infoItem.Value;
                }

                this.panelAllowUserValues.Children.Add(item);
            }
        }

        /// <summary>
        /// Removes one child and refreshes visibility, so removing the last item hides the stack
        /// and disables Remove all.
        /// </summary>
        public void RemoveItem(Control control)
        {
            panelAllowUserValues.Children.Remove(control);
            UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Creates an empty list of the exact element type on each call. Unlike the item and editor
        /// switches, Float, Byte, Short and Int each get their own list class here. Elements are
        /// added in panel order.
        /// </summary>
        public object GetResult()
        {
            IStiList iStiList;
            switch (this.listType)
            {
                case StiListType.DateTimeList:
                    iStiList = new DateTimeList();
                    break;
                case StiListType.TimeSpanList:
                    iStiList = new TimeSpanList();
                    break;
                case StiListType.CharList:
                    iStiList = new CharList();
                    break;
                case StiListType.ByteList:
                    iStiList = new ByteList();
                    break;
                case StiListType.FloatList:
                    iStiList = new FloatList();
                    break;
                case StiListType.DoubleList:
                    iStiList = new DoubleList();
                    break;
                case StiListType.DecimalList:
                    iStiList = new DecimalList();
                    break;
                case StiListType.GuidList:
                    iStiList = new GuidList();
                    break;
                case StiListType.StringList:
                    iStiList = new StringList();
                    break;
                case StiListType.ShortList:
                    iStiList = new ShortList();
                    break;
                case StiListType.IntList:
                    iStiList = new IntList();
                    break;
                case StiListType.LongList:
                    iStiList = new LongList();
                    break;
                case StiListType.BoolList:
                    iStiList = new BoolList();
                    break;
                default:
                    throw new NotSupportedException(this.listType.ToString());
            }

            // Every editor contributes its Value whether or not it was changed. The cast assumes
            // every child is an editor control, which holds for this layout.
            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                foreach (var item in this.panelAllowUserValues.Children)
                    iStiList.AddElement(((IStiListItemControl)item).Value);
            }
            else
            {
                // Only checked menu items contribute, and they add the dialog item's KeyObject,
                // not its display text.
                foreach (var item in this.panelAllowUserValues.Children)
                    if (((StiMenuItem)item).IsChecked)
                        iStiList.AddElement(((StiDialogInfoItem)((StiMenuItem)item).Tag).KeyObject);
            }

            return iStiList;
        }

        /// <summary>
        /// Builds six auto-height rows: Add in row 0 by default, then a separator, the item stack
        /// in a scroll viewer 250 wide and at most 300 high, Remove all, a separator and Close.
        /// </summary>
        private void InitAllowUserValues()
        {
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));

            buttonAdd = new StiMenuItem
            {
                Header = StiLocalization.Get("FormDictionaryDesigner", "NewItem"),
                StaysOpenOnClick = true
            };
            buttonAdd.Click += ButtonAdd_Click;

            separator1 = new Separator();
            separator1.SetValue(Grid.RowProperty, 1);

            panelAllowUserValues = new StackPanel();
            var scrollViewer1 = new ScrollViewer
            {
                Width = 250,
                MaxHeight = 300,
                Content = panelAllowUserValues,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
            scrollViewer1.SetValue(Grid.RowProperty, 2);

            buttonRemoveAll = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "RemoveAll"),
                StaysOpenOnClick = true
            };
            buttonRemoveAll.SetValue(Grid.RowProperty, 3);
            buttonRemoveAll.Click += ButtonRemoveAll_Click;
           
            var separator2 = new Separator { Margin = new Thickness(0,0,0,1) };
            separator2.SetValue(Grid.RowProperty, 4);

            buttonClose = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Close"),
                StaysOpenOnClick = true
            };
            buttonClose.SetValue(Grid.RowProperty, 5);
            buttonClose.Click += ButtonClose_Click;

            panelItems.Children.Add(buttonAdd);
            panelItems.Children.Add(separator1);
            panelItems.Children.Add(scrollViewer1);
            panelItems.Children.Add(buttonRemoveAll);
            panelItems.Children.Add(separator2);
            panelItems.Children.Add(buttonClose);
        }
           
        /// <summary>
        /// Builds five auto-height rows: the find box in row 0, a separator, Select all, a
        /// separator, and the item stack in a scroll viewer at most 300 high.
        /// </summary>
        private void Init()
        {
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            panelItems.RowDefinitions.Add(new RowDefinition(new GridLength(1, GridUnitType.Auto)));
            
            textBoxFind = new TextBox
            {
                MinHeight = 30,
                Height = 30,
                FontSize = 12,
                Watermark = StiLocalization.Get("FormViewer", "Find"),
                Margin = new Thickness(0, 4, 0, 4),
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            textBoxFind.TextChanged += TextBoxFind_TextChanged;

            gridFind = new Grid();
            gridFind.Width = 250;
            gridFind.Children.Add(textBoxFind);

            var separatorFind = new Separator();
            separatorFind.SetValue(Grid.RowProperty, 1);

            buttonSelectAll = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", "_"),
                StaysOpenOnClick = true,
                IsCheckable = true
            };
            // Starts checked, in line with the caption showing the all-selected text when every
            // item is checked.
            buttonSelectAll.IsChecked = true;
            buttonSelectAll.SetValue(Grid.RowProperty, 2);
            buttonSelectAll.Click += ButtonSelectAll_Click;

            var separator2 = new Separator();
            separator2.SetValue(Grid.RowProperty, 3);

            panelAllowUserValues = new StackPanel { Margin = new Thickness(4, 0, 4, 0) };
 
            var scrollViewer1 = new ScrollViewer
            {
                MaxHeight = 300,
                Content = panelAllowUserValues,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto
            };
            scrollViewer1.SetValue(Grid.RowProperty, 4);

            panelItems.Children.Add(gridFind);
            panelItems.Children.Add(separatorFind);
            panelItems.Children.Add(buttonSelectAll);
            panelItems.Children.Add(separator2);
            panelItems.Children.Add(scrollViewer1);
        }

        /// <summary>
        /// Marks the event handled and rebuilds the visible items on every keystroke.
        /// </summary>
        private void TextBoxFind_TextChanged(object sender, TextChangedEventArgs e)
        {
            e.Handled = true;
            BuildList();
        }

        /// <summary>
        /// Rebuilds the stack from list, keeping the items whose display text contains the filter,
        /// ignoring case. For example, the filter "ar" keeps "March" because "march" contains "ar".
        /// An empty filter keeps everything, since Contains("") is true.
        /// </summary>
        private void BuildList()
        {
            if (panelAllowUserValues.Children.Count > 0)
            {
                panelAllowUserValues.Children.Clear();
            }

            if (list != null && list.Count > 0)
            {
                var filter = textBoxFind == null || string.IsNullOrEmpty(textBoxFind.Text)
                    ? string.Empty
                    : textBoxFind.Text;
                for (var index = 0; index < list.Count; index++)
                {
                    // A null Value with a null KeyObject gives an empty text.
                    var text = string.IsNullOrEmpty(list[index].Value)
                            ? list[index].KeyObject?.ToString() ?? string.Empty
                            : list[index].Value;

                    if (text.ToLowerInvariant().Contains(filter.ToLowerInvariant()))
                        AddNewItem(list[index], true, false);
                }
            }
        }

        /// <summary>
        /// Joins entries with the current culture's list separator plus a space, giving "A, B" when
        /// the separator is a comma. In the checkable layout, when all items or no items are
        /// checked and allowAll is true, the list is replaced by a short parenthesised summary.
        /// </summary>
        private string GetValuesString(bool allowAll = true)
        {
            var separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var stringBuilder = new StringBuilder();
            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                for (int i = 0; i < this.panelAllowUserValues.Children.Count; i++)
                {
                    var valueItem = this.panelAllowUserValues.Children[i] as IStiListItemControl;

                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append($"{separator} ");
                    }
                    // Appends the editor control itself, so the text comes from that control's
                    // ToString.
                    stringBuilder.Append(valueItem);
                }
            }
            else
            {
                var existAll = true;
                var existNone = true;
                foreach (var item in this.panelAllowUserValues.Children)
                {
                    if (((StiMenuItem)item).IsChecked)
                    {
                        if (stringBuilder.Length > 0)
                        {
                            stringBuilder.Append($"{separator} ");
                        }
                        if (string.IsNullOrEmpty(((StiDialogInfoItem)((StiMenuItem)item).Tag).Value))
                             stringBuilder.Append((((StiDialogInfoItem)((StiMenuItem)item).Tag).KeyObject == null) ? string.Empty : ((StiDialogInfoItem)((StiMenuItem)item).Tag).KeyObject.ToString());
                        else
                             stringBuilder.Append(((StiDialogInfoItem)((StiMenuItem)item).Tag).Value);

                        existNone = false;
                    }
                    else
                    {
                        existAll = false;
                    }
                }

                // An empty stack leaves both flags true; existNone is tested first, so it yields
                // the zero-selected text. UpdateHeader passes allowAll false for the label, which
                // keeps the explicit list.
                if ((existAll || existNone) && allowAll)
                {
                    stringBuilder.Clear();
                    if (existNone)
                    {
                        stringBuilder.Append($"({string.Format(Base.Localization.Loc.Get("Dashboard", "NSelected"), "0")})");
                    }
                    else
                    {
                        stringBuilder.Append($"({Base.Localization.Loc.Get("Report", "RangeAll")})");
                    }
                }
            }
            return stringBuilder.ToString();
        }
         
        /// <summary>
        /// Captions of 23 characters or more are cut to 23 characters plus "...". A 30-character
        /// summary shows its first 23 characters, and even an exactly 23-character one gains the
        /// ellipsis.
        /// </summary>
        private void RefreshItemSelectionText()
        {
            var content = GetValuesString();
            mainButton.Content = content.Length >= 23
                ? content.Substring(0, 23) + "..."
                : content;
        }

        /// <summary>
        /// Order matters: the caption is refreshed first, then the value is applied and
        /// SelectedValue raised, and last the label is set from the untruncated, unsummarised list.
        /// </summary>
        private void UpdateHeader()
        {
            RefreshItemSelectionText();

            InvokeSelectedValue();
            StiVariableHelper.SetVariableLabel(Report, Variable, GetValuesString(false));
        }

        /// <summary>
        /// Copies the toggle state to every menu item. The foreach cast assumes every child is a
        /// StiMenuItem, which holds in the layout that has this button.
        /// </summary>
        private void ButtonSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (buttonSelectAll == null)
                return;

            var isChecked = buttonSelectAll.IsChecked;
            foreach (StiMenuItem item in panelAllowUserValues.Children)
            {
                item.IsChecked = isChecked;
            }
        }

        /// <summary>
        /// Closing the flyout runs FlyoutItems_Closed, so the value is committed there rather than
        /// here.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            flyoutItems.Hide();
        }

        /// <summary>
        /// A null dialog item yields a blank editor, which is focused because checkSize is true.
        /// </summary>
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            AddNewItem(null, true, true);
        }

        /// <summary>
        /// Clears all editors. The emptied value is committed to the variable only when the flyout
        /// closes.
        /// </summary>
        private void ButtonRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            this.panelAllowUserValues.Children.Clear();
            UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Commits changes once per close instead of on each edit or toggle.
        /// </summary>
        private void FlyoutItems_Closed(object sender, EventArgs e)
        {
            UpdateHeader();
        }

        /// <summary>
        /// Loads the XAML and finds mainButton. The constructor needs mainButton to be non-null
        /// before it assigns the flyout.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            mainButton = this.FindNameScope()?.Find<StiDropDownButton2>("mainButton");
        }

        /// <summary>
        /// Creates a BoolList control over a new variable and a new report.
        /// </summary>
        public StiListButtonXControl() : this(StiListType.BoolList, new StiVariable(), new StiReport())
        {
        }

        /// <summary>
        /// Steps run in order: load XAML, store type, variable and report, build buttonInfo before
        /// any editor needs it, attach the flyout, read the dialog items, build the layout, add the
        /// items, and finally commit an initial value.
        /// </summary>
        public StiListButtonXControl(StiListType type, StiVariable variable, StiReport report)
        {
            InitializeComponent();

            this.listType = type;
            this.Variable = variable;
            this.Report = report;

            this.buttonInfo = new ButtonListInfo
            {
                Variable = variable,
                Control = this,
                Type = this.listType
            };

            panelItems = new Grid();
            flyoutItems = new Flyout
            {
                Placement = PlacementMode.BottomEdgeAlignedLeft,
                Content = panelItems
            };

            flyoutItems.Closed += FlyoutItems_Closed;
            mainButton.Flyout = flyoutItems;

            // Uses the same merging as GetDialogInfoItem: Float reads as Double, and Byte, Short
            // and Int read as Long. Types outside the switch leave list null, so no items are
            // added.
            switch (type)
            {
                case StiListType.DateTimeList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeList), null, null);
                    break;
                case StiListType.TimeSpanList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanList), null, null);
                    break;
                case StiListType.CharList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(CharList), null, null);
                    break;
                case StiListType.FloatList:
                case StiListType.DoubleList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(DoubleList), null, null);
                    break;
                case StiListType.DecimalList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(DecimalList), null, null);
                    break;
                case StiListType.GuidList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(GuidList), null, null);
                    break;
                case StiListType.StringList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(StringList), null, null);
                    break;
                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(LongList), null, null);
                    break;
                case StiListType.BoolList:
                    this.list = variable.DialogInfo.GetDialogInfoItems(typeof(BoolList), null, null);
                    break;
            }

            if (variable.DialogInfo.AllowUserValues)
            {                
                InitAllowUserValues();
                if ((this.list != null) && (this.list.Count > 0))
                {
                    for (int i = 0; i < this.list.Count; i++)
                    {
                        AddNewItem(this.list[i], true, false);                                               
                    }
                    RefreshItemSelectionText();
                }
            }                
            else
            {
                Init();
                if ((this.list != null) && (this.list.Count > 0))
                {
                    for (int i = 0; i < this.list.Count; i++)
                    {
                        AddNewItem(this.list[i], true, false);
                    }
                    RefreshItemSelectionText();
                }
            }
            // Applies the initial selection to the variable and raises SelectedValue during
            // construction, so handlers attached afterwards miss this first call.
            UpdateHeader();
            UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// With loadXaml false, skips loading and only looks up mainButton from the existing name
        /// scope.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            mainButton = this.FindNameScope()?.Find<StiDropDownButton2>("mainButton");
        }
        #endregion

    }
}
