/*
 * Lets the user pick a date-time range with two date pickers, From and To, and Value returns their
 * current dates as a DateTimeRange. The constructor localizes the labels and builds preset ranges
 * from the variable's DateTimeRange dialog items for a drop-down that is collapsed when there are
 * none. It disables both pickers when user values are not allowed and preloads them from the
 * variable's current range. Choosing a preset runs dropDownButton_ItemChanged, which writes the
 * preset's bounds into the pickers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeDateTimeItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeDateTimeItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                return new DateTimeRange(
                    this.dateTimeFrom.CurrentlySelectedDate, 
                    this.dateTimeTo.CurrentlySelectedDate);
            }
        }
        #endregion

        #region Handlers
        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            StiDialogInfoRange range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                // The unboxing casts require the preset's From and To to hold DateTime values; any
                // other boxed type throws InvalidCastException.
                this.dateTimeFrom.CurrentlySelectedDate = (DateTime)range.From;
                this.dateTimeTo.CurrentlySelectedDate = (DateTime)range.To;
            }
        }
        #endregion

        public StiRangeDateTimeItemControl(StiVariable variable)
        {
            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> items = variable.DialogInfo.GetDialogInfoItems(typeof(DateTimeRange));
            List<StiDialogInfoRange> dropDownRanges = new List<StiDialogInfoRange>();
            foreach (StiDateTimeRangeDialogInfoItem item in items)
            {
                StiDialogInfoRange r = new StiDialogInfoRange(item.From, item.To, item.Value);
                dropDownRanges.Add(r);
            }
            this.dropDownButton.SetListRanges(dropDownRanges);
            this.dropDownButton.Visibility = dropDownRanges.Count == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            // The pickers are disabled rather than made read-only, so only presets chosen from the
            // drop-down can still change them, since CurrentlySelectedDate is set in code.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.dateTimeFrom.IsEnabled = false;
                this.dateTimeTo.IsEnabled = false;
            }

            if (variable.ValueObject is Stimulsoft.Report.Range)
            {
                // The same precondition as in the drop-down handler applies: the stored range's
                // FromObject and ToObject must be boxed DateTime values.
                this.dateTimeFrom.CurrentlySelectedDate = (DateTime)((Stimulsoft.Report.Range)variable.ValueObject).FromObject;
                this.dateTimeTo.CurrentlySelectedDate = (DateTime)((Stimulsoft.Report.Range)variable.ValueObject).ToObject;
            }
        }
    }
}
