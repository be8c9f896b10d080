/*
 * Edits a float, double or decimal variable as text, with presets from a drop-down and a "not
 * assigned" checkbox for the nullable forms when user values are allowed. The constructor fills
 * the text box from the variable's string value and builds presets by index. Each preset takes its
 * label from DialogInfo.Values and its key from the matching double dialog item. Value parses the
 * text into the variable's numeric type.
 */
#region Using
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.RequestFromUser;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    /// <summary>
    /// Interaction logic for StiValueDoubleItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiValueDoubleItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        /// <summary>
        /// This is stored so that Value can pick the parser that matches the variable's declared
        /// type.
        /// </summary>
        Type variableType;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // When not-assigned is checked, the result is null before any parsing happens.
                if (this.checkBoxNotAssigned.IsChecked == true)
                    return null;

                if (variableType == typeof(float) || variableType == typeof(float?))
                {
                    float val = 0;
                    // TryParse sets val to 0 when parsing fails, so text like "abc" gives 0f
                    // rather than an error. Parsing uses the current culture.
                    float.TryParse(this.textBox.Text, out val);
                    return val;
                }
                // The else branch covers every other type, including decimal and decimal?, which
                // parse as decimal.
                if (variableType == typeof(double) || variableType == typeof(double?))
                {
                    double val = 0;
                    double.TryParse(this.textBox.Text, out val);
                    return val;
                }
                else
                {
                    decimal val = 0;
                    decimal.TryParse(this.textBox.Text, out val);
                    return val;
                }
            }
        }
        #endregion

        #region Events
        void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.textBox.IsEnabled = !this.checkBoxNotAssigned.IsChecked.Value;
        }

        void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }
            else
            {
                this.checkBoxNotAssigned.IsChecked = false;

                this.textBox.Text = e.NewValue.ToString();
            }
        }
        #endregion

        public StiValueDoubleItemControl(StiVariable variable)
        {
            InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            this.checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            this.variableType = variable.Type;
            // With isDecimal false, the code below reads the double dialog items and casts each
            // one to StiDoubleDialogInfoItem.
            bool isDecimal = false;
            // The raw string value is shown first; the presets built below do not change the text
            // box.
            this.textBox.Text = variable.Value;

            List<StiDialogInfoItem> dialogInfoItems = null;
            var valuesList = new List<StiDialogInfoValue>();

            if (isDecimal)
                dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(decimal));
            else
                dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(double));
            
            // Values and dialogInfoItems are paired by position, so dialogInfoItems must hold at
            // least as many entries as Values or the indexing throws.
            for (int i = 0; i < variable.DialogInfo.Values.Length; i++)
            {
                var values = new StiDialogInfoValue();
                values.allowUserValues = allowUserValues;
                // The label comes from Values[i] and the key from item i; e.g. label "Half" with
                // key 0.5 shows "Half" when user values are allowed, else "0.5".
                values.Value = variable.DialogInfo.Values[i];

                if (isDecimal)
                    values.Key = ((StiDecimalDialogInfoItem)dialogInfoItems[i]).Key;
                else
                    values.Key = ((StiDoubleDialogInfoItem)dialogInfoItems[i]).Key;
                valuesList.Add(values);
            }
            this.dropDownButton.SetListValues(valuesList);

            if (valuesList.Count == 0)
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;

            // The text box is read-only rather than disabled; presets still write their key text
            // into it.
            this.textBox.IsReadOnly = !allowUserValues;
            // The not-assigned box is shown only for float?, double? or decimal? variables with
            // user values allowed.
            this.checkBoxNotAssigned.Visibility = allowUserValues && (variable.Type == typeof(float?) || variable.Type == typeof(double?) || variable.Type == typeof(decimal?))?
                Visibility.Visible : Visibility.Collapsed;

            // A null value marks not-assigned only when the box is visible; otherwise the text box
            // keeps the text set from variable.Value.
            if (variable.ValueObject == null)
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }            
        }
    }
}
