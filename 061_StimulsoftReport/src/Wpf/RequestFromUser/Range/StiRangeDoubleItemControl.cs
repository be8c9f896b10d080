/*
 * Shows a pair of text boxes that let the user enter a numeric range for a report variable of type
 * DoubleRange, FloatRange or DecimalRange, and parses them back into a range value. The
 * constructor keeps the variable type, sizes the control and loads preset ranges into the
 * drop-down button. It then fills the boxes according to the variable's selection mode. Picking a
 * preset writes its bounds into the text boxes as text, and Value parses that text again on each
 * read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.ComponentModel;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Wpf.RequestFromUser.Range
{
    /// <summary>
    /// Interaction logic for StiRangeDoubleItemControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRangeDoubleItemControl : UserControl, IStiRangeItemControl
    {
        /// <summary>
        /// Parses both boxes into the range type stored at construction. A box that does not parse
        /// gives 0, so "abc" to "5" yields the range 0 to 5.
        /// </summary>
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range;
                if (this.type == typeof(DoubleRange))
                {
                    double valueFrom, valueTo;
                    double.TryParse(this.textBoxFrom.Text, out valueFrom);
                    double.TryParse(this.textBoxTo.Text, out valueTo);
                    range = new DoubleRange(valueFrom, valueTo);
                }
                else if (this.type == typeof(FloatRange))
                {
                    float valueFrom, valueTo;
                    float.TryParse(this.textBoxFrom.Text, out valueFrom);
                    float.TryParse(this.textBoxTo.Text, out valueTo);
                    range = new FloatRange(valueFrom, valueTo);
                }
                else
                {
                    decimal valueFrom, valueTo;
                    decimal.TryParse(this.textBoxFrom.Text, out valueFrom);
                    decimal.TryParse(this.textBoxTo.Text, out valueTo);
                    range = new DecimalRange(valueFrom, valueTo);
                }

                return range;
            }
        }


        public StiRequestFromUserType RequestFromUserType
        {
            get
            {
                // Any type other than DoubleRange or FloatRange is reported as RangeDecimal,
                // matching the Value getter's fallback.
                if (this.type == typeof(DoubleRange))
                    return StiRequestFromUserType.RangeDouble;

                else if (this.type == typeof(FloatRange))
                    return StiRequestFromUserType.RangeFloat;

                else
                    return StiRequestFromUserType.RangeDecimal;
            }
        }

        #region Methods
        private void DropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var range = e.NewValue as StiDialogInfoRange;
            if (range != null)
            {
                // Bounds are written with ToString, which the TryParse calls in Value read back
                // using the same current culture.
                this.textBoxFrom.Text = range.From.ToString();
                this.textBoxTo.Text = range.To.ToString();
            }
        }
        #endregion

        public StiRangeDoubleItemControl(Dictionary<string, object> DataColumnsVariables, StiVariable variable, StiReport report)
        {
            this.type = variable.Type;

            InitializeComponent();

            #region Set Horizontal Alignment
            switch (report.ParameterAlignment)
            {
                case StiHorAlignment.Left:
                    textBoxFrom.TextAlignment = TextAlignment.Left;
                    textBoxTo.TextAlignment = TextAlignment.Left;
                    break;

                case StiHorAlignment.Center:
                    textBoxFrom.TextAlignment = TextAlignment.Center;
                    textBoxTo.TextAlignment = TextAlignment.Center;
                    break;

                case StiHorAlignment.Right:
                    textBoxFrom.TextAlignment = TextAlignment.Right;
                    textBoxTo.TextAlignment = TextAlignment.Right;
                    break;
            }
            #endregion

            this.Width = report.ParameterWidth > 0 ? report.ParameterWidth : 230;
            this.Height = 28;

            // Only DecimalRange parses presets as decimal. DoubleRange and FloatRange variables
            // both use double presets and DoubleRange dialog items.
            var isDecimal = variable.Type == typeof(DecimalRange);

            var creator = StiRequestFromUserDropDownButtonCreator.Init(this.dropDownButton);
            creator.ItemChanged += this.DropDownButton_ItemChanged;

            // Stays null when there are no presets. The visibility check below treats null like an
            // empty list.
            List<StiDialogInfoRange> range = null;
            // Data-column rows take priority and are read as [from, label, to]. A bound that fails
            // to parse becomes 0.
            if (DataColumnsVariables != null && DataColumnsVariables.ContainsKey(variable.Name))
            {
                var listStrings = DataColumnsVariables[variable.Name] as List<string[]>;
                if (listStrings != null && listStrings.Count > 0)
                {
                    range = new List<StiDialogInfoRange>();
                    foreach (var values in listStrings)
                    {
                        StiDialogInfoRange dialogRange = new StiDialogInfoRange();
                        if (isDecimal)
                        {
                            decimal valueFrom;
                            if (!decimal.TryParse(values[0], out valueFrom))
                            {
                                valueFrom = default;
                            }

                            decimal valueTo;
                            if (!decimal.TryParse(values[2], out valueTo))
                            {
                                valueTo = default;
                            }

                            dialogRange.From = valueFrom;
                            dialogRange.To = valueTo;
                        }
                        else
                        {
                            double valueFrom;
                            if (!double.TryParse(values[0], out valueFrom))
                            {
                                valueFrom = 0;
                            }

                            double valueTo;
                            if (!double.TryParse(values[2], out valueTo))
                            {
                                valueTo = 0;
                            }
                            
                            dialogRange.From = valueFrom;
                            dialogRange.To = valueTo;
                        }
                        dialogRange.Value = values[1];

                        range.Add(dialogRange);
                    }
                }
            }
            else
            {
                // Without data-column rows, the presets come from the variable's dialog items.
                // Each item is cast to the item class for decimal or double.
                var listItems = isDecimal ? variable.DialogInfo.GetDialogInfoItems(typeof(DecimalRange)) : variable.DialogInfo.GetDialogInfoItems(typeof(DoubleRange));
                if (listItems != null && listItems.Count > 0)
                {
                    range = new List<StiDialogInfoRange>();
                    for (int index = 0; index < listItems.Count; index++)
                    {
                        StiDialogInfoRange dialogRange;
                        if (isDecimal)
                        {
                            var item = listItems[index] as StiDecimalRangeDialogInfoItem;
                            dialogRange = new StiDialogInfoRange(item.From, item.To, item.Value);
                        }
                        else
                        {
                            var item = listItems[index] as StiDoubleRangeDialogInfoItem;
                            dialogRange = new StiDialogInfoRange(item.From, item.To, item.Value);
                        }

                        range.Add(dialogRange);
                    }
                }
            }
            ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).SetListRanges(range);

            this.dropDownButton.Visibility = this.dropDownButton.Visibility = range == null || range.Count == 0 ? Visibility.Collapsed : Visibility.Visible;

            // The boxes become read-only rather than disabled, so values then come only from the
            // drop-down presets.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.IsReadOnly = true;
                this.textBoxTo.IsReadOnly = true;
            }

            // FromVariable copies the bounds of the variable's current range into the boxes. First
            // selects the first preset in the drop-down's list. Any other mode leaves the boxes as
            // they are after InitializeComponent.
            switch (variable.Selection)
            {
                case StiSelectionMode.FromVariable:
                    var rangeVal = variable.ValueObject as Stimulsoft.Report.Range;
                    if (rangeVal != null)
                    {
                        this.textBoxFrom.Text = rangeVal.FromObject.ToString();
                        this.textBoxTo.Text = rangeVal.ToObject.ToString();
                    }
                    break;

                case StiSelectionMode.First:
                    if (range != null && range.Count > 0)
                    {
                        ((StiRequestFromUserDropDownButtonCreator)this.dropDownButton.Tag).ListBox.SelectedIndex = 0;
                    }
                    break;
            }

            //StiNewRequestFromUserDialogCreating
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.Width);
            // Global handlers can change the final width through the event arguments.
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.Width = args.Width;
        }

        /// <summary>
        /// The variable's range type, kept for the Value getter and RequestFromUserType.
        /// </summary>
        private Type type;
    }
}
