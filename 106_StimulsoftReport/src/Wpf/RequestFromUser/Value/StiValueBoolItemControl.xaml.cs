/*
 * Edits a boolean variable with a value checkbox, preset values from a drop-down, and, for bool?
 * variables where user values are allowed, a "not assigned" checkbox. The constructor builds
 * StiDialogInfoValue presets from the bool dialog items, sets which boxes are shown and enabled,
 * and loads the current value. The not-assigned handler reads the stored variable later. Value
 * returns null while not-assigned is checked; otherwise it returns the value checkbox state.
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
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    /// <summary>
    /// Interaction logic for StiValueBoolItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiValueBoolItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        /// <summary>
        /// This is kept after construction because NotAssigned_CheckedChanged needs
        /// DialogInfo.AllowUserValues when it runs.
        /// </summary>
        StiVariable variable;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                if (this.checkBoxNotAssigned.IsChecked == true)
                    return null;
                return this.checkBoxValue.IsChecked.Value;
            }
        }
        #endregion

        #region Events
        void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // This guard keeps checkBoxValue disabled when user values are not allowed, whatever
            // the not-assigned state.
            if (this.variable.DialogInfo.AllowUserValues)
                this.checkBoxValue.IsEnabled = !this.checkBoxNotAssigned.IsChecked.Value;
        }

        void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A bool preset clears not-assigned and sets the checkbox. Any other value marks
            // not-assigned, but only when that box is shown; otherwise nothing changes.
            if (e.NewValue is bool)
            {
                this.checkBoxNotAssigned.IsChecked = false;
                this.checkBoxValue.IsChecked = (bool)e.NewValue;
            }
            else
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }
        }
        #endregion

        public StiValueBoolItemControl(StiVariable variable)
        {
            // This is assigned before InitializeComponent, so the field is already set if a
            // handler wired in the markup runs during initialization.
            this.variable = variable;
            InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            this.checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            this.checkBoxValue.Content = StiLocalization.Get("PropertyMain", "Value");

            var dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(bool));
            var valuesList = new List<StiDialogInfoValue>();

            foreach (StiBoolDialogInfoItem item in dialogInfoItems)
            {
                var values = new StiDialogInfoValue(item.Key, item.Value);
                values.allowUserValues = allowUserValues;
                valuesList.Add(values);
            }
            this.dropDownButton.SetListValues(valuesList);

            if (valuesList.Count == 0)
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;

            // Only a bool? variable with user values allowed can be left unassigned; e.g. a plain
            // bool variable never shows this box.
            this.checkBoxNotAssigned.Visibility = allowUserValues && variable.Type == typeof(bool?) ? Visibility.Visible : Visibility.Collapsed;
            this.checkBoxValue.IsEnabled = allowUserValues;

            // A non-bool value, such as null, leaves the value checkbox as it is and marks
            // not-assigned only when that box is visible.
            if (variable.ValueObject is bool)
                this.checkBoxValue.IsChecked = (bool)variable.ValueObject;
            else
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }
        }
    }
}
