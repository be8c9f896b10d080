/*
 * Edits a floating-point or decimal range in two text boxes, From and To. The variable's Type,
 * stored in type, decides each time Value runs whether the text is parsed as double, float or
 * decimal and which range class is built. The constructor localizes the labels and loads presets
 * from the DecimalRange dialog items, or from the DoubleRange items for every other type. It shows
 * the drop-down only when presets exist, locks the boxes when user values are not allowed, and
 * preloads them from the current range. Picking a preset makes dropDownButton_ItemChanged write
 * its bounds back as text.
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
    /// Interaction logic for StiRangeDoubleItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiRangeDoubleItemControl : UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;

                // Each TryParse leaves its target at 0 when the text does not parse, so bad or
                // empty input quietly becomes 0; for example, under a culture using '.' as
                // separator, From "1.5" and To "x" give a DoubleRange from 1.5 to 0.
                if (type == typeof(Stimulsoft.Report.DoubleRange))
                {
                    double valueFrom = 0;
                    double valueTo = 0;
                    double.TryParse(this.textBoxFrom.Text, out valueFrom);
                    double.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new DoubleRange(valueFrom, valueTo);
                }
                else if (type == typeof(Stimulsoft.Report.FloatRange))
                {
                    float valueFrom = 0;
                    float valueTo = 0;
                    float.TryParse(this.textBoxFrom.Text, out valueFrom);
                    float.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new FloatRange(valueFrom, valueTo);
                }
                else
                {
                    decimal valueFrom = 0;
                    decimal valueTo = 0;
                    decimal.TryParse(this.textBoxFrom.Text, out valueFrom);
                    decimal.TryParse(this.textBoxTo.Text, out valueTo);

                    range = new DecimalRange(valueFrom, valueTo);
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
        /// The variable's range type, captured before InitializeComponent and read by Value on
        /// every call.
        /// </summary>
        private Type type;
        public StiRangeDoubleItemControl(StiVariable variable)
        {
            this.type = variable.Type;
            InitializeComponent();
            bool decimalRange = variable.Type == typeof(DecimalRange);

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");

            List<StiDialogInfoItem> items = null;
            List<StiDialogInfoRange> dropDownRanges = new List<StiDialogInfoRange>();

            if (decimalRange)
            {
                items = variable.DialogInfo.GetDialogInfoItems(typeof(DecimalRange));
            }
            else
            {
                items = variable.DialogInfo.GetDialogInfoItems(typeof(DoubleRange));
            }

            // This is an index loop with as-casts; the item class is chosen by the same
            // decimalRange flag that chose which dialog items to fetch.
            for (int index = 0; index < items.Count; index++)
            {
                StiDialogInfoRange r = null;
                if (decimalRange)
                {
                    StiDecimalRangeDialogInfoItem item = items[index] as StiDecimalRangeDialogInfoItem;
                    r = new StiDialogInfoRange(item.From, item.To, item.Value);
                }
                else
                {
                    StiDoubleRangeDialogInfoItem item = items[index] as StiDoubleRangeDialogInfoItem;
                    r = new StiDialogInfoRange(item.From, item.To, item.Value);
                }
                dropDownRanges.Add(r);
            }
            this.dropDownButton.SetListRanges(dropDownRanges);
            this.dropDownButton.Visibility = dropDownRanges.Count == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
            }

            Stimulsoft.Report.Range range = variable.ValueObject as Stimulsoft.Report.Range;
            if (range != null)
            {
                // The bounds are shown with ToString, which uses the current culture, the same
                // culture TryParse in Value reads them back with.
                this.textBoxFrom.Text = range.FromObject.ToString();
                this.textBoxTo.Text = range.ToObject.ToString();
            }
        }
    }
}
