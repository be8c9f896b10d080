/*
 * Edits a numeric range parameter through a pair of from/to text boxes, with an optional drop-down
 * of predefined ranges that can fill them. The constructor stores the variable's type, loads the
 * XAML parts, applies theme colours and localized labels, builds the predefined list from the
 * variable's dialog info, and sets the starting text according to the selection mode. Value parses
 * the two boxes back into a DoubleRange, FloatRange or DecimalRange, chosen by the stored type.
 * Picking a list entry rewrites the boxes through DropDownButton_ItemChanged.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Controls;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    public partial class StiRangeDoubleItemControl : UserControl, IStiRangeItemControl
    {        
        #region Methods
        private void DoTheming()
        {
            this.labelFrom.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelTo.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        #endregion


        #region Properties
        public object Value
        {
            get
            {
                // A failed TryParse leaves its out value at 0, so empty or unparseable text
                // becomes a 0 bound. For example, "abc" and "5" give a range from 0 to 5.
                if (this.type == typeof(DoubleRange))
                {
                    Double fromValue;
                    Double.TryParse(this.textBoxFrom.Text, out fromValue);

                    Double toValue;
                    Double.TryParse(this.textBoxTo.Text, out toValue);

                    return new DoubleRange(fromValue, toValue);
                }
                else if (this.type == typeof(FloatRange))
                {
                    Single fromValue;
                    Single.TryParse(this.textBoxFrom.Text, out fromValue);

                    Single toValue;
                    Single.TryParse(this.textBoxTo.Text, out toValue);

                    return new FloatRange(fromValue, toValue);
                }
                else
                {
                    // Every type other than DoubleRange and FloatRange ends up here and is
                    // returned as a DecimalRange.
                    Decimal fromValue;
                    Decimal.TryParse(this.textBoxFrom.Text, out fromValue);

                    Decimal toValue;
                    Decimal.TryParse(this.textBoxTo.Text, out toValue);

                    return new DecimalRange(fromValue, toValue);
                }
            }
        }
        #endregion

        #region Handlers
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Values that are not a StiDialogInfoRange are ignored. A null bound leaves its box
            // unchanged, so an entry with only From keeps the old To text.
            StiDialogInfoRange range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                if (range.From != null)
                    this.textBoxFrom.Text = range.From.ToString();
                if (range.To != null)
                    this.textBoxTo.Text = range.To.ToString();
            }
        }
        #endregion
                
        #region Constructors
        /// <summary>
        /// Set once in the constructor; it decides which range class Value builds.
        /// </summary>
        private Type type;
        /// <summary>
        /// The named controls are assigned only when a name scope is found after the XAML load.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                labelFrom = nameScope.Find<TextBlock>("labelFrom");
                textBoxFrom = nameScope.Find<TextBox>("textBoxFrom");
                labelTo = nameScope.Find<TextBlock>("labelTo");
                textBoxTo = nameScope.Find<TextBox>("textBoxTo");
                dropDownButton = nameScope.Find<StiDropDownButton>("dropDownButton");

            }
        }

        /// <summary>
        /// Uses a fresh StiVariable, so the range type comes from that variable's default Type.
        /// </summary>
        public StiRangeDoubleItemControl() : this(new StiVariable())
        {
        }

        public StiRangeDoubleItemControl(StiVariable variable)
        {
            this.type = variable.Type;
            // Only DecimalRange variables read decimal dialog items. Double and float variables
            // both read DoubleRange items, which are cast to StiDoubleRangeDialogInfoItem below.
            Boolean loadDataTypeDecimalRange = variable.Type == typeof(DecimalRange);
            // Must run before theming, label text and list setup, because all of them use the
            // controls found here.
            InitializeComponent();

            this.DoTheming();

            // The creator is later read back from dropDownButton.Tag to receive the list of
            // ranges.
            StiRequestFromUserDropDownButtonCreator creator = StiRequestFromUserDropDownButtonCreator.Init(dropDownButton);
            creator.ItemChanged += new StiRequestFromUserInfoValueEventHandlers(this.DropDownButton_ItemChanged);

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> list = loadDataTypeDecimalRange
                ? variable.DialogInfo.GetDialogInfoItems(typeof(DecimalRange), null, null)
                : variable.DialogInfo.GetDialogInfoItems(typeof(DoubleRange), null, null);
            List<StiDialogInfoRange> items = new List<StiDialogInfoRange>();
            if (list != null && list.Count > 0)
            {
                for (int index = 0; index < list.Count; index++)
                {
                    StiDialogInfoRange range = loadDataTypeDecimalRange
                        ? new StiDialogInfoRange(((StiDecimalRangeDialogInfoItem) list[index]).From, ((StiDecimalRangeDialogInfoItem)list[index]).To, ((StiDecimalRangeDialogInfoItem)list[index]).Value)
                        : new StiDialogInfoRange(((StiDoubleRangeDialogInfoItem) list[index]).From, ((StiDoubleRangeDialogInfoItem)list[index]).To, ((StiDoubleRangeDialogInfoItem)list[index]).Value);
                    items.Add(range);
                }
            }
            ((this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator)).SetListRanges(items);
            // The drop-down is shown only when at least one predefined range exists.
            this.dropDownButton.IsVisible = this.dropDownButton.IsVisible = items.Count > 0;
            // When user values are not allowed, the boxes become read-only, so only list picks can
            // change them.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
            }
            // FromVariable copies the variable's current range into the boxes and returns. First
            // selects the first list entry. Any other mode leaves the boxes as they are.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    {
                        Stimulsoft.Report.Range range1 = variable.ValueObject as Stimulsoft.Report.Range;

                        if (range1 != null)
                        {
                            this.textBoxFrom.Text = range1.FromObject.ToString();
                            this.textBoxTo.Text = range1.ToObject.ToString();
                        }
                        return;
                    }
                case StiSelectionMode.First:
                    if (items != null && items.Count > 0)
                        ((this.dropDownButton.Tag as StiRequestFromUserDropDownButtonCreator)).ListBox.SelectedIndex = 0;
                    break;
            }

        }
        #endregion
    }
}
