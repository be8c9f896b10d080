/*
 * Edits a report variable of any integer type through one text box: signed or unsigned, 8 to 64
 * bits, nullable or not. The constructor stores the variable's type in variableType and fills the
 * text box and the drop-down. Value parses the text back into that exact type, so the boxed result
 * matches the variable's declared type rather than being a long each time. Drop-down items are
 * always requested as Int64 items. The not-assigned box is offered only for nullable integer types
 * when user values are allowed, and a checked box makes Value return null.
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
	/// Interaction logic for StiValueLongItemControl.xaml
	/// </summary>
	[ToolboxItem(false)]
	public partial class StiValueLongItemControl : UserControl, IStiValueItemControl
	{
        /// <summary>
        /// Set once in the constructor; Value uses it to choose the type the text is parsed into.
        /// </summary>
        private Type variableType;

		#region IStiValueItemControl
		/// <summary>
		/// Returns value from control.
		/// </summary>
		public object Value
		{
			get
			{
                if (checkBoxNotAssigned.IsChecked == true) return null;
                // TryParse leaves the value at 0 when it fails, so unparsable or out-of-range text
                // yields zero; for Int16, "70000" returns 0.
                if (variableType == typeof(Int16) || variableType == typeof(Int16?))
                {
                    Int16 value = 0;
                    Int16.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(Int32) || variableType == typeof(Int32?))
                {
                    Int32 value = 0;
                    Int32.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(Int64) || variableType == typeof(Int64?))
                {
                    Int64 value = 0;
                    Int64.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(SByte) || variableType == typeof(SByte?))
                {
                    SByte value = 0;
                    SByte.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(UInt16) || variableType == typeof(UInt16?))
                {
                    UInt16 value = 0;
                    UInt16.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(UInt32) || variableType == typeof(UInt32?))
                {
                    UInt32 value = 0;
                    UInt32.TryParse(textBox.Text, out value);
                    return value;
                }
                if (variableType == typeof(UInt64) || variableType == typeof(UInt64?))
                {
                    UInt64 value = 0;
                    UInt64.TryParse(textBox.Text, out value);
                    return value;
                }
                else
                {
                    // Every type not matched above, Byte and Byte? included, falls through to a
                    // Byte parse; "300" gives 0 because it exceeds 255.
                    Byte value = 0;
                    Byte.TryParse(textBox.Text, out value);
                    return value;                    
                }
			}
		}
		#endregion

        #region Methods.Event
        private void NotAssigned_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // Only the text box is disabled; the drop-down stays usable, and picking an item from
            // it unchecks the box.
            textBox.IsEnabled = !(bool)checkBoxNotAssigned.IsChecked;
        }

        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            if (e.NewValue == null)
            {
                if (checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
            else
            {
                // Choosing a value clears not-assigned whether or not the box is shown.
                checkBoxNotAssigned.IsChecked = false;

                // The item is shown through ToString, and Value later parses it into variableType.
                textBox.Text = e.NewValue.ToString();
            }
        }
        #endregion

        #region Constructor
        public StiValueLongItemControl(StiVariable variable)
		{
            this.InitializeComponent();

            bool allowUserValues = variable.DialogInfo.AllowUserValues;
            checkBoxNotAssigned.ToolTip = StiLocalization.Get("Report", "NotAssigned");

            this.variableType = variable.Type;
			// Filled here first; the ValueObject check at the end replaces this text when a value
			// is present.
			textBox.Text = variable.Value.ToString();

            // Items are fetched as Int64 items whatever the exact integer type is.
            var list = variable.DialogInfo.GetDialogInfoItems(typeof(Int64));
            var listValues = new System.Collections.Generic.List<StiDialogInfoValue>();

            foreach (StiLongDialogInfoItem info in list)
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
            this.textBox.IsReadOnly = !allowUserValues;

            // Nullable types only: for Int32? with AllowUserValues the box is visible, while for
            // Int32, or when user values are not allowed, it is collapsed.
            this.checkBoxNotAssigned.Visibility =
                (allowUserValues && (
                    variable.Type == typeof(Int16?) || variableType == typeof(Int32?) || variableType == typeof(Int64?) ||
                    variableType == typeof(SByte?) || variableType == typeof(UInt16?) || variableType == typeof(UInt32?) || variableType == typeof(UInt64?) ||
                    variableType == typeof(Byte?)))
                ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			// A null ValueObject starts as not assigned where the box is shown; otherwise the text
			// set earlier stays.
			if (variable.ValueObject != null)
                textBox.Text = variable.ValueObject.ToString();
            else
            {
                if (this.checkBoxNotAssigned.Visibility == System.Windows.Visibility.Visible)
                    checkBoxNotAssigned.IsChecked = true;
            }
		}
        #endregion
	}
}
