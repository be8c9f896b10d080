/*
 * Edits an integer range of byte, short, int or long in two text boxes, From and To. The
 * variable's Type, kept in type, decides each time Value runs which integer parser and which range
 * class are used, with long as the fallback. The constructor localizes the labels and builds
 * presets from the variable's LongRange dialog items whatever the integer width. It shows the
 * drop-down only when presets exist, locks the boxes when user values are not allowed, and
 * preloads them from the current range. Choosing a preset later rewrites the boxes through
 * dropDownButton_ItemChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeLongItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeLongItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;

                // A failed TryParse leaves its target at 0, so empty, non-numeric or out-of-range
                // text becomes 0; for example, under ByteRange, From "300" and To "12" give 0 to
                // 12, since 300 exceeds byte's limit of 255.
                if (type == typeof(Stimulsoft.Report.ByteRange))
                {
                    byte valueFrom = 0;
                    byte valueTo = 0;
                    byte.TryParse(this.textBoxFrom.Text, out valueFrom);
                    byte.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new ByteRange(valueFrom, valueTo);
                }
                else if (type == typeof(Stimulsoft.Report.ShortRange))
                {
                    short valueFrom = 0;
                    short valueTo = 0;
                    short.TryParse(this.textBoxFrom.Text, out valueFrom);
                    short.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new ShortRange(valueFrom, valueTo);
                }
                else if (type == typeof(Stimulsoft.Report.IntRange))
                {
                    int valueFrom = 0;
                    int valueTo = 0;
                    int.TryParse(this.textBoxFrom.Text, out valueFrom);
                    int.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new IntRange(valueFrom, valueTo);
                }
                else
                {
                    long valueFrom = 0;
                    long valueTo = 0;
                    long.TryParse(this.textBoxFrom.Text, out valueFrom);
                    long.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new LongRange(valueFrom, valueTo);
                }

                return range;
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

        /// <summary>
        /// The variable's range type, set first in the constructor and consulted on every Value
        /// read.
        /// </summary>
        private Type type;

        public StiRangeLongItemControl(StiVariable variable)
        {
            this.type = variable.Type;

            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> items = variable.DialogInfo.GetDialogInfoItems(typeof(LongRange));            
            List<StiDialogInfoRange> dropDownRanges = new List<StiDialogInfoRange>();
            // The typed foreach casts each item to StiLongRangeDialogInfoItem, so any other item
            // type throws InvalidCastException.
            foreach (StiLongRangeDialogInfoItem item in items)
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
                // The bounds are written with the current culture's ToString, the same culture
                // TryParse in Value reads them back with.
                this.textBoxFrom.Text = ((Stimulsoft.Report.Range)variable.ValueObject).FromObject.ToString();
                this.textBoxTo.Text = ((Stimulsoft.Report.Range)variable.ValueObject).ToObject.ToString();
            }
        }
    }
}
