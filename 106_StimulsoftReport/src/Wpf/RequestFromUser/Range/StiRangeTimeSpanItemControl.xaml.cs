/*
 * Lets the user enter a TimeSpan range with two time pickers and offers preset ranges in a
 * drop-down. The constructor follows the same steps as the string-range control: it localizes the
 * labels, builds StiDialogInfoRange presets from the variable's time-span dialog items, collapses
 * the drop-down when there are none, and loads the current range. When user values are not
 * allowed, it disables the pickers rather than making them read-only. Value builds a TimeSpanRange
 * from whatever the pickers hold.
 */
#region Using
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeTimeSpanItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeTimeSpanItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // Read on demand, so the result always matches the pickers' current SelectedTime
                // values.
                return new TimeSpanRange(this.dateTimeFrom.SelectedTime, this.dateTimeTo.SelectedTime);
            }
        }
        #endregion

        #region Events
        void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // Presets arrive as the StiDialogInfoRange objects built in the constructor. Both of
            // its ends must be TimeSpan values, or the casts throw.
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                // Both pickers are overwritten even when disabled, so presets still work when user
                // values are not allowed.
                this.dateTimeFrom.SelectedTime = (TimeSpan)range.From;
                this.dateTimeTo.SelectedTime = (TimeSpan)range.To;
            }
        }
        #endregion

        public StiRangeTimeSpanItemControl(StiVariable variable)
        {
            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            var dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpanRange));
            var valuesList = new List<StiDialogInfoRange>();

            // Each item is cast to StiTimeSpanRangeDialogInfoItem by the foreach; any other item
            // type throws InvalidCastException.
            foreach (StiTimeSpanRangeDialogInfoItem item in dialogInfoItems)
            {
                var values = new StiDialogInfoRange(item.From, item.To, item.Value);
                valuesList.Add(values);
            }
            this.dropDownButton.SetListRanges(valuesList);

            this.dropDownButton.Visibility = valuesList.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            if (!variable.DialogInfo.AllowUserValues)
            {
                // Disabling blocks all interaction with the pickers, but the drop-down stays
                // usable, so the user can still choose among the presets.
                this.dateTimeFrom.IsEnabled = false;
                this.dateTimeTo.IsEnabled = false;
            }

            {
                var range = variable.ValueObject as Stimulsoft.Report.Range;
                if (range != null)
                {
                    // Unboxing casts, so the variable's range ends must be boxed TimeSpan values;
                    // a null or non-range ValueObject skips this block.
                    this.dateTimeFrom.SelectedTime = (TimeSpan)range.FromObject;
                    this.dateTimeTo.SelectedTime = (TimeSpan)range.ToObject;
                }
            }
        }
    }
}
