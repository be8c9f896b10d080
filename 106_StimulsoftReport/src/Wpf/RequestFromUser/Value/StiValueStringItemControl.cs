/*
 * Edits a string report variable through a text box, which can also be filled from a drop-down of
 * the variable's predefined string items. Unlike the other value controls, it has no not-assigned
 * option, so Value returns the text in every case.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Wpf.RequestFromUser.Value
{
	/// <summary>
	/// Interaction logic for StiValueStringItemControl.xaml
	/// </summary>
	[ToolboxItem(false)]
	public partial class StiValueStringItemControl : UserControl, IStiValueItemControl
	{
		#region IStiValueItemControl
		/// <summary>
		/// Returns value from control.
		/// </summary>
		public object Value
		{
			get
			{
				// The text is returned as typed, with no parsing and no not-assigned state.
				return textBox.Text;
			}
		}
		#endregion

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                // A null item clears the text, because there is no check box to mark the value as
                // missing.
                textBox.Text = string.Empty;
            }
            else
            {
                textBox.Text = e.NewValue.ToString();
            }
        }

        #region Constructor
        public StiValueStringItemControl(StiVariable variable)
		{
            bool allowUserValues = variable.DialogInfo.AllowUserValues;

			this.InitializeComponent();

            var list = variable.DialogInfo.GetDialogInfoItems(typeof(String));
            var listValues = new System.Collections.Generic.List<StiDialogInfoValue>();

            foreach (StiStringDialogInfoItem info in list)
            {
                var valueInfo = new StiDialogInfoValue(info.Key, info.Value);                
                valueInfo.allowUserValues = allowUserValues;
                listValues.Add(valueInfo);
            }
            this.dropDownButton.SetListValues(listValues);

            if (listValues.Count == 0)
            {
                this.dropDownButton.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Without user values, only the drop-down can change the text.
            textBox.IsReadOnly = !allowUserValues;

			// A null or empty variable value leaves the text box as InitializeComponent set it.
			if (!String.IsNullOrEmpty(variable.Value))
                textBox.Text = variable.Value;
		}
        #endregion
    }
}
