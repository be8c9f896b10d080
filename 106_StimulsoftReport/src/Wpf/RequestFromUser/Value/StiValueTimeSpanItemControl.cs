/*
 * Edits a TimeSpan report variable with a time input, a drop-down of predefined TimeSpan items
 * and, for TimeSpan? variables that allow user values, a not-assigned check box. The constructor
 * loads the items and the starting value. The handlers switch between a chosen time and the
 * not-assigned state, and Value returns either null or dateTimeInput1.SelectedTime.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
	/// <summary>
	/// Interaction logic for StiValueTimeSpanItemControl.xaml
	/// </summary>
	[ToolboxItem(false)]
	public partial class StiValueTimeSpanItemControl : UserControl, IStiValueItemControl
	{
		#region IStiValueItemControl
		/// <summary>
		/// Returns value from control.
		/// </summary>
		public object Value
		{
			get
			{
                // Unlike the other value controls, a checked box counts here only while it is
                // visible.
                if (this.checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible &&
                    checkBoxNotAssigned.IsChecked == true) 
                    return null;

				return dateTimeInput1.SelectedTime;
			}
		}
		#endregion

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
            else
            {
                if (checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = false;

                // The item value is cast straight to TimeSpan, so the items must carry boxed
                // TimeSpan values.
                dateTimeInput1.SelectedTime = (TimeSpan)e.NewValue;
            }
        }

        #region Methods.Event
        private void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Unchecking enables the input again; the box is shown only when user values are
            // allowed, so this cannot undo the constructor's lock.
            dateTimeInput1.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;
        }
        #endregion

        #region Constructor
        public StiValueTimeSpanItemControl(StiVariable variable)
		{
            this.InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            var list = variable.DialogInfo.GetDialogInfoItems(typeof(TimeSpan));
            var listValues = new System.Collections.Generic.List<StiDialogInfoValue>();

            foreach (StiTimeSpanDialogInfoItem info in list)
            {
                var valueInfo = new StiDialogInfoValue(info.Key, info.Value);
                valueInfo.allowUserValues = allowUserValues;
                listValues.Add(valueInfo);
            }
            this.dropDownButton.SetListValues(listValues);

            if (listValues.Count == 0)
            {
                // When there are no items, the surrounding border is collapsed rather than only
                // the button.
                this.borderDropDown.Visibility = System.Windows.Visibility.Collapsed;
            }

            checkBoxNotAssigned.Visibility = (allowUserValues && variable.Type == typeof(TimeSpan?)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
     
            // Without user values, the time can only come from the drop-down.
            dateTimeInput1.IsEnabled = allowUserValues;

			// A boxed TimeSpan? that has a value also passes this test; a null value goes to the
			// else branch.
			if (variable.ValueObject is TimeSpan)
				dateTimeInput1.SelectedTime = (TimeSpan)variable.ValueObject;
            else
            {
                if (this.checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
		}
        #endregion
	}
}
