/*
 * Edits a DateTime variable with a date picker, presets from a drop-down, and a "not assigned"
 * checkbox for DateTime? variables where user values are allowed. The constructor builds
 * StiDialogInfoValue presets from the DateTime dialog items, sets visibility and enabled state,
 * and loads the current date. Value returns the picker's date unless not-assigned applies.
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
using System.Windows.Input;
#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
    /// <summary>
    /// Interaction logic for StiValueDateTimeItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiValueDateTimeItemControl : UserControl, IStiValueItemControl
    {
        #region Fields
        StiDateTimeType dateTimeType;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // Unlike the other value controls, this one checks the box's visibility first, so
                // a hidden not-assigned box never makes the result null; e.g. a plain DateTime
                // variable always returns the picker's date.
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                {
                    if (this.checkBoxNotAssigned.IsChecked == true)
                        return null;
                }
                return this.dateTimeInput1.CurrentlySelectedDate;
            }
        }
        #endregion

        #region Events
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

                // Unboxing cast, so a non-null preset key must be a boxed DateTime or it throws.
                this.dateTimeInput1.CurrentlySelectedDate = (DateTime)e.NewValue;
            }
        }

        void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {                        
            // The picker is usable only while not-assigned is cleared.
            this.dateTimeInput1.IsEnabled = !this.checkBoxNotAssigned.IsChecked.Value;            
        }
        #endregion

        public StiValueDateTimeItemControl(StiVariable variable)
        {
            InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            this.dateTimeType = variable.DialogInfo.DateTimeType;
            this.checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            var dialogInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(DateTime));
            var valuesList = new List<StiDialogInfoValue>();
            
            foreach (StiDateTimeDialogInfoItem item in dialogInfoItems)
            {
                var values = new StiDialogInfoValue(item.Key, item.Value);
                values.allowUserValues = allowUserValues;
                valuesList.Add(values);
            }
            this.dropDownButton.SetListValues(valuesList);

            if (valuesList.Count == 0)
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;

            // The not-assigned box is shown only for DateTime? variables when user values are
            // allowed.
            this.checkBoxNotAssigned.Visibility = allowUserValues && variable.Type == typeof(DateTime?) ? Visibility.Visible : Visibility.Collapsed;
            // With user values not allowed, the picker stays disabled and only presets can change
            // the date.
            this.dateTimeInput1.IsEnabled = allowUserValues;

            // Only a DateTime value is loaded. Null or another type marks not-assigned when the
            // box is visible; otherwise the picker keeps its markup default.
            if (variable.ValueObject is DateTime)
                this.dateTimeInput1.CurrentlySelectedDate = (DateTime)variable.ValueObject;
            else
            {
                if (this.checkBoxNotAssigned.Visibility == Visibility.Visible)
                    this.checkBoxNotAssigned.IsChecked = true;
            }
        }
    }
}
