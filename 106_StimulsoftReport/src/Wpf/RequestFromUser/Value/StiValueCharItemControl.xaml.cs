/*
 * Edits a char variable in a text box, with presets from a drop-down and a "not assigned" checkbox
 * for char? variables where user values are allowed. The constructor builds StiDialogInfoValue
 * presets from the char dialog items, sets visibility and read-only state, and loads the current
 * value as text. Value turns the text back into a single char.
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
using System.Windows.Input;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    /// <summary>
    /// Interaction logic for StiValueCharItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiValueCharItemControl : UserControl, IStiValueItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // When not-assigned is checked, the result is null whatever the text box holds.
                if (this.checkBoxNotAssigned.IsChecked == true)
                    return null;

                // Empty text yields a space character rather than null.
                if (this.textBox.Text.Length == 0)
                    return (Object)' ';

                // Only the first character counts; e.g. "abc" gives 'a'.
                return this.textBox.Text.ToCharArray()[0];
            }
        }
        #endregion

        #region Events
        void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // The text box is disabled while not-assigned is checked and re-enabled when it is
            // cleared.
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

                // The preset is copied as text and may be longer than one character; Value later
                // keeps only the first one.
                this.textBox.Text = e.NewValue.ToString();
            }
        }
        #endregion

        public StiValueCharItemControl(StiVariable variable)
        {
            InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            this.checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            var dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(char));
            var valuesList = new List<StiDialogInfoValue>();

            foreach (StiCharDialogInfoItem item in dialogInfoItems)
            {
                var values = new StiDialogInfoValue(item.Key, item.Value);
                values.allowUserValues = allowUserValues;
                valuesList.Add(values);
            }
            this.dropDownButton.SetListValues(valuesList);

            if (valuesList.Count == 0)
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;

            this.checkBoxNotAssigned.Visibility = allowUserValues && variable.Type == typeof(char?) ? Visibility.Visible : Visibility.Collapsed;
            // Read-only rather than disabled, so the text can still be selected; presets still
            // write into it.
            this.textBox.IsReadOnly = !allowUserValues;

            // Any non-null value is shown through ToString. A null value marks not-assigned only
            // when that box is visible.
            if (variable.ValueObject != null)
                this.textBox.Text = variable.ValueObject.ToString();
            else
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }
        }
    }
}
