/*
 * Provides WPF controls that ask the user for report variable values.
 * StiRequestFromUserDropDownButton shows dialog values or ranges in a list and raises ItemChanged
 * with whatever the user picks. StiListButtonXControl edits a list-typed variable: its constructor
 * reads the variable's dialog items and creates one row control per item through AddNewItem. Each
 * row control reports its parsed Value, and GetResult collects those values into a typed list. All
 * rows share one ButtonListInfo, which gives them the list type and a link back to the owner so
 * they can remove themselves. When the owner's drop-down closes, its header is rebuilt from the
 * rows' ToString texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser.List;
using Stimulsoft.Report.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using v = Stimulsoft.Report.Wpf.RequestFromUser;

namespace Stimulsoft.Report.Wpf.RequestFromUser
{
    #region class StiRequestFromUserDropDownButton
    [ToolboxItem(false)]
    public class StiRequestFromUserDropDownButton : Stimulsoft.Report.Wpf.DropDownButton
    {
        #region Events

        /// <summary>
        /// Raised from listBox_SelectionChanged each time the selection changes. The argument is a
        /// range, the StiDialogInfoValue stored on an image row, or the Key of a plain value,
        /// depending on which kind of item was chosen.
        /// </summary>
        public event StiRequestFromUserInfoValueEventHandlers ItemChanged;

        /// <summary>
        /// Copies nothing and checks for subscribers first, so the button works with no handler
        /// attached.
        /// </summary>
        private void InvokeItemChanged(object value)
        {
            if (this.ItemChanged != null)
            {
                this.ItemChanged(this, new StiRequestFromUserInfoValueEventArgs(value));
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the drop-down content built in the constructor. SetListValues and SetListRanges
        /// only append to it; nothing here clears it.
        /// </summary>
        private ListBoxNoBorder listBox;
        #endregion

        #region Methods
        /// <summary>
        /// Appends one list entry per value, in the given order. A null or empty list adds nothing.
        /// IsImageValue is read for each item, so it must be set before this call to take effect.
        /// </summary>
        internal void SetListValues(List<StiDialogInfoValue> listValues)
        {
            if (listValues != null && listValues.Count > 0)
            {
                for (int index = 0; index < listValues.Count; index++)
                {
                    // Image mode wraps each value in a horizontal panel: a 30x13 picture followed
                    // by the value's text. The StiDialogInfoValue is stored in the panel's Tag so
                    // the selection handler can get it back.
                    if (isImageValue)
                    {
                        StiDialogInfoValue value = listValues[index];

                        StackPanel panel = new StackPanel();
                        panel.Orientation = Orientation.Horizontal;

                        Image image = new Image();
                        image.Width = 30;
                        image.Height = 13;
                        // Only a System.Drawing.Image key is turned into a picture. Any other key
                        // leaves the Image with no source, so only the text shows.
                        if (value.Key is System.Drawing.Image)
                        {
                            image.Source = StiImageHelper.GetBitmapImageFromImage(value.Key as System.Drawing.Image);
                        }

                        TextBlock text = new TextBlock();
                        text.Margin = new Thickness(6, 0, 2, 0);
                        text.Text = value.Value;

                        panel.Children.Add(image);
                        panel.Children.Add(text);
                        panel.Tag = value;

                        this.listBox.Items.Add(panel);
                    }
                    else
                    {
                        // In plain mode the StiDialogInfoValue itself is the list item, and the
                        // selection handler later reads its Key.
                        StiDialogInfoValue value = listValues[index];
                        this.listBox.Items.Add(value);
                    }
                }
            }
        }

        /// <summary>
        /// Ranges are added as they are, with no wrapping, so the selection handler can recognise
        /// them by type and pass the whole range on.
        /// </summary>
        internal void SetListRanges(List<StiDialogInfoRange> listRanges)
        {
            if (listRanges != null && listRanges.Count > 0)
            {
                foreach (StiDialogInfoRange range in listRanges)
                {
                    this.listBox.Items.Add(range);
                }
            }
        }

        #endregion

        #region Properties

        #region IsImageValue
        /// <summary>
        /// Picks between image rows and plain rows in SetListValues. It defaults to false.
        /// </summary>
        public bool IsImageValue
        {
            get
            {
                return isImageValue;
            }
            set
            {
                isImageValue = value;
            }
        }
        #endregion

        private bool isImageValue = false;    

        #endregion

        #region Handler

        /// <summary>
        /// Works out what was picked from the type of the selected item, raises ItemChanged, then
        /// unchecks the button.
        /// </summary>
        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks the event handled so the selection change is not passed further up the visual
            // tree.
            e.Handled = true;
            if (this.listBox.SelectedItem is StiDialogInfoRange)
            {
                this.InvokeItemChanged(this.listBox.SelectedItem);
            }
            else if (this.listBox.SelectedItem is StackPanel)
            {
                this.InvokeItemChanged(((StackPanel)this.listBox.SelectedItem).Tag);
            }
            else
            {
                // Any item that is neither a range nor an image panel is treated as a
                // StiDialogInfoValue, and only its Key is passed on.
                this.InvokeItemChanged(((StiDialogInfoValue)this.listBox.SelectedItem).Key);
            }
            // Unchecking the button after a pick closes the drop-down.
            this.IsChecked = false;
        }
        #endregion

        #region this
        /// <summary>
        /// Builds a fixed 260x200 list and hooks up its selection handler before it becomes the
        /// drop-down content, so the list is ready before any values are added.
        /// </summary>
        public StiRequestFromUserDropDownButton()
        {
            this.listBox = new ListBoxNoBorder();
            this.listBox.Width = 260;
            this.listBox.Height = 200;
            this.listBox.SelectionChanged += new SelectionChangedEventHandler(listBox_SelectionChanged);
            this.DropDownContent = this.listBox;
        }
        #endregion
    }
    #endregion
}

namespace Stimulsoft.Report.Wpf.RequestFromUser.List
{
    #region class ButtonListInfo
    /// <summary>
    /// One instance is shared by a StiListButtonXControl and all of its row controls. The rows read
    /// type to choose how to parse their text and call buttonXControl to remove themselves. info is
    /// not set anywhere in this code.
    /// </summary>
    public class ButtonListInfo
    {
        public StiVariable variable = null;
        public StiDialogInfo info = null;
        public StiListType type;
        public StiListButtonXControl buttonXControl = null;
    }
    #endregion

    #region class StiListBoolItemControl
    [ToolboxItem(false)]
    public partial class StiListBoolItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// Index 0 of the combo box means true and any other index means false. So Value and
        /// ToString depend on the item order in the combo box.
        /// </summary>
        public object Value
        {
            get
            {
                return this.comboBox.SelectedIndex == 0;
            }
        }

        public void SetFocus()
        {
            this.comboBox.Focus();
        }
        #endregion
        
        #region ToString
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Asks the owning list control to remove this row, which also refreshes the owner's panel
        /// state.
        /// </summary>
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        #region this
        /// <summary>
        /// btInfo is stored before InitializeComponent, so it is already set when the generated
        /// component code runs. A row that is not a bool dialog item starts at index 1, which means
        /// false.
        /// </summary>
        public StiListBoolItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            this.InitializeComponent();

            this.comboBox.IsEnabled = isEnabled;
            if (infoItem is StiBoolDialogInfoItem)
            {
                this.comboBox.SelectedIndex = ((StiBoolDialogInfoItem)infoItem).Key ? 0 : 1;
            }
            else
            {
                this.comboBox.SelectedIndex = 1;
            }
        }
        #endregion
    }
    #endregion

    #region class StiListButtonXControl
    [ToolboxItem(false)]
    public partial class StiListButtonXControl : UserControl
    {
        #region Fields
        private StiListType listType;
        private ButtonListInfo btInfo = null;
        #endregion

        #region Methods
        #region UpdateFlowLayoutPanelSize
        /// <summary>
        /// Despite its name, it only toggles visibility and enabled state. An empty list hides the
        /// values area and the separator and disables Remove All. A non-empty list shows them and
        /// enables Remove All only when the variable allows user values.
        /// </summary>
        internal void UpdateFlowLayoutPanelSize()
        {
            if (this.listValues.Items.Count == 0)
            {
                this.listValues.Visibility = Visibility.Collapsed;
                this.buttonRemoveAll.IsEnabled = false;
                this.separator1.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Reads btInfo.variable, so this must not run before the constructor has filled in
                // btInfo.
                this.buttonRemoveAll.IsEnabled = this.btInfo.variable.DialogInfo.AllowUserValues;
                this.listValues.Visibility = Visibility.Visible;
                this.separator1.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region AddNewItem
        /// <summary>
        /// Chooses a row control from listType and appends it. All four integer types share the
        /// long control and all three floating types share the double control; each control parses
        /// its text per type later. A listType not covered here adds nothing.
        /// </summary>
        private void AddNewItem(StiDialogInfoItem infoItem, bool isEnabled, bool checkSize)
        {
            IStiListItemControl control = null;
            switch (this.listType)
            {
                case StiListType.DateTimeList:
                    control = new StiListDateTimeItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.TimeSpanList:
                    control = new StiListTimeSpanItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.CharList:
                    control = new StiListCharItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    control = new StiListLongItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.FloatList:
                case StiListType.DoubleList:
                case StiListType.DecimalList:
                    control = new StiListDoubleItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.GuidList:
                    control = new StiListGuidItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.StringList:
                    control = new StiListStringItemControl(this.btInfo, infoItem, isEnabled);
                    break;

                case StiListType.BoolList:
                    control = new StiListBoolItemControl(this.btInfo, infoItem, isEnabled);
                    break;
            }
            if (control != null)
            {
                this.listValues.Items.Add(control);

                // During the constructor's bulk load checkSize is false, so the panel is refreshed
                // once at the end rather than once per row, and focus is not moved. A user-added
                // row gets focus at once so it can be typed into.
                if (checkSize)
                {
                    this.UpdateFlowLayoutPanelSize();
                    control.SetFocus();
                }
            }
        }
        #endregion

        #region RemoveItem
        /// <summary>
        /// Called by a row's remove button through ButtonListInfo. The panel state is refreshed so
        /// that removing the last row hides the list and disables Remove All.
        /// </summary>
        internal void RemoveItem(object control)
        {
            this.listValues.Items.Remove(control);
            this.UpdateFlowLayoutPanelSize();
        }
        #endregion

        #region Localization
        /// <summary>
        /// Sets the button captions from the localization tables, using group and key pairs.
        /// </summary>
        private void Localize()
        {
            this.buttonClose.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Close");
            this.buttonAdd.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "NewItem");
            this.buttonRemoveAll.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "RemoveAll");
        }
        #endregion
        
        #region GetResult
        /// <summary>
        /// Creates an empty typed list that matches listType, then adds each row's Value in display
        /// order. For example, IntList rows showing "5" and "x" give an IntList of 5 and 0, because
        /// a failed int parse yields 0.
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
            // Each row's Value is already converted to the element type, for example a byte for
            // ByteList, so AddElement gets a value of the right kind.
            foreach (IStiListItemControl control in this.listValues.Items)
            {
                list.AddElement(control.Value);
            }
            return list;
        }
        #endregion
        #endregion

        #region Handlers
        /// <summary>
        /// Unchecking the main button is what closes the editor and fires mainButton_Unchecked,
        /// which refreshes the header.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.mainButton.IsChecked = false;            
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // A null info item makes the row start with its default text ("0", empty, false, and
            // so on) and as editable.
            this.AddNewItem(null, true, true);
        }

        /// <summary>
        /// Removes every row, including rows loaded from the variable's dialog items, then hides
        /// the empty list.
        /// </summary>
        private void buttonRemoveAll_Click(object sender, System.EventArgs e)
        {
            this.listValues.Items.Clear();
            this.UpdateFlowLayoutPanelSize();
        }

        /// <summary>
        /// Rebuilds the main button's caption from the rows' ToString texts joined by ", ". For
        /// example, rows 1, 2 and 3 give "1, 2, 3", and no rows give an empty caption. The sender
        /// and arguments are not used, which is why the constructor can call this with nulls.
        /// </summary>
        private void mainButton_Unchecked(object sender, EventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < this.listValues.Items.Count; index++)
            {
                IStiListItemControl control = this.listValues.Items[index] as IStiListItemControl;
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(control.ToString());
            }
            this.mainButton.Header = builder.ToString();
            builder = null;			
        }
        #endregion

        #region this
        /// <summary>
        /// Localize runs after InitializeComponent because it sets captions on the generated
        /// buttons. When user values are not allowed, Add and Remove All are disabled here. btInfo
        /// must be filled in before any rows are created, because every row stores it.
        /// </summary>
        public StiListButtonXControl(StiListType type, StiVariable variable)
        {
            this.InitializeComponent();
            this.listType = type;
            this.Localize();
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.buttonAdd.IsEnabled = false;
                this.buttonRemoveAll.IsEnabled = false;
            }

            this.btInfo = new ButtonListInfo();
            this.btInfo.variable = variable;
            this.btInfo.buttonXControl = this;
            this.btInfo.type = this.listType;

            List<StiDialogInfoItem> items = null;			

            // The item type requested only partly follows the list type: all four integer types
            // read LongList items, Float and Double read DoubleList items, and Decimal reads
            // DecimalList items. These match the dialog item types that the row controls check
            // for.
            switch (type)
            {
                case StiListType.DateTimeList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeList));
                    break;

                case StiListType.TimeSpanList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanList));
                    break;

                case StiListType.CharList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(CharList));
                    break;

                case StiListType.ByteList:
                case StiListType.ShortList:
                case StiListType.IntList:
                case StiListType.LongList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(LongList));
                    break;

                case StiListType.FloatList:
                case StiListType.DoubleList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(DoubleList));
                    break;

                case StiListType.DecimalList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(DecimalList));
                    break;

                case StiListType.GuidList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(GuidList));
                    break;

                case StiListType.StringList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(StringList));
                    break;

                case StiListType.BoolList:
                    items = variable.DialogInfo.GetDialogInfoItems(typeof(BoolList));
                    break;
            }

            if (items != null && items.Count > 0)
            {
                for (int index = 0; index < items.Count; index++)
                {
                    // Preloaded rows are created with isEnabled false, so values that come from
                    // the report definition are read-only. Only rows added with the Add button can
                    // be edited.
                    this.AddNewItem(items[index], false, false);
                }
            }
            // Sets the initial caption from the preloaded rows before the editor is first opened,
            // then sets the panel visibility once for the whole batch.
            mainButton_Unchecked(null, null);
            this.UpdateFlowLayoutPanelSize();
			
        }
        #endregion
    }
    #endregion

    #region class StiListCharItemControl
    [ToolboxItem(false)]
    public partial class StiListCharItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// Returns the first character of the text, so "abc" gives 'a'. Any further characters are
        /// ignored.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.textBox.Text.Length == 0)
                {
                    // With no text, this returns null, which the typed list takes as the empty
                    // char. ToString returns an empty string for the same case.
                    return null;
                }
                return this.textBox.Text[0];
            }
        }

		public void SetFocus()
        {
            this.textBox.Focus();
        }
        #endregion

        #region ToString
        /// <summary>
        /// Matches Value: it shows only the first character, or nothing when the box is empty.
        /// </summary>
        public override string ToString()
        {
            if (this.textBox.Text.Length == 0)
            {
                return string.Empty;
            }
            return this.textBox.Text[0].ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        #region this
        /// <summary>
        /// A non-char item, including the null passed by the Add button, starts with an empty box.
        /// A read-only box keeps its text instead of being disabled.
        /// </summary>
        public StiListCharItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            this.InitializeComponent();            

            this.textBox.IsReadOnly = !isEnabled;
            if (infoItem is StiCharDialogInfoItem)
            {
                this.textBox.Text = ((StiCharDialogInfoItem)infoItem).Key.ToString();
            }
            else
            {
                this.textBox.Text = "";
            }			
        }
        #endregion
    }
    #endregion

    #region class StiListDateTimeItemControl
    [ToolboxItem(false)]
    public partial class StiListDateTimeItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// Returns the picker's selected date as it is; no parsing is done.
        /// </summary>
        public object Value
        {
            get
            {
                return this.dateTimePicker.CurrentlySelectedDate;
            }
        }

		public void SetFocus()
        {
            this.dateTimePicker.Focus();
        }
        #endregion
        
        #region ToString
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        #region this
        /// <summary>
        /// Unlike the other rows, this one calls InitializeComponent before storing btInfo. Without
        /// a DateTime dialog item, the picker keeps its own initial date.
        /// </summary>
        public StiListDateTimeItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.InitializeComponent();
            this.btInfo = btInfo;         

            this.dateTimePicker.IsEnabled = isEnabled;
            if (infoItem is StiDateTimeDialogInfoItem)
            {
                this.dateTimePicker.CurrentlySelectedDate = ((StiDateTimeDialogInfoItem)infoItem).Key;
            }
        }
        #endregion
    }
    #endregion

    #region class StiListDoubleItemControl
    [ToolboxItem(false)]
    public partial class StiListDoubleItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// Parses the text according to the shared list type. Any type other than Float or Double
        /// falls through to decimal, which is the DecimalList case. A failed TryParse leaves 0, so
        /// "1.5x" becomes 0. The parse uses the current culture, so the decimal separator depends
        /// on the culture.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.btInfo.type == StiListType.FloatList)
                {
                    float result = 0.0f;
                    float.TryParse(this.textBox.Text, out result);
                    return result;
                }
                else if (this.btInfo.type == StiListType.DoubleList)
                {
                    double result = 0;
                    double.TryParse(this.textBox.Text, out result);
                    return result;
                }
                else
                {
                    decimal result = 0;
                    decimal.TryParse(this.textBox.Text, out result);
                    return result;
                }
            }
        }

		public void SetFocus()
        {
            this.textBox.Focus();
        }
        #endregion
        
        #region ToString
        /// <summary>
        /// Reformats the parsed value rather than showing the raw text, so text that cannot be
        /// parsed appears as 0 in the owner's caption.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        #region this
        /// <summary>
        /// Double and decimal dialog items are both accepted, since Float and Double lists load
        /// DoubleList items and Decimal loads DecimalList items. Anything else, such as a new row,
        /// starts as "0".
        /// </summary>
        public StiListDoubleItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            this.InitializeComponent();

            this.textBox.IsReadOnly = !isEnabled; 
            if (infoItem is StiDoubleDialogInfoItem)
            {
                this.textBox.Text = ((StiDoubleDialogInfoItem)infoItem).Key.ToString();
            }
            else if (infoItem is StiDecimalDialogInfoItem)
            {
                this.textBox.Text = ((StiDecimalDialogInfoItem)infoItem).Key.ToString();
            }
            else
            {
                this.textBox.Text = "0";
            }			
        }
        #endregion
    }
    #endregion

    #region class StiListGuidItemControl
    [ToolboxItem(false)]
    public partial class StiListGuidItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// The Guid constructor throws on text it cannot parse, and the catch turns any such
        /// failure, including an empty box, into Guid.Empty instead of an exception.
        /// </summary>
        public object Value
        {
            get
            {
                try
                {
                    Guid result = new Guid(this.textBox.Text);
                    return result;
                }
                catch
                {
                    return Guid.Empty;
                }
            }
        }

		public void SetFocus()
        {
            this.textBox.Focus();
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);			
        }

        /// <summary>
        /// Fills the box with a freshly generated Guid in its default string form, so the row
        /// always parses.
        /// </summary>
        private void btNewGuid_Click(object sender, System.EventArgs e)
        {
            this.textBox.Text = Guid.NewGuid().ToString();
        }
        #endregion

        #region this
        /// <summary>
        /// When not enabled, the box becomes read-only and the generate button is hidden. The box
        /// width is changed only when a Guid dialog item is supplied.
        /// </summary>
        public StiListGuidItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            this.InitializeComponent();
            if (!isEnabled)
            {
                this.textBox.IsReadOnly = true;
                this.btNewGuid.Visibility = Visibility.Collapsed;
            }
            if (infoItem is StiGuidDialogInfoItem)
            {
                this.textBox.Text = ((StiGuidDialogInfoItem)infoItem).Key.ToString();
                this.textBox.Width = 204;
            }			
        }
        #endregion
    }
    #endregion

    #region class StiListLongItemControl
    [ToolboxItem(false)]
    public partial class StiListLongItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl

        /// <summary>
        /// Parses the text into the exact integer type of the list. Long covers LongList and any
        /// other type. A value out of range makes TryParse fail, so "300" in a ByteList row gives
        /// 0.
        /// </summary>
        public object Value
        {
            get
            {
                if (this.btInfo.type == StiListType.ByteList)
                {
                    byte result = 0;
                    byte.TryParse(this.textBox.Text, out result);
                    return result;
                }
                else if (this.btInfo.type == StiListType.ShortList)
                {
                    short result = 0;
                    short.TryParse(this.textBox.Text, out result);
                    return result;
                }
                else if (this.btInfo.type == StiListType.IntList)
                {
                    int result = 0;
                    int.TryParse(this.textBox.Text, out result);
                    return result;
                }
                else
                {
                    long result = 0;
                    long.TryParse(this.textBox.Text, out result);
                    return result;
                }
            }
        }

		public void SetFocus()
        {
            this.textBox.Focus();
        }
        #endregion
        
        #region ToString
        /// <summary>
        /// Reformats the parsed number, so the owner's caption shows 0 for input that cannot be
        /// parsed or is out of range.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        #region this
        /// <summary>
        /// Only StiLongDialogInfoItem items preload a value, and the constructor loads those for
        /// all four integer list types. Other rows start at "0".
        /// </summary>
        public StiListLongItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            this.InitializeComponent();

            this.textBox.IsReadOnly = !isEnabled;
            if (infoItem is StiLongDialogInfoItem)
            {
                this.textBox.Text = ((StiLongDialogInfoItem)infoItem).Key.ToString();
            }
            else
            {
                this.textBox.Text = "0";
            }			
        }
        #endregion
    }
    #endregion
}
