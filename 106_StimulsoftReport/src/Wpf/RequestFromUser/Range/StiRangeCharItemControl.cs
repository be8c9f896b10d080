/*
 * Lets the user enter a character range in two text boxes, From and To, whose first characters
 * become the CharRange that Value returns. The constructor localizes the labels and turns the
 * variable's CharRange dialog items into preset ranges for a drop-down, which stays hidden when
 * there are none. It locks both boxes when user values are not allowed and preloads them from the
 * variable's current range. Picking a preset fires dropDownButton_ItemChanged, which copies the
 * preset's bounds back into the boxes as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeCharItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeCharItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // Only the first character of each box counts, and an empty box yields a space;
                // for example From "abc" and To "" give the range 'a' to ' '.
                return new CharRange(
                    this.textBoxFrom.Text.Length == 0 ? ' ' : this.textBoxFrom.Text.ToCharArray()[0],
                    this.textBoxTo.Text.Length == 0 ? ' ' : this.textBoxTo.Text.ToCharArray()[0]);
            }
        }
        #endregion

        #region Handlers
        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            StiDialogInfoRange range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                this.textBoxFrom.Text = range.From.ToString();
                this.textBoxTo.Text = range.To.ToString();
            }
        }
        #endregion

        public StiRangeCharItemControl(StiVariable variable)
        {
            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> items = variable.DialogInfo.GetDialogInfoItems(typeof(CharRange));
            List<StiDialogInfoRange> dropDownRanges = new List<StiDialogInfoRange>();
            // The typed foreach casts every returned item to StiCharRangeDialogInfoItem, so an
            // item of any other type throws InvalidCastException.
            foreach (StiCharRangeDialogInfoItem item in items)
            {
                StiDialogInfoRange r = new StiDialogInfoRange(item.From, item.To, item.Value);
                dropDownRanges.Add(r);
            }
            this.dropDownButton.SetListRanges(dropDownRanges);
            this.dropDownButton.Visibility = dropDownRanges.Count == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;             
            }

            if (variable.ValueObject is Stimulsoft.Report.Range)
            {
                this.textBoxFrom.Text = ((Stimulsoft.Report.Range)variable.ValueObject).FromObject.ToString();
                this.textBoxTo.Text = ((Stimulsoft.Report.Range)variable.ValueObject).ToObject.ToString();
            }
        }
    }
}
