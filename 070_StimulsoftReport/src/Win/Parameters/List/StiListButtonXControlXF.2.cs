/*
 * A drop-down button for editing a list-typed report variable. The constructor builds the button,
 * then Init fills its popup with a search box, a select-all item and a panel holding one entry per
 * dialog item. Entries are plain checkboxes when the variable's dialog info does not allow user
 * values, and typed editable item controls when it does. Closing the popup refreshes the caption,
 * rebuilds the list through GetResult and pushes it into the report and to SelectedValue
 * subscribers. FilterValues repopulates the panel with only the items bound to a given object, and
 * lockCheckState stops the select-all item from re-evaluating while it sets every checkbox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Win.Controls;
using Stimulsoft.Report.Win.Parameters.Value;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListButtonXControlXF : UserControl, IStiValueItemControl, IStiVariableControl, IStiListButtonXControl
    {
        #region Fields
        /// <summary>
        /// Chooses the dialog item class, the item control class and the result list class. Float
        /// and Double share double items and controls, and Byte, Short, Int and Long share long
        /// ones, but GetResult still creates the exact list type.
        /// </summary>
        private StiListType listType;
        private StiButtonListInfo buttonInfo;
        private StiControlContainerItemX controlContainerItem;
        /// <summary>
        /// Holds the panel entries in both modes: typed item controls when user values are allowed,
        /// StiCheckBox entries tagged with their StiDialogInfoItem otherwise.
        /// </summary>
        private StiListPanelXControl listAllowUserValues;

        private StiControlContainerItemX controlContainerFind;
        private FlowLayoutPanel panelFind;
        private StiTextBox textBoxFind;
        private StiButtonItemX buttonSelectAll;
        
        /// <summary>
        /// Set while ButtonSelectAll_Click changes checkboxes, so their CheckedChanged handlers
        /// skip CheckStateButtonSelectAll.
        /// </summary>
        private bool lockCheckState;

        private System.ComponentModel.IContainer components;
        private StiButtonX mainButton;

        /// <summary>
        /// Always true, because the control always yields a list, which may be empty.
        /// </summary>
        public bool IsValueSpecified => true;
        #endregion

        /// <summary>
        /// Object value.
        /// </summary>
        public object Value
        {
            get
            {
                // Rebuilt from the panel on every read, so each access returns a new list object.
                return GetResult();
            }
        }

        public StiVariable Variable { get; }

        /// <summary>
        /// Occurs when the object value has been changed.
        /// </summary>
        public event EventHandler SelectedValue;

        #region Methods
        /// <summary>
        /// Sets the value of the variable to the report.
        /// </summary>
        public void InvokeSelectedValue()
        {
            // When ApplyVariableValue reports the value as handled, subscribers get null as the
            // sender instead of the value.
            var handled = StiVariableHelper.ApplyVariableValue(Report, Variable, Value);
            var obj = Value;
            // An IStiList is converted to an object array before it is passed, as the event
            // sender, to SelectedValue handlers.
            obj = obj is IStiList ? (obj as IStiList).ToObjectArray() : obj;
            if (obj != null)
                SelectedValue?.Invoke(handled ? null : obj, EventArgs.Empty);

            // Runs after the event has been raised, so the variable is written again once handlers
            // have run.
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        public void FilterValues(object selectedObject)
        {
            // Refreshes the dialog info first, so the items below reflect the variable's current
            // data.
            StiVariableHelper.RefreshDialogInfo(Report, Variable);

            //show only items that related to selected items
            var variableInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type);
            // An item is added only once even if several of its bindings match, and only the first
            // item for a given KeyObject is kept.
            var finalItems = new HashSet<StiDialogInfoItem>();

            // The selected object is turned into a binding array once and compared with every
            // ValueBinding entry of every item.
            var binding = Dictionary.Helpers.StiVariableBindingHelper.GetArray(selectedObject);

            foreach (var item in variableInfoItems)
            {
                if (item.ValueBinding != null)
                {
                    foreach (var bindObj in item.ValueBinding)
                    {
                        if (Dictionary.Helpers.StiVariableBindingHelper.IsEqualBinding(bindObj, binding))
                        {
                            if (!finalItems.Any(i => i.KeyObject.Equals(item.KeyObject)))
                            {
                                finalItems.Add(item);
                            }
                        }
                    }
                }
            }

            // The panel width is reset before new entries are added, because checkbox widths are
            // derived from it in AddNewItem.
            this.listAllowUserValues.Width = StiScale2.XXI(275);
            this.listAllowUserValues.ControlsClear();
            foreach (var d in finalItems)
            {
                // Copies are added rather than the dialog info items themselves. Null is returned
                // for an unmatched list type, and that item is skipped.
                var newItem = GetDialogInfoItem();
                if (newItem != null)
                {
                    newItem.KeyObject = d.KeyObject;
                    newItem.Value = d.Value;
                    newItem.Checked = d.Checked;
                    newItem.ValueBinding = d.ValueBinding;
                    newItem.Label = d.Label;
                    // checkSize is false, so no per-item relayout or focus happens. Visibility and
                    // the caption are updated once after the loop.
                    AddNewItem(newItem, false);
                }
            }
            RefreshItemSelectionText();
            UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Maps list types to item classes with the same grouping the constructor uses for
        /// GetDialogInfoItems.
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
                default:
                    return null;
            }
        }
        #endregion

        public StiReport Report { get; }

        #region Handlers
        
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Insets the button by I2 on the left and top and trims I4 from the size, with one
            // extra pixel off the width.
            this.mainButton.SetBounds(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4 - 1, Height - StiScaleUI.I4);
        }

        /// <summary>
        /// Order matters: the caption is recalculated, then subscribers are notified, and then the
        /// variable's label (the full value list, never the "all" text) and value are stored.
        /// </summary>
        private void MainButton_PopupClose(object sender, EventArgs e)
        {
            // calculate button text
            RefreshItemSelectionText();

            //send changing event
            InvokeSelectedValue();

            StiVariableHelper.SetVariableLabel(this.Report, Variable, GetValuesString(false));
            StiVariableHelper.SetVariableValue(this.Report, Variable, Value);
        }

        private void ButtonSelectAll_Click(object sender, EventArgs e)
        {
            // Without the lock, every checkbox change would fire CheckStateButtonSelectAll and
            // could reset the select-all state partway through the loop.
            this.lockCheckState = true;
            
            // The item toggles its own state, and each checkbox is then set to match. Entries that
            // are not CheckBox, such as typed item controls, are left as they are.
            buttonSelectAll.Checked = !buttonSelectAll.Checked;
            foreach (var c in this.listAllowUserValues.UIControls)
            {
                var checkBox = c as CheckBox;
                if (checkBox != null && checkBox.Name != "buttonSelectAll")
                    checkBox.Checked = buttonSelectAll.Checked;
            }

            this.lockCheckState = false;
        }

        private void TextBox_KeyUp(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            // Only lower-cases the text; the panel applies the filter when FilterText is set.
            this.listAllowUserValues.FilterText = textBox.Text.ToLower();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Calculate size and show text about selected items on the button
        /// </summary>
        private void RefreshItemSelectionText()
        {
            string str = GetValuesString();
            // Long captions are cut to 23 characters plus "...". A 30-character string becomes 26
            // characters, and exactly 23 characters still gets "..." because the test is >=.
            mainButton.Text = str.Length >= 23 ? str.Substring(0, 23) + "..." : str;
        }

        /// <summary>
        /// Joins entries with the culture list separator and a space, such as "a, b" when the
        /// separator is a comma. allowAll false always returns the real values instead of a
        /// summary.
        /// </summary>
        private string GetValuesString(bool allowAll = true)
        {
            var listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var stringBuilder = new StringBuilder();
            // In user-values mode every item control contributes its value string; there is no
            // checked state and no summary text.
            if (buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                for (int index = 0; index < this.listAllowUserValues.UIControls.Count; index++)
                {
                    var listItemControl = this.listAllowUserValues.UIControls[index] as IStiListItemControl;
                    if (listItemControl != null)
                    {
                        if (stringBuilder.Length > 0)
                            stringBuilder.Append(listSeparator + " ");

                        stringBuilder.Append(listItemControl.GetValueStr());
                    }
                }
            }
            else
            {
                // In checkbox mode, any control that is not a checked CheckBox counts as unchecked
                // and clears the all flag.
                var all = true;
                var none = true;
                for (int index = 0; index < this.listAllowUserValues.UIControls.Count; index++)
                {
                    var checkBox = this.listAllowUserValues.UIControls[index] as CheckBox;
                    if (checkBox != null && checkBox.Checked)
                    {
                        if (stringBuilder.Length > 0)
                            stringBuilder.Append(listSeparator + " ");
                        stringBuilder.Append(checkBox.Text);
                        none = false;
                    }
                    else
                        all = false;
                }
                // With all or none checked, the list is replaced by a localized "all" or "0
                // selected" text. An empty panel leaves both flags true and takes the "0 selected"
                // branch.
                if ((all | none) && allowAll)
                {
                    stringBuilder.Clear();
                    if (none)
                        stringBuilder.Append("(" + string.Format(Loc.Get("Dashboard", "NSelected"), "0") + ")");
                    else
                        stringBuilder.Append("(" + Loc.Get("Report", "RangeAll") + ")");
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Only toggles visibility: the list container and the search box are hidden while the
        /// panel has no entries and shown otherwise.
        /// </summary>
        internal void UpdateFlowLayoutPanelSize()
        {
            if (listAllowUserValues.UIControls.Count == 0)
            {
                this.controlContainerItem.Visible = false;
                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = false;
            }
            else
            {
                this.controlContainerItem.Visible = true;
                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = true;
            }
        }

        /// <summary>
        /// checkSize true is for a single interactive add: layout is suspended around the add and
        /// visibility update, and the new control then gets focus.
        /// </summary>
        private void AddNewItem(StiDialogInfoItem infoItem, bool checkSize)
        {
            if (buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                IStiListItemControl control = null;
                switch (this.listType)
                {
                    case StiListType.DateTimeList:
                        // Only the DateTime item control is also given mainButton.
                        control = new StiListDateTimeItemControl(this.buttonInfo, infoItem, mainButton, Report);
                        break;
                    case StiListType.TimeSpanList:
                        control = new StiListTimeSpanItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.CharList:
                        control = new StiListCharItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.FloatList:
                    case StiListType.DoubleList:
                    case StiListType.DecimalList:
                        control = new StiListDoubleItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.GuidList:
                        control = new StiListGuidItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.StringList:
                        control = new StiListStringItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.ByteList:
                    case StiListType.ShortList:
                    case StiListType.IntList:
                    case StiListType.LongList:
                        control = new StiListLongItemControl(this.buttonInfo, infoItem, Report);
                        break;
                    case StiListType.BoolList:
                        control = new StiListBoolItemControl(this.buttonInfo, infoItem, Report);
                        break;
                }
                if (control != null)
                {
                    if (checkSize)
                    {
                        this.listAllowUserValues.SuspendLayout();
                        this.listAllowUserValues.ControlsAdd(control as UserControl);
                        UpdateFlowLayoutPanelSize();
                        this.listAllowUserValues.ResumeLayout(true);
                        control.SetFocus();
                    }
                    else
                        this.listAllowUserValues.ControlsAdd(control as UserControl);
                }
            }
            else
            {
                // Checkbox width follows the current panel width minus a scaled margin. Tag keeps
                // the info item, which GetResult and CheckStateButtonSelectAll rely on.
                var checkBox = new StiCheckBox()
                {
                    Width = this.listAllowUserValues.Width - StiScale2.XXI(42),
                    Height = StiScale2.YYI(20),
                    Margin = new Padding(2),
                    Checked = infoItem.Checked,
                    Tag = infoItem
                };
                // A non-empty Value is the display label. Otherwise the key is shown, DateTime
                // keys are formatted by the variable's DateTimeType, and a null key shows empty
                // text.
                if (string.IsNullOrEmpty(infoItem.Value))
                {
                    var v = infoItem.KeyObject;
                    if (listType == StiListType.DateTimeList && v is DateTime)
                    {
                        var d = (DateTime)v;
                        switch (buttonInfo.Variable.DialogInfo.DateTimeType)
                        {
                            case StiDateTimeType.DateAndTime:
                                checkBox.Text = d.ToString();
                                break;
                            case StiDateTimeType.Date:
                                checkBox.Text = d.ToShortDateString();
                                break;
                            case StiDateTimeType.Time:
                                checkBox.Text = d.ToShortTimeString();
                                break;
                        }
                    }
                    else
                        checkBox.Text = infoItem.KeyObject == null ? string.Empty : infoItem.KeyObject.ToString();
                }
                else
                    checkBox.Text = infoItem.Value;

                // Each user click on a checkbox re-evaluates whether the select-all item should
                // look checked.
                checkBox.CheckedChanged += (sender, args) =>
                {
                    CheckStateButtonSelectAll();
                };

                this.listAllowUserValues.ControlsAdd(checkBox);
            }
            // The panel is rebuilt after every add, in both modes.
            this.listAllowUserValues.Build();
        }

        public void RemoveItem(Control control)
        {
            // Layout is suspended so removing the control and updating visibility cause a single
            // relayout.
            listAllowUserValues.SuspendLayout();
            listAllowUserValues.ControlsRemove(control);
            UpdateFlowLayoutPanelSize();
            listAllowUserValues.ResumeLayout(true);
        }

        /// <summary>
        /// Needs mainButton from InitializeComponent. Popup order is search box, select-all item,
        /// then the list container.
        /// </summary>
        private void Init()
        {
            controlContainerItem = new StiControlContainerItemX();
            listAllowUserValues = new StiListPanelXControl(Report);
            controlContainerFind = new StiControlContainerItemX();
            panelFind = new FlowLayoutPanel();
            textBoxFind = new StiTextBox { Dock = DockStyle.Fill, Hint = StiLocalization.Get("Editor", "TypeToSearch"), Width = StiScale2.XXI(286) };
            textBoxFind.KeyUp += new KeyEventHandler(this.TextBox_KeyUp);
            panelFind.Controls.Add(textBoxFind);
            buttonSelectAll = new StiButtonItemX();

            // The items are attached to the button before they are configured below.
            mainButton.SubItems.AddRange(new BaseItem[] { controlContainerFind, buttonSelectAll, controlContainerItem});
            // 
            // controlContainerItem
            // 
            controlContainerItem.AllowItemResize = false;
            controlContainerItem.BeginGroup = true;
            controlContainerItem.Control = listAllowUserValues;
            controlContainerItem.GlobalItem = false;
            controlContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem.Name = "controlContainerItem";
            controlContainerItem.ThemeAware = true;
            // The list starts hidden and is shown by UpdateFlowLayoutPanelSize once entries exist.
            controlContainerItem.Visible = false;
            // 
            // controlContainerFind
            // 
            controlContainerFind.AllowItemResize = false;
            controlContainerFind.BeginGroup = true;
            controlContainerFind.Control = textBoxFind;
            controlContainerFind.GlobalItem = false;
            controlContainerFind.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerFind.Name = "controlContainerFind";
            controlContainerFind.ThemeAware = true;
            controlContainerFind.Visible = true;
            // 
            // StiListPanelXControl
            // 
            listAllowUserValues.BackColor = System.Drawing.Color.Transparent;
            listAllowUserValues.Location = new System.Drawing.Point(0, 0);
            listAllowUserValues.MaximumSize = new System.Drawing.Size(StiScale2.XXI(300), StiScale2.YYI(300));
            listAllowUserValues.Name = "listAllowUserValues";
            listAllowUserValues.Size = new System.Drawing.Size(StiScale2.XXI(290), StiScale2.YYI(300));
            listAllowUserValues.TabIndex = 0;
            listAllowUserValues.Padding = new Padding(0, 0, 0, 0);
            // 
            // buttonSelectAll
            // 
            buttonSelectAll.AutoCollapseOnClick = false;
            buttonSelectAll.GlobalItem = false;
            buttonSelectAll.BeginGroup = true;
            buttonSelectAll.Name = "buttonSelectAll";
            buttonSelectAll.Text = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", "");
            // Starts checked. The constructor then calls CheckStateButtonSelectAll to sync it with
            // the initial checkbox states.
            buttonSelectAll.Checked = true;
            buttonSelectAll.ShowMenuCheckBox = true;
            buttonSelectAll.Click += new EventHandler(this.ButtonSelectAll_Click);
        }

        private void CheckStateButtonSelectAll()
        {
            // Skipped while ButtonSelectAll_Click is setting checkboxes itself.
            if (this.lockCheckState)
                return;

            var selAll = true;

            //check if all selected, if yes, set Select All to Checked
            foreach (var c in this.listAllowUserValues.UIControls)
            {
                var cBox = c as StiCheckBox;
                // Only StiCheckBox entries tagged with a dialog item are counted, so item controls
                // in user-values mode never affect the result. An empty panel leaves selAll true.
                if (cBox != null && cBox.Tag is StiDialogInfoItem)
                {
                    if (!cBox.Checked)
                    {
                        selAll = false;
                        break;
                    }
                }
            }

            buttonSelectAll.Checked = selAll;
        }

        /// <summary>
        /// Returns value of contols.
        /// </summary>
        public object GetResult()
        {
            // The list type is exact here, for example IntList for IntList, unlike the shared long
            // items and controls used for display and editing.
            IStiList result = null;
            switch (this.listType)
            {
                case StiListType.DateTimeList:
                    result = new DateTimeList();
                    break;
                case StiListType.TimeSpanList:
                    result = new TimeSpanList();
                    break;
                case StiListType.CharList:
                    result = new CharList();
                    break;
                case StiListType.ByteList:
                    result = new ByteList();
                    break;
                case StiListType.FloatList:
                    result = new FloatList();
                    break;
                case StiListType.DoubleList:
                    result = new DoubleList();
                    break;
                case StiListType.DecimalList:
                    result = new DecimalList();
                    break;
                case StiListType.GuidList:
                    result = new GuidList();
                    break;
                case StiListType.StringList:
                    result = new StringList();
                    break;
                case StiListType.ShortList:
                    result = new ShortList();
                    break;
                case StiListType.IntList:
                    result = new IntList();
                    break;
                case StiListType.LongList:
                    result = new LongList();
                    break;
                case StiListType.BoolList:
                    result = new BoolList();
                    break;
            }
            if (buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                // In user-values mode each panel entry is cast to IStiListItemControl and its
                // current value is added, in panel order.
                foreach (var c in this.listAllowUserValues.UIControls)
                {
                    var c1 = (IStiListItemControl)c;
                    result.AddElement(c1.Value);
                }
            }
            else
            {
                // In checkbox mode only checked, tagged checkboxes add their item's KeyObject, so
                // the list holds keys and not display labels.
                foreach (Control control in listAllowUserValues.UIControls)
                {
                    var cb = (CheckBox)control;
                    if (cb.Checked && cb.Tag is StiDialogInfoItem)
                    {
                        result.AddElement(((StiDialogInfoItem)cb.Tag).KeyObject);
                    }
                }
            }

            return result;
        }
        #endregion

        public StiListButtonXControlXF(StiListType type, StiVariable variable, StiReport report)
        {
            InitializeComponent();
 
            mainButton.TextAlignment = StiParameterHelper.GetButtonTextAlignment(report.ParameterAlignment);

            // A positive report ParameterWidth is scaled and used; otherwise the default width
            // applies. The final width is adjusted again at the end of the constructor.
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            Height = StiUX.DefaultParameterHeight;

            listType = type;
            Variable = variable;
            Report = report;

            this.buttonInfo = new StiButtonListInfo
            {
                Variable = variable,
                Control = this,
                Type = listType
            };

            // Trims the variable's own CheckedStates in place to MaxSelectedItems. With a maximum
            // of 2 and states T,F,T,T,T, the first two true states are kept and the rest are
            // cleared, giving T,F,T,F,F.
            if (!Variable.DialogInfo.AllowUserValues && Variable.DialogInfo.ValidationSettings.MaxSelectedItems > 0)
            {
                var selectedCount = 0;
                for (var i = 0; i < Variable.DialogInfo.CheckedStates.Length; i++)
                {
                    // The count is compared before the current state is read, so once the maximum
                    // is reached every later state is set to false.
                    if (Variable.DialogInfo.ValidationSettings.MaxSelectedItems == selectedCount)
                        Variable.DialogInfo.CheckedStates[i] = false;
                    else if (Variable.DialogInfo.CheckedStates[i])
                        selectedCount++;
                }
            }

            List<StiDialogInfoItem> listInfo = null;
            // Byte, Short, Int and Long all read items as LongList, and Float and Double as
            // DoubleList, the same grouping as GetDialogInfoItem.
            switch (type)
            {
                case StiListType.DateTimeList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeList));
                    break;
                case StiListType.TimeSpanList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanList));
                    break;
                case StiListType.CharList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(CharList));
                    break;
                case StiListType.FloatList:
                case StiListType.DoubleList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(DoubleList));
                    break;
                case StiListType.DecimalList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(DecimalList));
                    break;
                case StiListType.GuidList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(GuidList));
                    break;
                case StiListType.StringList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(StringList));
                    break;
                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(LongList));
                    break;
                case StiListType.BoolList:
                    listInfo = variable.DialogInfo.GetDialogInfoItems(typeof(BoolList));
                    break;
            }

            // Init must run after InitializeComponent, which creates mainButton, and before
            // AddNewItem, which needs the panel.
            Init();
            this.listAllowUserValues.SuspendLayout();
            // The caption is computed only when there are items. Layout stays suspended for the
            // whole bulk add.
            if (listInfo != null && listInfo.Count != 0)
            {
                for (var i = 0; i < listInfo.Count; ++i)
                    AddNewItem(listInfo[i], false);
                RefreshItemSelectionText();
            }
            // Syncs the select-all item with the initial, possibly trimmed, checked states.
            CheckStateButtonSelectAll();
            UpdateFlowLayoutPanelSize();
            this.listAllowUserValues.ResumeLayout(false);

            buttonSelectAll.ShowMenuCheckBox = true;

            Width = StiParameterHelper.NewRequestProcessing(variable, Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates mainButton, which opens its popup on click, and wires PopupClose, the point
        /// where edited values are committed.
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
            this.mainButton.ColorTable = eButtonColor.OrangeWithBackground;
            this.mainButton.FocusCuesEnabled = false;
            this.mainButton.Location = new System.Drawing.Point(0, 0);
            this.mainButton.LockClosePopup = false;
            this.mainButton.Name = "mainButton";
            this.mainButton.Padding = new Padding(2);
            this.mainButton.Size = new System.Drawing.Size(203, 28);
            this.mainButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.mainButton.TabIndex = 0;
            this.mainButton.ShowArrow = true;
            this.mainButton.PopupClose += this.MainButton_PopupClose;
            //
            // StiListButtonXControlXF
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Margin = new Padding(2);
            this.Controls.Add(this.mainButton);
            this.Name = "StiListButtonXControlXF";
            this.Size = new System.Drawing.Size(203, 28);
            this.ResumeLayout(false);
        }
    }
}
