/*
 * A range parameter editor for time spans, with From and To time pickers and an optional drop-down
 * of preset ranges. The constructor loads the markup, themes the labels and wires the drop-down
 * through its request-from-user creator. It then fills the presets from the variable's
 * TimeSpanRange dialog info items and seeds the pickers according to the variable's selection
 * mode. Picking a preset copies its bounds into both pickers, and Value reads them back as a new
 * TimeSpanRange.
 */
using Avalonia.Markup.Xaml;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using Stimulsoft.Report.Viewer.Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    public class StiRangeTimeSpanItemControl : UserControl, IStiRangeItemControl
    {
        internal TextBlock labelFrom;
        internal StiTimePicker dateTimeFrom;
        internal TextBlock labelTo;
        internal StiTimePicker dateTimeTo;
        internal StiDropDownButton dropDownButton;

        /// <summary>
        /// A new range is built on each read, so it always reflects the pickers' current times.
        /// </summary>
        public object Value => new TimeSpanRange(dateTimeFrom.SelectedTime, dateTimeTo.SelectedTime);
        
        #region Methods.Theming
        private void DoTheming()
        {
            var complexControl = StiAvaloniaTheme.Current;

            this.labelFrom.Foreground = complexControl.WindowLabelForeground;
            this.labelTo.Foreground = complexControl.WindowLabelForeground;
        }
        #endregion

        #region UI
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Only Range values are applied, and the casts expect both bounds to be boxed TimeSpan
            // values.
            if (e.NewValue is Report.Range fromNull)
            {
                dateTimeFrom.SelectedTime = ((TimeSpan)fromNull.FromObject);
                dateTimeTo.SelectedTime = ((TimeSpan)fromNull.ToObject);
            }
        }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var ns = this.FindNameScope();
            if (ns != null) {
                this.labelFrom = ns.Find<TextBlock>("labelFrom");
                this.dateTimeFrom = ns.Find<StiTimePicker>("dateTimeFrom");
                this.labelTo = ns.Find<TextBlock>("labelTo");
                this.dateTimeTo = ns.Find<StiTimePicker>("dateTimeTo");
                this.dropDownButton = ns.Find<StiDropDownButton>("dropDownButton");
            }
        }
        #endregion

        #region IStiRangeItemControl
        public StiRangeTimeSpanItemControl()
            : this(new StiVariable())
        {

        }

        public StiRangeTimeSpanItemControl(StiVariable variable)
        {
            this.InitializeComponent();
            // Theming comes after InitializeComponent because it writes to the labels that
            // InitializeComponent finds.
            this.DoTheming();
            // The handler is attached before presets and selection are set, so later changes to
            // the drop-down reach the pickers.
            StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton).ItemChanged += this.DropDownButton_ItemChanged;
            labelFrom.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RangeFrom");
            labelTo.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RangeTo");

            var dInfo = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanRange), null, null);
            var listRanges = new List<StiDialogInfoRange>();
            if (dInfo != null && dInfo.Count > 0)
            {
                // The foreach casts each item to the time-span item type, so an item of any other
                // type throws InvalidCastException.
                foreach (StiTimeSpanRangeDialogInfoItem item in dInfo)
                {
                    var range = new StiDialogInfoRange(item.From, item.To, item.Value);
                    listRanges.Add(range);
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListRanges(listRanges);
            // With no preset ranges the drop-down is hidden, leaving only the pickers.
            this.dropDownButton.IsVisible = listRanges.Count > 0;
            // When user values are not allowed, both pickers are locked and the range can only
            // change through a preset.
            if (!variable.DialogInfo.AllowUserValues)
            {
                dateTimeFrom.IsEnabled = false;
                dateTimeTo.IsEnabled = false;
            }
            // Selection modes other than these two leave the pickers unchanged.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    if (variable.ValueObject is Report.Range valuesNull)
                    {
                        dateTimeFrom.SelectedTime = ((TimeSpan)valuesNull.FromObject);
                        dateTimeTo.SelectedTime = ((TimeSpan)valuesNull.ToObject);
                    }
                    break;
                // Selects the first preset in the creator's list box, and only when at least one
                // exists.
                case StiSelectionMode.First:
                    if (listRanges != null && listRanges.Count > 0)
                    {
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                    }
                    break;
            }
        }
        #endregion

        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            var self = this;
            var ns = this.FindNameScope();
            // populate refs
            self.labelFrom = ns?.Find<global::Avalonia.Controls.TextBlock>("labelFrom");
            self.dateTimeFrom = ns?.Find<StiTimePicker>("dateTimeFrom");
            self.labelTo = ns?.Find<global::Avalonia.Controls.TextBlock>("labelTo");
            self.dateTimeTo = ns?.Find<StiTimePicker>("dateTimeTo");
            self.dropDownButton = ns?.Find<StiDropDownButton>("dropDownButton");
        }
    }
}
