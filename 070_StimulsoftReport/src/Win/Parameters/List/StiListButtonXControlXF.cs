/*
 * Shows a report list variable as a drop-down button and turns the user's choices into a typed
 * list value. The popup holds a search box, a select-all toggle and a panel of entries. The
 * constructor builds the button and caps preselected states at the validation limit. It then loads
 * the dialog items for the list type and adds one entry per item through AddNewItem. The
 * variable's AllowUserValues flag picks the entry kind everywhere: editable typed item controls
 * when set, otherwise check boxes tagged with their dialog item. GetResult reads the panel back
 * into a fresh list, and closing the popup raises SelectedValue and writes the label and value
 * back to the variable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Drawing.Design;

using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Win.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Engine;
using Stimulsoft.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListButtonXControlXF : UserControl, Value.IStiValueItemControl, IStiVariableControl, IStiListButtonXControl
    {
        #region Fields
        /// <summary>
        /// Element type of the list. It picks the item control, the dialog item class and the
        /// concrete IStiList that GetResult builds, so it must not change after construction.
        /// </summary>
        private StiListType listType;
        /// <summary>
        /// Shared with every item control created in AddNewItem; it carries the variable, this
        /// control and the list type to them.
        /// </summary>
        private StiButtonListInfo buttonInfo;
        /// <summary>
        /// Popup item that hosts listAllowUserValues. UpdateFlowLayoutPanelSize hides it while the
        /// panel has no entries.
        /// </summary>
        private StiControlContainerItemX controlContainerItem;
        /// <summary>
        /// Panel holding the entries. Its UIControls collection is the only store of the current
        /// choices; GetResult and GetValuesString read it directly.
        /// </summary>
        private StiListPanelXControl listAllowUserValues;
        /// <summary>
        /// Popup item hosting the search text box. It is shown or hidden together with
        /// controlContainerItem.
        /// </summary>
        private StiControlContainerItemX controlContainerFind;
        private FlowLayoutPanel panelFind;
        private StiTextBox textBoxFind;
        private StiButtonItemX buttonSelectAll;
        /// <summary>
        /// True while ButtonSelectAll_Click sets every check box. Each CheckedChanged handler then
        /// skips recomputing the select-all state.
        /// </summary>
        private bool lockCheckState;
        private IContainer components;
        /// <summary>
        /// Drop-down button created in InitializeComponent. Init appends the popup sub items to it,
        /// so InitializeComponent must run before Init.
        /// </summary>
        private StiButtonX mainButton;
        #endregion

        #region IStiValueItemControl
        /// <summary>
        /// Always reports a value, even when nothing is checked; in that case Value is an empty
        /// list.
        /// </summary>
        public bool IsValueSpecified => true;

        /// <summary>
        /// Each read calls GetResult, which builds a new list object from the panel, so two reads
        /// never return the same instance.
        /// </summary>
        public object Value => this.GetResult();
        #endregion

        #region IStiVariableControl
        public StiVariable Variable { get; }

        public event EventHandler SelectedValue;

        /// <summary>
        /// Lets the engine apply the value first and keeps the result as handled. List results are
        /// flattened to an object array before the event. When the engine handled the value, the
        /// event is raised with a null sender; otherwise the array is passed as the sender. The
        /// variable's stored value is set last in both cases.
        /// </summary>
        public void InvokeSelectedValue()
        {
            // Value is rebuilt from the panel here and again on each later read below.
            var handled = Stimulsoft.Report.Engine.StiVariableHelper.ApplyVariableValue(Report, Variable, Value);

            var value = Value;
            value = value is IStiList ? (value as IStiList).ToObjectArray() : value;

            // The event is skipped only when GetResult returned null, which happens for a list
            // type that none of its cases cover.
            if (value != null)
                SelectedValue?.Invoke(handled ? null : value, EventArgs.Empty);

            Stimulsoft.Report.Engine.StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        /// <summary>
        /// Rebuilds the panel with just those dialog items whose value bindings match the given
        /// selection, then refreshes the caption and the popup visibility.
        /// </summary>
        public void FilterValues(object selectedObject)
        {
            // Dialog items are refreshed from the report before reading, so the filter works on
            // current data rather than the list loaded in the constructor.
            StiVariableHelper.RefreshDialogInfo(Report, Variable);

            var dialogInfoItems = Variable.DialogInfo.GetDialogInfoItems(Variable.Type, null);
            var filteredItems = new HashSet<StiDialogInfoItem>();

            // The selection is turned into an array once and compared with every binding of every
            // item.
            var arrSelected = Helpers.StiVariableBindingHelper.GetArray(selectedObject);

            foreach (var item in dialogInfoItems)
            {
                // Items without bindings yield null here and are left out of the filtered set.
                var valueBindings = (List<object>)item.ValueBinding;

                if (valueBindings != null)
                {
                    foreach (var valueBinding in valueBindings)
                    {
                        if (Helpers.StiVariableBindingHelper.IsEqualBinding(valueBinding, arrSelected))
                        {
                            // Duplicates are found by KeyObject equality, not by item identity. An
                            // item matched by two of its bindings, or two items with equal keys,
                            // is added only once.
                            var dialogInfoItem = filteredItems.Any(i => i.KeyObject.Equals(item.KeyObject));

                            if (!dialogInfoItem)
                            {
                                filteredItems.Add(item);
                            }
                        }
                    }
                }
            }

            // The panel width is reset before the rebuild; AddNewItem sizes each new check box
            // from this width.
            listAllowUserValues.Width = StiScale2.XXI(275);

            listAllowUserValues.ControlsClear();

            foreach (var dialogInfoItem in filteredItems)
            {
                // A new dialog item of the control's own list type is made for each match, and the
                // fields are copied onto it. The item control then receives the type it expects.
                var sourceItem = GetDialogInfoItem();

                if (sourceItem != null)
                {
                    sourceItem.KeyObject = dialogInfoItem.KeyObject;
                    sourceItem.Value = dialogInfoItem.Value;
                    sourceItem.Checked = dialogInfoItem.Checked;
                    sourceItem.ValueBinding = dialogInfoItem.ValueBinding;
                    sourceItem.Label = dialogInfoItem.Label;

                    AddNewItem(sourceItem, false);
                }
            }

            RefreshItemSelectionText();
            this.UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Maps the list type to an empty dialog item of the matching class. Float shares the
        /// double item; byte, short and int share the long item. An unhandled type gives null, and
        /// FilterValues then skips that entry.
        /// </summary>
        private StiDialogInfoItem GetDialogInfoItem()
        {
            switch (this.listType)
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

        #region IStiListButtonControl
        public StiReport Report { get; }
        #endregion

        /// <summary>
        /// Keeps the button inset by StiScaleUI.I2 on every side, with one extra pixel trimmed from
        /// the width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            mainButton.SetBounds(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4 - 1, Height - StiScaleUI.I4);
        }

        /// <summary>
        /// Runs when the popup closes, so every change the user made is committed at once. The
        /// label is built with allowAll false, so it holds the real value list instead of the "all"
        /// or "none selected" caption.
        /// </summary>
        private void MainButton_PopupClose(object sender, EventArgs e)
        {
            RefreshItemSelectionText();
            InvokeSelectedValue();
            StiVariableHelper.SetVariableLabel(Report, Variable, GetValuesString(false));
            StiVariableHelper.SetVariableValue(Report, Variable, Value);
        }

        /// <summary>
        /// Flips the select-all state and copies it to every check box in the panel. The lock is
        /// needed because each box's CheckedChanged would otherwise recompute the select-all state
        /// partway through the loop. Without it, checking all from a partly checked list sets the
        /// button back to unchecked after the first box, and the remaining boxes are then cleared.
        /// </summary>
        private void ButtonSelectAll_Click(object sender, EventArgs e)
        {
            this.lockCheckState = true;
            this.buttonSelectAll.Checked = !this.buttonSelectAll.Checked;

            foreach (var control in this.listAllowUserValues.UIControls)
            {
                var checkbox = control as CheckBox;

                // The name test leaves out any check box named like the select-all item.
                if (checkbox != null && checkbox.Name != "buttonSelectAll")
                    checkbox.Checked = this.buttonSelectAll.Checked;
            }

            this.lockCheckState = false;
        }

        private void TextBox_KeyUp(object sender, EventArgs e)
        {
            var textBox = sender as StiTextBox;
            // Matching is done by the panel; the text is lowered here, and a case-insensitive
            // match depends on the panel lowering the item text too.
            this.listAllowUserValues.FilterText = textBox.Text.ToLower();
        }

        private void RefreshItemSelectionText()
        {
            mainButton.Text = this.GetValuesString();
        }

        /// <summary>
        /// Joins the entries with the culture's list separator followed by a space, for example "A,
        /// B" where the separator is a comma. With user values, every entry is listed. With check
        /// boxes, only the checked texts are listed. When allowAll is true, the text is replaced by
        /// a localized "all" caption when every box is checked, and by the "N selected" caption
        /// with 0 when none are.
        /// </summary>
        private string GetValuesString(bool allowAll = true)
        {
            var join = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var bld = new StringBuilder();

            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                for (var a = 0; a < this.listAllowUserValues.UIControls.Count; a++)
                {
                    var checkbox = this.listAllowUserValues.UIControls[a] as IStiListItemControl;

                    if (checkbox != null)
                    {
                        if (bld.Length > 0)
                        {
                            bld.Append($"{join} ");
                        }

                        bld.Append(checkbox.GetValueStr());
                    }
                }
            }
            else
            {
                // Both flags start true and are cleared as entries are seen, so an empty panel
                // leaves both true. With allowAll set, that case shows the zero-selected caption
                // because unCheckAll is tested first.
                bool checkAll = true, unCheckAll = true;

                for (var a = 0; a < this.listAllowUserValues.UIControls.Count; a++)
                {
                    var checkbox = this.listAllowUserValues.UIControls[a] as CheckBox;

                    if (checkbox != null && checkbox.Checked)
                    {
                        if (bld.Length > 0)
                        {
                            bld.Append($"{join} ");
                        }

                        bld.Append(checkbox.Text);
                        unCheckAll = false;
                    }
                    else
                    {
                        // Any control that is not a checked CheckBox counts as unchecked,
                        // including non-check-box controls.
                        checkAll = false;
                    }
                }

                if ((checkAll || unCheckAll) && allowAll)
                {
                    bld.Clear();

                    if (unCheckAll)
                        bld.Append($"({string.Format(Base.Localization.Loc.Get("Dashboard", "NSelected"), "0")})");
                    else
                        bld.Append($"({Base.Localization.Loc.Get("Report", "RangeAll")})");
                }
            }

            return bld.ToString();
        }

        /// <summary>
        /// Only toggles visibility, not size. With no entries, both the list container and the
        /// search box are hidden, so the popup shows only the select-all item.
        /// </summary>
        internal void UpdateFlowLayoutPanelSize()
        {
            if (this.listAllowUserValues.UIControls.Count == 0)
            {
                controlContainerItem.Visible = false;
                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = false;
            }
            else
            {
                controlContainerItem.Visible = true;
                if (this.controlContainerFind != null)
                    this.controlContainerFind.Visible = true;
            }
        }

        /// <summary>
        /// Adds one entry for a dialog item. With user values, it adds a typed editable control
        /// chosen by list type. Otherwise it adds a check box whose caption comes from the item's
        /// label, or from its key when the label is empty. checkSize true is for a single
        /// interactive addition: layout is suspended around the insert, visibility is updated and
        /// the new control gets focus. Bulk loads pass false and update the layout once afterwards.
        /// </summary>
        private void AddNewItem(StiDialogInfoItem infoItem, bool checkSize)
        {
            if (buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                IStiListItemControl controlItem = null;

                switch (this.listType)
                {
                    case StiListType.DateTimeList:
                        // Only the date-time item control also receives the main button.
                        controlItem = new StiListDateTimeItemControl(this.buttonInfo, infoItem, mainButton, Report);
                        break;

                    case StiListType.TimeSpanList:
                        controlItem = new StiListTimeSpanItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    case StiListType.CharList:
                        controlItem = new StiListCharItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    // Float, double and decimal entries share one double editor control.
                    case StiListType.FloatList:
                    case StiListType.DoubleList:
                    case StiListType.DecimalList:
                        controlItem = new StiListDoubleItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    case StiListType.GuidList:
                        controlItem = new StiListGuidItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    case StiListType.StringList:
                        controlItem = new StiListStringItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    case StiListType.ByteList:
                    case StiListType.ShortList:
                    case StiListType.IntList:
                    case StiListType.LongList:
                        controlItem = new StiListLongItemControl(this.buttonInfo, infoItem, Report);
                        break;

                    case StiListType.BoolList:
                        controlItem = new StiListBoolItemControl(this.buttonInfo, infoItem, Report);
                        break;
                }

                if (controlItem != null)
                {
                    if (checkSize)
                    {
                        listAllowUserValues.SuspendLayout();
                        listAllowUserValues.ControlsAdd(controlItem as UserControl);
                        this.UpdateFlowLayoutPanelSize();
                        listAllowUserValues.ResumeLayout(true);
                        controlItem.SetFocus();
                    }
                    else
                    {
                        listAllowUserValues.ControlsAdd(controlItem as UserControl);
                    }
                }
            }
            else
            {
                // Each box is sized from the panel's current width minus a scaled 42 and is tagged
                // with its dialog item. GetResult and CheckStateButtonSelectAll rely on that tag.
                var checkbox = new StiCheckBox()
                {
                    Width = listAllowUserValues.Width - StiScale2.XXI(42),
                    Height = StiScale2.YYI(20),
                    Margin = new Padding(2),
                    Checked = infoItem.Checked,
                    Tag = infoItem
                };

                if (string.IsNullOrEmpty(infoItem.Value))
                {
                    // A date key with an empty label is formatted by the variable's date-time
                    // type. Full value, short date and short time are handled; for any other type
                    // the caption stays empty.
                    if (this.listType == StiListType.DateTimeList && infoItem.KeyObject is DateTime)
                    {
                        var dateValue = (DateTime)infoItem.KeyObject;

                        switch (this.buttonInfo.Variable.DialogInfo.DateTimeType)
                        {
                            case StiDateTimeType.DateAndTime:
                                checkbox.Text = dateValue.ToString();
                                break;
                            case StiDateTimeType.Date:
                                checkbox.Text = dateValue.ToShortDateString();
                                break;
                            case StiDateTimeType.Time:
                                checkbox.Text = dateValue.ToShortTimeString();
                                break;
                        }
                    }
                    else
                    {
                        // A null key gives an empty caption instead of throwing.
                        checkbox.Text = (infoItem.KeyObject == null ? string.Empty : infoItem.KeyObject).ToString();
                    }
                }
                else
                {
                    checkbox.Text = infoItem.Value;
                }

                // Any change to a box recomputes the select-all state unless lockCheckState is
                // set.
                checkbox.CheckedChanged += (sender, args) => { this.CheckStateButtonSelectAll(); };

                listAllowUserValues.ControlsAdd(checkbox);
            }

            // Called after both kinds of addition, so the panel rebuilds its layout for each added
            // entry.
            listAllowUserValues.Build();
        }

        /// <summary>
        /// Removes an entry and hides the popup parts when it was the last one. Layout is suspended
        /// so the panel is redrawn once.
        /// </summary>
        public void RemoveItem(Control control)
        {
            listAllowUserValues.SuspendLayout();
            listAllowUserValues.ControlsRemove(control);
            this.UpdateFlowLayoutPanelSize();
            listAllowUserValues.ResumeLayout(true);
        }

        #region ItemStates
        /// <summary>
        /// Creates the popup contents and adds them to mainButton in display order: search box,
        /// select all, then the list. It must run after InitializeComponent and before any
        /// AddNewItem call, which needs listAllowUserValues.
        /// </summary>
        private void Init()
        {
            this.controlContainerItem = new StiControlContainerItemX();
            this.listAllowUserValues = new StiListPanelXControl(Report);
            this.controlContainerFind = new StiControlContainerItemX();
            this.panelFind = new FlowLayoutPanel();

            this.textBoxFind = new StiTextBox()
            {
                Dock = DockStyle.Fill,
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                Width = StiScale2.XXI(286)
            };

            this.textBoxFind.KeyUp += TextBox_KeyUp;

            panelFind.Controls.Add(this.textBoxFind);

            this.buttonSelectAll = new StiButtonItemX();

            mainButton.SubItems.AddRange(new BaseItem[] { this.controlContainerFind, this.buttonSelectAll,  this.controlContainerItem });
            //
            // controlContainerItem
            //
            this.controlContainerItem.AllowItemResize = false;
            this.controlContainerItem.BeginGroup = true;
            this.controlContainerItem.Control = this.listAllowUserValues;
            this.controlContainerItem.GlobalItem = false;
            this.controlContainerItem.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerItem.Name = "controlContainerItem";
            this.controlContainerItem.ThemeAware = true;
            // Starts hidden; the constructor calls UpdateFlowLayoutPanelSize to show it once
            // entries exist.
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
            this.listAllowUserValues.BackColor = System.Drawing.Color.Transparent;
            this.listAllowUserValues.Location = new System.Drawing.Point(0, 0);
            // Caps the panel at a scaled 300 by 300 so a long list stays within that area in the
            // popup.
            this.listAllowUserValues.MaximumSize = new System.Drawing.Size(StiScale2.XXI(300), StiScale2.YYI(300));
            this.listAllowUserValues.Name = "listAllowUserValues";
            this.listAllowUserValues.Size = new System.Drawing.Size(StiScale2.XXI(290), StiScale2.YYI(300));
            this.listAllowUserValues.TabIndex = 0;
            this.listAllowUserValues.Padding = new Padding(0, 0, 0, 0);

            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.AutoCollapseOnClick = false;
            this.buttonSelectAll.GlobalItem = false;
            this.buttonSelectAll.BeginGroup = true;
            this.buttonSelectAll.Name = "buttonSelectAll";
            // Removes the ampersand mnemonic marker from the localized menu caption.
            this.buttonSelectAll.Text = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", "");
            // Only the initial state; the constructor corrects it through
            // CheckStateButtonSelectAll after the entries are added.
            this.buttonSelectAll.Checked = true;
            this.buttonSelectAll.ShowMenuCheckBox = true;
            this.buttonSelectAll.Click += ButtonSelectAll_Click;
        }

        /// <summary>
        /// Marks select all as checked only when every tagged check box is checked. Untagged
        /// controls are ignored, and an empty panel counts as all checked.
        /// </summary>
        private void CheckStateButtonSelectAll()
        {
            if (this.lockCheckState)
                return;

            var checkState = true;

            foreach (Control list in this.listAllowUserValues.UIControls)
            {
                var checkbox = list as StiCheckBox;
                if (checkbox != null && checkbox.Tag is StiDialogInfoItem && !checkbox.Checked)
                {
                    checkState = false;
                    break;
                }
            }

            this.buttonSelectAll.Checked = checkState;
        }

        /// <summary>
        /// Builds a new list of the control's exact type, including byte, short, int and float,
        /// which the constructor loads through the long and double item types. User-value entries
        /// add their edited Value. Check-box entries add the KeyObject of each checked box's dialog
        /// item, in panel order.
        /// </summary>
        public object GetResult()
        {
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

            if (this.buttonInfo.Variable.DialogInfo.AllowUserValues)
            {
                // Every panel control is cast to IStiListItemControl; in this mode AddNewItem only
                // adds such controls.
                foreach (IStiListItemControl list in this.listAllowUserValues.UIControls)
                {
                    result.AddElement(list.Value);
                }
            }
            else
            {
                foreach (Control list in this.listAllowUserValues.UIControls)
                {
                    var checkbox = list as CheckBox;
                    if (checkbox.Checked && checkbox.Tag is StiDialogInfoItem dialogInfoItem)
                        result.AddElement(dialogInfoItem.KeyObject);
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The order matters. InitializeComponent creates mainButton, Init needs Report and
        /// mainButton, and the entries need Init's panel.
        /// </summary>
        public StiListButtonXControlXF(StiListType type, StiVariable variable, StiReport report)
        {
            this.InitializeComponent();

            this.mainButton.TextAlignment = StiParameterHelper.GetButtonTextAlignment(report.ParameterAlignment);

            // A positive report parameter width is scaled for the UI; zero or a negative width
            // falls back to the default width.
            Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            Height = StiUX.DefaultParameterHeight;

            this.listType = type;
            this.Variable = variable;
            this.Report = report;

            this.buttonInfo = new StiButtonListInfo
            {
                Variable = variable,
                Control = this,
                Type = this.listType
            };

            // Clears preselected states beyond MaxSelectedItems, keeping the first ones in order.
            // For example, with a limit of 2 and states true, false, true, true, the count reaches
            // 2 at index 2, so index 3 is cleared, giving true, false, true, false. This edits the
            // variable's own CheckedStates array.
            if (!this.Variable.DialogInfo.AllowUserValues && this.Variable.DialogInfo.ValidationSettings.MaxSelectedItems > 0)
            {
                var countCheckedState = 0;

                for (var i = 0; i < this.Variable.DialogInfo.CheckedStates.Length; i++)
                {
                    if (this.Variable.DialogInfo.ValidationSettings.MaxSelectedItems == countCheckedState)
                    {
                        this.Variable.DialogInfo.CheckedStates[i] = false;
                    }
                    else
                    {
                        if (this.Variable.DialogInfo.CheckedStates[i])
                            countCheckedState++;
                    }
                }
            }

            List<StiDialogInfoItem> dialogInfoItems = null;

            // Items are requested by the storage type of each list kind: float uses the double
            // list type, and byte, short and int use the long list type, as in GetDialogInfoItem.
            switch (type)
            {
                case StiListType.DateTimeList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeList), null);
                    break;
                case StiListType.TimeSpanList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanList), null);
                    break;
                case StiListType.CharList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(CharList), null);
                    break;
                case StiListType.FloatList:
                case StiListType.DoubleList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(DoubleList), null);
                    break;
                case StiListType.DecimalList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(DecimalList), null);
                    break;
                case StiListType.GuidList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(GuidList), null);
                    break;
                case StiListType.StringList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(StringList), null);
                    break;
                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(LongList), null);
                    break;
                case StiListType.BoolList:
                    dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(BoolList), null);
                    break;
            }

            Init();
            this.listAllowUserValues.SuspendLayout();

            // The caption is set only when items exist; otherwise the button keeps its empty text
            // until the popup closes.
            if (dialogInfoItems != null && dialogInfoItems.Count != 0)
            {
                for (var item = 0; item < dialogInfoItems.Count; item++)
                {
                    this.AddNewItem(dialogInfoItems[item], false);
                }

                RefreshItemSelectionText();
            }

            this.CheckStateButtonSelectAll();
            this.UpdateFlowLayoutPanelSize();
            this.listAllowUserValues.ResumeLayout(false);

            this.buttonSelectAll.ShowMenuCheckBox = true;

            // The width set above can still be changed here, using the variable.
            Width = StiParameterHelper.NewRequestProcessing(variable, Width);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates mainButton with its drop-down arrow and hooks PopupClose, which commits the
        /// value. The popup sub items are added later by Init.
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
            this.mainButton.ColorTable = eButtonColor.Office2007WithBackground;
            this.mainButton.FocusCuesEnabled = false;
            this.mainButton.Location = new Point(0, 0);
            this.mainButton.LockClosePopup = false;
            this.mainButton.Name = "mainButton";
            this.mainButton.Padding = new System.Windows.Forms.Padding(2);
            this.mainButton.Size = new Size(203, 28);
            this.mainButton.Style = eDotNetBarStyle.Office2010;
            this.mainButton.TabIndex = 0;
            this.mainButton.ShowArrow = true;
            this.mainButton.PopupClose += this.MainButton_PopupClose;
            // 
            // StiListButtonXControlXF
            // 
            this.AutoScaleDimensions = new SizeF(6F,13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Margin = new Padding(2);
            this.Controls.Add(this.mainButton);
            this.Name = "StiListButtonXControlXF";
            this.Size = new Size(203, 28);
            this.ResumeLayout(false);
        }
    }
}
