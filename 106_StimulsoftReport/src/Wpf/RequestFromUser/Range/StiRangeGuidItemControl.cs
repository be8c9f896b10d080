/*
 * Edits a Guid range in two text boxes, From and To, which Value parses into a GuidRange. Each box
 * has a button that fills it with a freshly generated Guid. The constructor localizes the labels,
 * builds drop-down presets from the variable's GuidRange dialog items and hides the drop-down when
 * there are none. When user values are not allowed, it makes both boxes read-only and hides the
 * generate buttons. It then preloads the boxes from the variable's current range; choosing a
 * preset later overwrites them through dropDownButton_ItemChanged.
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
    /// Interaction logic for StiRangeGuidItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeGuidItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                Guid valueFrom;
                // The Guid constructor throws on text it cannot parse, including an empty box, and
                // the catch turns that into Guid.Empty, so malformed text reaches the range as
                // Guid.Empty rather than as an exception.
                try
                {
                    valueFrom = new Guid(this.textBoxFrom.Text);
                }
                catch
                {
                    valueFrom = Guid.Empty;
                }

                Guid valueTo;
                try
                {
                    valueTo = new Guid(this.textBoxTo.Text);
                }
                catch
                {
                    valueTo = Guid.Empty;
                }

                return new GuidRange(valueFrom, valueTo);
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

        private void buttonNewGuidFrom_Click(object sender, RoutedEventArgs e)
        {
            // Guid.ToString() uses the default "D" format, which the Guid constructor in Value
            // parses back.
            this.textBoxFrom.Text = Guid.NewGuid().ToString();
        }

        private void buttonNewGuidTo_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxTo.Text = Guid.NewGuid().ToString();
        }
        #endregion

        public StiRangeGuidItemControl(StiVariable variable)
        {
            InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> items = variable.DialogInfo.GetDialogInfoItems(typeof(GuidRange));
            List<StiDialogInfoRange> dropDownRanges = new List<StiDialogInfoRange>();
            foreach (StiGuidRangeDialogInfoItem item in items)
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
                // The generate buttons write to the boxes directly and would bypass IsReadOnly, so
                // they are hidden too when user values are off.
                this.buttonNewGuidFrom.Visibility = Visibility.Collapsed;
                this.buttonNewGuidTo.Visibility = Visibility.Collapsed;
            }

            if (variable.ValueObject is Stimulsoft.Report.Range)
            {
                this.textBoxFrom.Text = ((Stimulsoft.Report.Range)variable.ValueObject).FromObject.ToString();
                this.textBoxTo.Text = ((Stimulsoft.Report.Range)variable.ValueObject).ToObject.ToString();
            }
        }
    }
}
