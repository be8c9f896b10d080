/*
 * Provides a drop-down button that edits a list-typed report variable in a parameters panel. At
 * construction it picks one of two modes from DialogInfo.AllowUserValues. In editable mode the
 * popup holds one typed item control per value, with Add, Remove All and Close entries. In
 * standard mode it shows the predefined dialog items as checkboxes, with a search box, a Select
 * All toggle and an optional MaxSelectedItems cap. Both modes keep their items in
 * listAllowUserValues, which a container item places in the main button's popup. GetResult reads
 * that panel into a typed list, and closing the popup writes the text, label and value back to the
 * report and raises SelectedValue.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary.Helpers;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Controls;
using Stimulsoft.Report.Win.Parameters.Value;

namespace Stimulsoft.Report.Win.Parameters.List
{
    /// <summary>
    /// Kept out of the toolbox because it can only be built in code, from a list type, a variable
    /// and a report.
    /// </summary>
    [ToolboxItem(false)]
    public class StiListButtonXControl : UserControl, IStiValueItemControl, IStiVariableControl, IStiListButtonXControl, IStiControlTheme
    {
        #region Fields
        /// <summary>
        /// Copied from ValidationSettings.MaxSelectedItems in the constructor. A value of zero or
        /// less means no cap, and the cap is enforced only when AllowUserValues is false.
        /// </summary>
        private int maxSelectedItems;
        /// <summary>
        /// Chooses the dialog item class, the editable item control class and the result list class
        /// in the three switch methods below.
        /// </summary>
        private StiListType listType;
        /// <summary>
        /// Shared with every editable item control, and carries the variable, this control and the
        /// list type.
        /// </summary>
        private StiButtonListInfo buttonInfo;
        /// <summary>
        /// Add, Remove All and Close exist only in editable mode and stay null in standard mode,
        /// which is why UpdateFlowLayoutPanelSize checks buttonRemoveAll for null.
        /// </summary>
        private StiButtonItemX buttonAdd;
        private StiButtonItemX buttonRemoveAll;
        private StiButtonItemX buttonClose;
        /// <summary>
        /// Hosts listAllowUserValues inside the popup and is created in both modes; it is hidden
        /// whenever the panel has no children.
        /// </summary>
        private StiControlContainerItemX controlContainerItem;
        /// <summary>
        /// Holds IStiListItemControl user controls in editable mode or StiCheckBox items in
        /// standard mode. Every read of the current selection walks its Controls collection in
        /// order.
        /// </summary>
        private FlowLayoutPanel listAllowUserValues;
        /// <summary>
        /// The find container, find panel, search box and Select All item are created only in
        /// standard mode and stay null in editable mode.
        /// </summary>
        private StiControlContainerItemX controlContainerFind;
        private FlowLayoutPanel panelFind;
        private StiTextBox textBoxFind;
        private StiButtonItemX buttonSelectAll;
        /// <summary>
        /// Set while NewItem_CheckedChanged unchecks a box itself, so the CheckedChanged event that
        /// change raises returns at once instead of re-running the cap check.
        /// </summary>
        private bool lockChecked;
        /// <summary>
        /// While true, CheckStateButtonSelectAll does nothing. Bulk operations set it so that
        /// Select All is not recomputed once per checkbox.
        /// </summary>
        private bool lockCheckState;
        /// <summary>
        /// Nullable theme that the ControlTheme setter passes on to the child items and AddNewItem
        /// applies to each new checkbox.
        /// </summary>
        private StiControlTheme? controlTheme;
        private IContainer components;
        /// <summary>
        /// Created in InitializeComponent before anything else, because both Init methods add their
        /// popup entries to its SubItems.
        /// </summary>
        private StiButtonX mainButton;
        #endregion

        #region IStiValueItemControl
        /// <summary>
        /// Reports a value as specified even when the list is empty or nothing is checked.
        /// </summary>
        public bool IsValueSpecified => true;

        /// <summary>
        /// Each read calls GetResult, which builds a new list from the panel, so repeated reads
        /// within one method build separate lists.
        /// </summary>
        public object Value => this.GetResult();
        #endregion

        #region IStiParameterControl
        /// <summary>
        /// Assigned once in the constructor, before the items are built, because item creation
        /// reads its DialogInfo.
        /// </summary>
        public StiVariable Variable { get; }
        #endregion

        #region IStiListControl
        /// <summary>
        /// Raised by InvokeSelectedValue with the selected values passed as the sender argument and
        /// EventArgs.Empty as the event data.
        /// </summary>
        public event EventHandler SelectedValue;

        /// <summary>
        /// Calls ApplyVariableValue first, and its boolean result decides what subscribers get:
        /// null when it returns true, otherwise the selected values. The variable value is then
        /// stored after the event, so handlers run before the report holds the new value.
        /// </summary>
        public void InvokeSelectedValue()
        {
            var applyVariableValue = StiVariableHelper.ApplyVariableValue(this.Report, this.Variable, this.Value);

            var value = this.Value;
            // A typed list is turned into an object array, so subscribers receive an object[]
            // rather than an IStiList.
            value = value is IStiList ? (value as IStiList).ToObjectArray() : value;

            if (value != null)
                SelectedValue?.Invoke(applyVariableValue ? null : value, EventArgs.Empty);

            StiVariableHelper.SetVariableValue(this.Report, this.Variable, this.Value);
        }

        /// <summary>
        /// Rebuilds the panel to show only the dialog items whose value bindings match the selected
        /// object, for example when another parameter this one depends on changes. The dialog info
        /// is refreshed first so that the candidate items reflect current data.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            StiVariableHelper.RefreshDialogInfo(this.Report, this.Variable);

            var initItems = this.Variable.DialogInfo.GetDialogInfoItems(this.Variable.Type);

            // The KeyObject check below keeps one entry per key. This covers an item that matches
            // through several of its bindings, and also separate items that share an equal key.
            var items = new HashSet<StiDialogInfoItem>();

            var checkedElementsObjects = StiVariableBindingHelper.GetArray(selectedObject);

            foreach (var item in initItems)
            {
                if (item.ValueBinding != null)
                {
                    foreach (var binding in item.ValueBinding)
                    {
                        if (StiVariableBindingHelper.IsEqualBinding(binding, checkedElementsObjects))
                        {
                            if (!items.Any(i => i.KeyObject.Equals(item.KeyObject)))
                                items.Add(item);
                        }
                    }
                }
            }

            // Applies the cap in set order. Once counter reaches the cap, every later item is
            // unchecked, whether or not it was checked. Example with a cap of 2 and states T, F,
            // T, T: counter goes 1, 1, 2, and the fourth item is set to false.
            if (!this.Variable.DialogInfo.AllowUserValues && this.maxSelectedItems > 0)
            {
                var counter = 0;

                foreach (var item in items)
                {
                    if (this.maxSelectedItems == counter)
                        item.Checked = false; 
                    else if (item.Checked)
                        counter++;
                }
            }

            // Resets the width to the same scaled 275 used as the panel's maximum width before the
            // old children are cleared.
            this.listAllowUserValues.Width = StiScale.XXI(275);
            this.listAllowUserValues.SuspendLayout();
            this.listAllowUserValues.Controls.Clear();

            foreach (var item in items)
            {
                // Builds a fresh item of the class that matches the list type and copies the
                // fields into it. Types without a matching class give null and are skipped.
                var newItem = GetDialogInfoItem();

                if (newItem == null) 
                    continue;

                newItem.KeyObject = item.KeyObject;
                newItem.Value = item.Value;
                newItem.Checked = item.Checked;
                newItem.ValueBinding = item.ValueBinding;
                newItem.Label = item.Label;

                // Passes no checkSize, so nothing is laid out per item while layout is suspended;
                // layout resumes once after the loop.
                AddNewItem(newItem);
            }

            // Updates the button text, then container visibility, then Select All, so all three
            // reflect the rebuilt panel.
            this.RefreshItemSelectionText();
            this.UpdateFlowLayoutPanelSize();
            this.CheckStateButtonSelectAll();

            this.listAllowUserValues.ResumeLayout();
        }

        /// <summary>
        /// Maps the list type to a dialog item class. Float shares the double class, while byte,
        /// short and int share the long class. Any other type returns null, and the caller skips
        /// it.
        /// </summary>
        private StiDialogInfoItem GetDialogInfoItem()
        {
            switch (listType)
            {
                case StiListType.DateTimeList:
                    return new StiDateTimeDialogInfoItem();

                case StiListType.TimeSpanList:
                    return new StiTimeSpanDialogInfoItem();

                case StiListType.CharList:
                    return new StiCharDialogInfoItem();

                case StiListType.FloatList:
                case StiListType.DoubleList:
                    return new StiDoubleDialogInfoItem();

                case StiListType.DecimalList:
                    return new StiDecimalDialogInfoItem();

                case StiListType.GuidList:
                    return new StiGuidDialogInfoItem();

                case StiListType.StringList:
                    return new StiStringDialogInfoItem();

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    return new StiLongDialogInfoItem();

                case StiListType.BoolList:
                    return new StiBoolDialogInfoItem();
            }

            return null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter passes a new theme on to the search box, Select All and both containers, then
        /// repaints. Checkboxes already in the panel are not updated here; they take the theme only
        /// when AddNewItem creates them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual StiControlTheme? ControlTheme
        {
            get => controlTheme;
            set
            {
                if (controlTheme != value)
                {
                    controlTheme = value;
                    if (textBoxFind != null)
                        textBoxFind.ControlTheme = value;
                    if (buttonSelectAll != null)
                        buttonSelectAll.ControlTheme = value;
                    if (controlContainerItem != null)
                        controlContainerItem.ControlTheme = value;
                    if (controlContainerFind != null)
                        controlContainerFind.ControlTheme = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor { get; set; }

        /// <summary>
        /// Assigned once in the constructor and passed to the editable item controls and to every
        /// StiVariableHelper call.
        /// </summary>
        public StiReport Report { get; }
        #endregion

        #region Methods.override
        /// <summary>
        /// Insets the main button by I2 on the left and top. If I2 is 2 and I4 is 4, a 200 by 28
        /// control gives a button at (2, 2) sized 195 by 24.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.mainButton.SetBounds(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4 - 1, Height - StiScaleUI.I4);
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// Adds one empty editable item without a dialog item. checkSize is true, so the panel lays
        /// out at once, the new item gets focus and scrolling is enabled.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            AddNewItem(null, true);
        }

        /// <summary>
        /// Clears every item control. With zero children, UpdateFlowLayoutPanelSize then hides the
        /// list container and disables Remove All. The button text is refreshed only when the popup
        /// closes.
        /// </summary>
        private void ButtonRemoveAll_Click(object sender, EventArgs e)
        {
            this.listAllowUserValues.SuspendLayout();
            this.listAllowUserValues.Controls.Clear();
            this.UpdateFlowLayoutPanelSize();
            this.listAllowUserValues.Width = StiScale.XXI(275);
            this.listAllowUserValues.ResumeLayout(true);
        }

        /// <summary>
        /// Commits the edit when the popup closes. The label uses GetValuesString(false), so it
        /// lists the real values instead of the All or zero-selected placeholder that the button
        /// text can show.
        /// </summary>
        private void MainButton_PopupClose(object sender, EventArgs e)
        {
            this.RefreshItemSelectionText();
            this.InvokeSelectedValue();
            StiVariableHelper.SetVariableLabel(this.Report, this.Variable, GetValuesString(false));
            StiVariableHelper.SetVariableValue(this.Report, this.Variable, this.Value);
        }

        /// <summary>
        /// Toggles every checkbox. lockCheckState is held for the whole loop, so the per-box
        /// CheckedChanged handlers do not recompute Select All, although their cap check still
        /// runs.
        /// </summary>
        private void ButtonSelectAll_Click(object sender, EventArgs e)
        {
            lockCheckState = true;

            buttonSelectAll.Checked = !buttonSelectAll.Checked;

            if (buttonSelectAll.Checked)
            {
                int count = 0;
                foreach (var item in this.listAllowUserValues.Controls)
                {
                    var c = item as StiCheckBox;
                    if (c != null && c.Name != "buttonSelectAll")
                    {
                        // Hidden boxes filtered out by the search are counted and checked too.
                        // Example with a cap of 2 and five boxes: the first two become checked,
                        // the other three are unchecked, and Select All is shown unchecked.
                        if (!Variable.DialogInfo.AllowUserValues && maxSelectedItems > 0 && count == maxSelectedItems)
                        {
                            buttonSelectAll.Checked = false;
                            c.Checked = false;
                        }
                        else
                        {
                            c.Checked = true;
                            count++;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in this.listAllowUserValues.Controls)
                {
                    var c = item as StiCheckBox;
                    if (c != null && c.Name != "buttonSelectAll")
                        c.Checked = false;
                }
            }

            // Runs while lockCheckState is still true, so it returns at once and Select All keeps
            // the state set above.
            CheckStateButtonSelectAll();

            lockCheckState = false;
        }

        /// <summary>
        /// Filters the standard-mode checkboxes by case-insensitive substring. The panel is hidden
        /// during the loop and shown afterwards. Empty text matches every box, because Contains on
        /// an empty string is true.
        /// </summary>
        private void TextBox_KeyUp(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            var text = textBox.Text.ToLower();

            this.listAllowUserValues.Visible = false;

            foreach (var item in this.listAllowUserValues.Controls)
            {
                var checkBox = item as StiCheckBox;
                var dialogInfoItem = checkBox.Tag as StiDialogInfoItem;

                if (checkBox != null && dialogInfoItem != null)
                {
                    // Matches against the item's Value, or KeyObject.ToString() when Value is
                    // empty. For dates this is not the short date or time text shown on the
                    // checkbox.
                    var value = string.IsNullOrEmpty(dialogInfoItem.Value) ? dialogInfoItem.KeyObject?.ToString() : dialogInfoItem.Value;

                    checkBox.Visible = (value ?? string.Empty).ToLowerInvariant().Contains(text.ToLowerInvariant());
                }
            }

            this.listAllowUserValues.Visible = true;
        }

        /// <summary>
        /// Enforces the cap when a box becomes checked. If the other boxes already hold
        /// maxSelectedItems checks, the new check is reverted. Example with a cap of 3: three
        /// others are checked, count is 3, 3 is at least 3, so the box is unchecked again.
        /// </summary>
        private void NewItem_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockChecked)
                return;

            var castedSender = (StiCheckBox)sender;

            // Unchecking can never exceed the cap, so only the Select All state needs updating.
            if (!castedSender.Checked)
            {
                this.CheckStateButtonSelectAll();
                return;
            }

            if (!Variable.DialogInfo.AllowUserValues && maxSelectedItems > 0)
            {
                var count = 0;

                for (var i = 0; i < listAllowUserValues.Controls.Count; i++)
                {
                    var dItem = (StiCheckBox)this.listAllowUserValues.Controls[i];

                    if (dItem != castedSender)
                    {
                        if (dItem.Checked)
                            count++;
                    }
                }

                if (count >= maxSelectedItems)
                {
                    // lockChecked makes the CheckedChanged event raised by this revert return at
                    // once.
                    this.lockChecked = true;
                    castedSender.Checked = false;
                    this.lockChecked = false;
                }
            }

            this.CheckStateButtonSelectAll();
        }
        #endregion

        #region Methods
        private void RefreshItemSelectionText()
        {
            this.mainButton.Text = GetValuesString(true);
        }

        /// <summary>
        /// Joins the values with the current culture's list separator followed by a space; with ","
        /// this gives "a, b". In editable mode it returns every item's GetValueStr, with no
        /// placeholder.
        /// </summary>
        private string GetValuesString(bool allowAll = true)
        {
            var separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var sb = new StringBuilder();

            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                for (var i = 0; i < this.listAllowUserValues.Controls.Count; i++)
                {
                    if (this.listAllowUserValues.Controls[i] is IStiListItemControl itemControl)
                    {
                        if (sb.Length > 0)
                            sb.Append($"{separator} ");

                        sb.Append(itemControl.GetValueStr());
                    }
                }
            }
            else
            {
                // A single unchecked box makes isAll false. An empty panel leaves both isEmpty and
                // isAll true.
                var isEmpty = true;
                var isAll = true;

                for (var i = 0; i < this.listAllowUserValues.Controls.Count; i++)
                {
                    if (this.listAllowUserValues.Controls[i] is StiCheckBox check && check.Checked)
                    {
                        if (sb.Length > 0)
                            sb.Append($"{separator} ");

                        sb.Append(check.Text);
                        isEmpty = false;
                    }
                    else
                    {
                        isAll = false;
                    }
                }

                // Only when allowAll is set is the text replaced by a placeholder: the localized
                // NSelected format with 0 when nothing is checked, otherwise the RangeAll text
                // when every box is checked. For an empty panel isEmpty takes precedence.
                if ((isEmpty | isAll) && allowAll)
                {
                    sb.Clear();

                    if (isEmpty)
                        sb.Append($"({string.Format(Loc.Get("Dashboard", "NSelected"), "0")})");
                    else
                        sb.Append($"({Loc.Get("Report", "RangeAll")})");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Changes only visibility and enabled state from the child count; the panel's own AutoSize
        /// handles the size. Remove All is enabled only in editable mode with at least one item.
        /// </summary>
        internal void UpdateFlowLayoutPanelSize()
        {
            if (this.listAllowUserValues.Controls.Count == 0)
            {
                this.controlContainerItem.Visible = false;
               
                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = false;
                
                if (this.buttonRemoveAll != null)
                    this.buttonRemoveAll.Enabled = false;
            }
            else
            {
                if (this.buttonRemoveAll != null)
                    this.buttonRemoveAll.Enabled = this.buttonInfo.Variable.DialogInfo.AllowUserValues;

                this.controlContainerItem.Visible = true;

                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = true;
            }
        }

        /// <summary>
        /// In editable mode it adds a typed item control and returns. In standard mode it builds a
        /// checkbox, which needs a non-null infoItem because its fields are read directly.
        /// </summary>
        private void AddNewItem(StiDialogInfoItem infoItem, bool checkSize = false)
        {
            // Editable version
            if (buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                var itemControl = CreateNewList(infoItem);
                if (itemControl != null)
                {
                    // checkSize is used for single user additions. The panel lays out at once and
                    // the new item gets focus, while bulk loads leave layout to their caller.
                    if (checkSize)
                    {
                        this.listAllowUserValues.SuspendLayout();

                        this.listAllowUserValues.Controls.Add(itemControl as UserControl);
                        UpdateFlowLayoutPanelSize();
                        this.listAllowUserValues.ResumeLayout(true);

                        itemControl.SetFocus();

                        this.listAllowUserValues.AutoScroll = true;
                    }
                    else
                    {
                        this.listAllowUserValues.Controls.Add(itemControl as UserControl);
                    }
                }
                return;
            }

            // Standard version
            var newItem = new StiCheckBox
            {
                Width = listAllowUserValues.Width - StiScale.XXI(42),
                Height = StiScale.YYI(20),
                Checked = infoItem.Checked,
                Margin = new Padding(2),
                Tag = infoItem
            };

            // Checkbox text comes from Value, or else from the key. A DateTime key is formatted by
            // DateTimeType, and a null key gives an empty string.
            if (string.IsNullOrEmpty(infoItem.Value))
            {
                if (this.listType == StiListType.DateTimeList && infoItem.KeyObject is DateTime value)
                    newItem.Text = ConvertDateTimeToString(value);
                else
                    newItem.Text = infoItem.KeyObject == null ? string.Empty : infoItem.KeyObject.ToString();
            }
            else
            {
                newItem.Text = infoItem.Value;
            }

            newItem.ControlTheme = this.controlTheme;
            // The handler is attached after Checked has been set in the initializer, so the
            // initial state does not trigger the cap check.
            newItem.CheckedChanged += NewItem_CheckedChanged;

            this.listAllowUserValues.Controls.Add(newItem);
        }

        /// <summary>
        /// Maps the list type to an editable item control. Float, double and decimal share the
        /// double control here, although GetDialogInfoItem gives decimal its own item class. Only
        /// the DateTime control also receives mainButton. Unmatched types return null, and
        /// AddNewItem then adds nothing.
        /// </summary>
        private IStiListItemControl CreateNewList(StiDialogInfoItem infoItem)
        {
            switch (listType)
            {
                case StiListType.DateTimeList:
                    return new StiListDateTimeItemControl(this.buttonInfo, infoItem, this.mainButton, this.Report);

                case StiListType.TimeSpanList:
                    return new StiListTimeSpanItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.CharList:
                    return new StiListCharItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.FloatList:
                case StiListType.DoubleList:
                case StiListType.DecimalList:
                    return new StiListDoubleItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.GuidList:
                    return new StiListGuidItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.StringList:
                    return new StiListStringItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    return new StiListLongItemControl(this.buttonInfo, infoItem, this.Report);

                case StiListType.BoolList:
                    return new StiListBoolItemControl(this.buttonInfo, infoItem, this.Report);
            }

            return null;
        }

        /// <summary>
        /// Uses the current culture's short date pattern for Date, its short time pattern for Time,
        /// and the default full DateTime text for any other type.
        /// </summary>
        private string ConvertDateTimeToString(DateTime value)
        {
            switch (buttonInfo.Variable.DialogInfo.DateTimeType)
            {
                case StiDateTimeType.Date:
                    return value.ToShortDateString();
                case StiDateTimeType.Time:
                    return value.ToShortTimeString();
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Removes one child with layout suspended. Removing the last item hides the list container
        /// and disables Remove All through UpdateFlowLayoutPanelSize.
        /// </summary>
        public void RemoveItem(Control control)
        {
            this.listAllowUserValues.SuspendLayout();
            this.listAllowUserValues.Controls.Remove(control);
            UpdateFlowLayoutPanelSize();
            this.listAllowUserValues.ResumeLayout(true);
        }

        /// <summary>
        /// Builds the editable popup in the order Add, list container, Remove All, Close. The list
        /// container starts hidden and Remove All starts disabled until items exist.
        /// </summary>
        private void InitEditableVersion()
        {
            this.buttonAdd = new StiButtonItemX();
            this.controlContainerItem = new StiControlContainerItemX();
            this.listAllowUserValues = new FlowLayoutPanel();
            this.buttonRemoveAll = new StiButtonItemX();
            this.buttonClose = new StiButtonItemX();

            this.mainButton.SubItems.AddRange(new BaseItem[] { this.buttonAdd, this.controlContainerItem, this.buttonRemoveAll, this.buttonClose });

            // Add and Remove All set AutoCollapseOnClick to false so the popup stays open after
            // they are clicked. Close sets no Click handler here.
            this.buttonAdd.AutoCollapseOnClick = false;
            this.buttonAdd.GlobalItem = false;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.ThemeAware = true;
            this.buttonAdd.Click += new EventHandler(this.ButtonAdd_Click);
            //
            // controlContainerItem
            //
            this.controlContainerItem.AllowItemResize = false;
            this.controlContainerItem.BeginGroup = true;
            this.controlContainerItem.DrawDelimiter = false;
            this.controlContainerItem.Control = this.listAllowUserValues;
            this.controlContainerItem.GlobalItem = false;
            this.controlContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem.Name = "controlContainerItem";
            this.controlContainerItem.ThemeAware = true;
            this.controlContainerItem.Visible = false;
            //
            // listAllowUserValues
            //
            this.listAllowUserValues.BackColor = Color.Transparent;
            this.listAllowUserValues.Location = new Point(0, 0);

            // MaximumSize caps the panel at 275 by 300 scaled units. With AutoSize and
            // GrowAndShrink, the popup follows the content up to that cap, and AutoScroll, enabled
            // later, handles the overflow.
            this.listAllowUserValues.MaximumSize = new Size(StiScale.XXI(275), StiScale.YYI(300));
            this.listAllowUserValues.Name = "listAllowUserValues";
            this.listAllowUserValues.Size = new Size(StiScale.XXI(275), 0);
            this.listAllowUserValues.TabIndex = 0;
            listAllowUserValues.FlowDirection = FlowDirection.TopDown;
            listAllowUserValues.WrapContents = false;
            listAllowUserValues.Padding = new Padding(0, 0, StiScale.XXI(20), 0);
            listAllowUserValues.AutoSize = true;
            this.listAllowUserValues.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            //
            // StiButtonRemoveAllItemX
            //
            this.buttonRemoveAll.BeginGroup = true;
            this.buttonRemoveAll.AutoCollapseOnClick = false;
            this.buttonRemoveAll.Enabled = false;
            this.buttonRemoveAll.GlobalItem = false;
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            // This fixed text is overwritten by the localized text set under Localization below.
            this.buttonRemoveAll.Text = "Remove All";
            this.buttonRemoveAll.ThemeAware = true;
            this.buttonRemoveAll.Click += new EventHandler(this.ButtonRemoveAll_Click);
            //
            // StiButtonCloseItemX
            //
            this.buttonClose.GlobalItem = false;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.ThemeAware = true;
            this.buttonClose.Text = StiLocalization.Get("Buttons", "Close");
            //
            // Localization
            //
            this.buttonAdd.Text = StiLocalization.Get("FormDictionaryDesigner", "NewItem");
            this.buttonRemoveAll.Text = StiLocalization.Get("Buttons", "RemoveAll");
        }

        /// <summary>
        /// Builds the standard popup in the order search box, Select All, list container. The
        /// search container starts visible but is hidden by UpdateFlowLayoutPanelSize when no items
        /// load.
        /// </summary>
        private void InitStandardVersion()
        {
            controlContainerItem = new StiControlContainerItemX();

            listAllowUserValues = new FlowLayoutPanel();

            controlContainerFind = new StiControlContainerItemX();

            panelFind = new FlowLayoutPanel();

            textBoxFind = new StiTextBox
            {
                Dock = DockStyle.Fill,
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                Width = StiScale.XXI(253)
            };
            textBoxFind.KeyUp += TextBox_KeyUp;
            panelFind.Controls.Add(textBoxFind);

            // Select All starts checked and draws a menu checkbox. The ampersand is removed from
            // the localized menu text, because in a Windows Forms menu string it marks an access
            // key.
            buttonSelectAll = new StiButtonItemX
            {
                AutoCollapseOnClick = false,
                GlobalItem = false,
                BeginGroup = true,
                Name = "buttonSelectAll",
                Text = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", ""),
                Checked = true,
                ShowMenuCheckBox = true
            };

            buttonSelectAll.Click += ButtonSelectAll_Click;
            //
            // mainButton
            //
            this.mainButton.SubItems.AddRange(
                new BaseItem[] { this.controlContainerFind, buttonSelectAll,   this.controlContainerItem});
            //
            // controlContainerItem
            //
            this.controlContainerItem.AllowItemResize = false;
            this.controlContainerItem.BeginGroup = true;
            this.controlContainerItem.DrawDelimiter = false;
            this.controlContainerItem.Control = this.listAllowUserValues;
            this.controlContainerItem.GlobalItem = false;
            this.controlContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem.Name = "controlContainerItem";
            this.controlContainerItem.ThemeAware = true;
            this.controlContainerItem.Visible = false;
            //
            // controlContainerFind
            //
            this.controlContainerFind.AllowItemResize = false;
            this.controlContainerFind.BeginGroup = true;
            this.controlContainerFind.Control = this.textBoxFind;
            this.controlContainerFind.GlobalItem = false;
            this.controlContainerFind.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerFind.Name = "controlContainerFind";
            this.controlContainerFind.ThemeAware = true;
            this.controlContainerFind.Visible = true;
            //
            // listAllowUserValues
            //
            this.listAllowUserValues.AutoScroll = true;
            this.listAllowUserValues.BackColor = Color.Transparent;
            this.listAllowUserValues.Location = new Point(0, 0);

            this.listAllowUserValues.MaximumSize = new Size(StiScale.XXI(275), StiScale.YYI(300));
            this.listAllowUserValues.Name = "listAllowUserValues";
            this.listAllowUserValues.Size = new Size(StiScale.XXI(275), 0);
            this.listAllowUserValues.TabIndex = 0;
            listAllowUserValues.FlowDirection = FlowDirection.TopDown;
            listAllowUserValues.WrapContents = false;
            listAllowUserValues.Padding = new Padding(0, 0, StiScale.XXI(20), 0);
            listAllowUserValues.AutoSize = true;
            this.listAllowUserValues.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// Sets Select All to true only when every checkbox tagged with a dialog item is checked;
        /// an empty panel also gives true. It returns early in editable mode, where buttonSelectAll
        /// is null, and while lockCheckState is set.
        /// </summary>
        private void CheckStateButtonSelectAll()
        {
            if (lockCheckState)
                return;

            if (buttonSelectAll == null)
                return;

            var state = true;
            foreach (var item in this.listAllowUserValues.Controls)
            {
                var c = item as StiCheckBox;
                if (c != null && c.Tag is StiDialogInfoItem && !c.Checked)
                {
                    state = false;
                    break;
                }
            }
            buttonSelectAll.Checked = state;
        }

        /// <summary>
        /// Creates a new typed list for the list type on each call. Unlike the item mappings above,
        /// byte, short, int and float each get their own list class here.
        /// </summary>
        public object GetResult()
        {
            IStiList list = null;

            switch (this.listType)
            {
                case StiListType.DateTimeList:
                    list = new DateTimeList();
                    break;

                case StiListType.TimeSpanList:
                    list = new TimeSpanList();
                    break;

                case StiListType.CharList:
                    list = new CharList();
                    break;

                case StiListType.ByteList:
                    list = new ByteList();
                    break;

                case StiListType.FloatList:
                    list = new FloatList();
                    break;

                case StiListType.DoubleList:
                    list = new DoubleList();
                    break;

                case StiListType.DecimalList:
                    list = new DecimalList();
                    break;

                case StiListType.GuidList:
                    list = new GuidList();
                    break;

                case StiListType.StringList:
                    list = new StringList();
                    break;

                case StiListType.ShortList:
                    list = new ShortList();
                    break;

                case StiListType.IntList:
                    list = new IntList();
                    break;

                case StiListType.LongList:
                    list = new LongList();
                    break;

                case StiListType.BoolList:
                    list = new BoolList();
                    break;
            }

            // In editable mode every item control's Value is added in panel order, checked or not.
            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                foreach (IStiListItemControl itemControl in this.listAllowUserValues.Controls)
                {
                    var value = itemControl.Value;
                    list.AddElement(value);
                }
            }
            else
            {
                // In standard mode only checked boxes add their KeyObject. An element that
                // AddElement rejects is reported in a message box and skipped, and the remaining
                // boxes are still processed.
                foreach (var item in this.listAllowUserValues.Controls)
                {
                    var c = item as StiCheckBox;

                    if (c.Checked)
                    {
                        var itemControl = c.Tag as StiDialogInfoItem;

                        if (itemControl != null)
                        {
                            try
                            {
                                list.AddElement(itemControl.KeyObject);
                            }
                            catch (Exception exception)
                            {
                                StiMessageBox.Show(this.FindForm(), exception.Message, StiLocalization.Get("Errors", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }

            return list;
        }
        
        /// <summary>
        /// Returns the Checked flags of the panel's direct checkbox children in panel order, and an
        /// empty array if there are none.
        /// </summary>
        public bool[] GetChecked()
        {
            return this.listAllowUserValues.Controls.Cast<Control>().Where(c => c is StiCheckBox).Cast<StiCheckBox>().Select(c => c.Checked).ToArray();
        }
        #endregion

        #region Events
        /// <summary>
        /// Builds the shared info object that every editable item control receives.
        /// </summary>
        private void CreateButtonListInfo(StiListType type, StiVariable variable)
        {
            this.buttonInfo = new StiButtonListInfo
            {
                Variable = variable,
                Control = this,
                Type = type,
            };
        }

        /// <summary>
        /// Picks the list type whose dialog items are loaded. Byte, short and int read as LongList
        /// and float reads as DoubleList. Unmatched types return null, which list?.ForEach in
        /// CreateAndFillListOfItems tolerates.
        /// </summary>
        private List<StiDialogInfoItem> FillItemsFromDialogInfo(StiListType type)
        {
            switch (type)
            {
                case StiListType.DateTimeList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeList));

                case StiListType.TimeSpanList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanList));

                case StiListType.CharList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(CharList));

                case StiListType.FloatList:
                case StiListType.DoubleList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(DoubleList));

                case StiListType.DecimalList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(DecimalList));

                case StiListType.GuidList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(GuidList));

                case StiListType.StringList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(StringList));

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(LongList));

                case StiListType.BoolList:
                    return Variable.DialogInfo.GetDialogInfoItems(typeof(BoolList));
            }
            return null;
        }

        /// <summary>
        /// Builds the popup for the mode, then adds every item under suspended layout.
        /// lockCheckState is held throughout so Select All is not recomputed per item; the
        /// constructor syncs it once afterwards. ResumeLayout(false) does not force an immediate
        /// layout.
        /// </summary>
        private void CreateAndFillListOfItems(List<StiDialogInfoItem> list)
        {
            lockCheckState = true;
            //  Editable version
            if (Variable.DialogInfo.AllowUserValues)
            {
                InitEditableVersion();
                this.listAllowUserValues.SuspendLayout();
                list?.ForEach(i => AddNewItem(i));

                this.RefreshItemSelectionText();
                this.UpdateFlowLayoutPanelSize();
                this.listAllowUserValues.AutoScroll = true;
                this.listAllowUserValues.ResumeLayout(false);
            }
            else
            {
                // Standard version
                InitStandardVersion();
                this.listAllowUserValues.SuspendLayout();
                list?.ForEach(i => AddNewItem(i));

                this.RefreshItemSelectionText();
                this.UpdateFlowLayoutPanelSize();
                this.listAllowUserValues.AutoScroll = true;
                this.listAllowUserValues.ResumeLayout(false);
            }
            lockCheckState = false;
        }
        #endregion

        #region.ctor
        /// <summary>
        /// The order matters. InitializeComponent must run first because mainButton is configured
        /// at once, and Variable, Report and maxSelectedItems must be set before the items are
        /// built. Setting Width and Height here raises OnSizeChanged, which resizes mainButton.
        /// </summary>
        public StiListButtonXControl(StiListType type, StiVariable variable, StiReport report)
        {
            InitializeComponent();

            mainButton.TextAlignment = StiParameterHelper.GetButtonTextAlignment(report.ParameterAlignment);
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            Height = StiUX.DefaultParameterHeight;

            listType = type;
            this.Variable = variable;
            this.Report = report;
            this.maxSelectedItems = variable.DialogInfo.ValidationSettings.MaxSelectedItems;

            CreateButtonListInfo(type, variable);

            // Trims the variable's own CheckedStates array in place so that at most
            // maxSelectedItems entries stay true. Example with a cap of 1: true, true, false
            // becomes true, false, false.
            if (!this.Variable.DialogInfo.AllowUserValues && this.maxSelectedItems > 0)
            {
                var counter = 0;

                for (var i = 0; i < this.Variable.DialogInfo.CheckedStates.Length; i++)
                {
                    if (this.maxSelectedItems == counter)
                        this.Variable.DialogInfo.CheckedStates[i] = false; 
                    else if (this.Variable.DialogInfo.CheckedStates[i])
                        counter++;
                }
            }

            var items = FillItemsFromDialogInfo(type);

            // Items hidden by a binding variable are removed before any control is created.
            items = StiFilterDialogInfoHelper.FilterByHiddenBindingVariable(this.Report, this.Variable, items);

            CreateAndFillListOfItems(items);
            // Runs after lockCheckState has been released, so Select All matches the loaded
            // checkboxes.
            CheckStateButtonSelectAll();

            // The final width comes from StiParameterHelper.NewRequestProcessing, given the
            // variable and the width set above.
            this.Width = StiParameterHelper.NewRequestProcessing(variable, this.Width);
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoExpandOnClick makes a click open the popup, and PopupClose is wired to the handler
        /// that commits the value. The fixed 203 by 28 sizes are replaced by the constructor and
        /// OnSizeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainButton = new StiButtonX();
            this.SuspendLayout();
            //
            // mainButton
            //
            this.mainButton.AccessibleRole = AccessibleRole.PushButton;
            this.mainButton.AutoExpandOnClick = true;
            this.mainButton.ColorTable = eButtonColor.BlueWithBackground;
            this.mainButton.FocusCuesEnabled = false;
            this.mainButton.Location = new Point(0, 0);
            this.mainButton.LockClosePopup = false;
            this.mainButton.Name = "mainButton";
            this.mainButton.ShowArrow = true;
            this.mainButton.Size = new Size(203, 28);
            this.mainButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.mainButton.TabIndex = 0;
            this.mainButton.PopupClose += new EventHandler(this.MainButton_PopupClose);
            //
            // StiListButtonXControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mainButton);
            this.Name = "StiListButtonXControl";
            this.Size = new Size(203, 28);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
