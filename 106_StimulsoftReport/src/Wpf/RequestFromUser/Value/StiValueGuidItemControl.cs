/*
 * Lets the user enter a Guid value for a report variable by typing it, by generating a new one, or
 * by choosing one of the variable's predefined dialog items from a drop-down. The constructor
 * fills the drop-down from the DialogInfo items, applies the AllowUserValues setting and loads the
 * current value. The event handlers keep the text box, the new-Guid button and the not-assigned
 * check box in step, and Value reads the result back. Value can return null only when the
 * not-assigned box is checked, and the constructor shows that box only for a Guid? variable that
 * allows user values.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
	/// <summary>
	/// Interaction logic for StiValueGuidItemControl.xaml
	/// </summary>
	[ToolboxItem(false)]
	public partial class StiValueGuidItemControl : UserControl, IStiValueItemControl
	{
		#region IStiValueItemControl
		/// <summary>
		/// Returns value from control.
		/// </summary>
		public object Value
		{
			get
			{
				// A checked box means "no value", so the text is ignored.
				if (checkBoxNotAssigned.IsChecked == true) return null;
				// Text that is not a valid Guid, for example "abc", makes the Guid constructor
				// throw, and Value then returns Guid.Empty instead of failing.
				try
				{
					Guid guid = new Guid(textBox.Text);
					return guid;
				}
				catch
				{
					return Guid.Empty;
				}
			}
		}
		#endregion
        
        #region Methods.Event
        private void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // While the value is not assigned, neither typing nor the new-Guid button can change
            // it.
            textBox.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;
            buttonNewGuid.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;            
        }

        private void buttonNewGuid_Click(object sender, RoutedEventArgs e)
        {
            textBox.Text = Guid.NewGuid().ToString();
        }
        #endregion

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            // A null item stands for no value; it checks the box only where the box is shown, and
            // otherwise the text stays as it was.
            if (e.NewValue == null)
            {
                if (checkBoxNotAssigned.Visibility == Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
            else
            {
                if (checkBoxNotAssigned.Visibility == Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = false;

                // A non-null item is taken to hold a boxed Guid; the cast throws for any other
                // type.
                textBox.Text = ((Guid)e.NewValue).ToString();
            }
        }

        #region Constructor
        public StiValueGuidItemControl(StiVariable variable)
		{
            this.InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            var list = variable.DialogInfo.GetDialogInfoItems(typeof(Guid));
            var listValues = new System.Collections.Generic.List<StiDialogInfoValue>();

            foreach (StiGuidDialogInfoItem info in list)
            {
                var valueInfo = new StiDialogInfoValue(info.Key, info.Value);
                valueInfo.allowUserValues = allowUserValues;
                listValues.Add(valueInfo);
            }
            this.dropDownButton.SetListValues(listValues);

            // With no predefined items there is nothing to pick, so the drop-down is hidden.
            if (listValues.Count == 0)
            {
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!allowUserValues)
            {
                textBox.IsReadOnly = true;
                buttonNewGuid.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The not-assigned option exists only for nullable Guid variables that the user may
            // edit.
            checkBoxNotAssigned.Visibility = (allowUserValues && variable.Type == typeof(Guid?)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			if (!String.IsNullOrEmpty(variable.Value))
                textBox.Text = variable.Value.ToString();
            else
            {
                // An empty starting value shows as not assigned only where the box is visible;
                // otherwise the text box keeps its initial text.
                if (this.checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
		}
        #endregion
	}
}
