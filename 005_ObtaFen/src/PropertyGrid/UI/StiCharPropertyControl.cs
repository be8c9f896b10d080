/*
 * Edits a char-typed property on one or more selected objects through a text box. GetActualValue
 * shows the shared character, or empty text when the objects differ. Typing marks the box as
 * changed, and ApplyNewValue runs on Enter or when focus is lost. It writes the first character of
 * the text to every object by reflection, then refreshes the report and raises the global change
 * notification.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiCharPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCharPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		/// <summary>
		/// Text last loaded or applied; an edit is skipped when it matches this value, and the text
		/// box is restored to it when empty input is rejected.
		/// </summary>
		private string oldValue;
		#endregion

		public StiCharPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.textBox.Text = this.GetActualValue();
			// Subscribed after the initial text is set, so loading the value does not mark the box
			// as changed.
			this.textBox.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
			this.oldValue = this.textBox.Text;

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
		}

		private string GetActualValue()
		{
			// The unboxing cast requires the property's runtime value to be a char.
			char valValue = (char)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
			if (objs.Length > 1)
			{
				for (int index = 1; index < objs.Length; index++)
				{
					char valValue2 = (char)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
					if (valValue != valValue2) return string.Empty;
				}
			}
			return valValue.ToString();
		}

		private void ApplyNewValue()
		{
			if (!this.textBox.IsChanged) return;
			// Cleared first so that a second trigger, such as the focus loss that follows Enter,
			// does not apply the same edit again.
			this.textBox.IsChanged = false;

			var newValue = this.textBox.Text;

			if (this.oldValue == newValue) return;

            if (this.property.DetailsAttribute != null && this.property.DetailsAttribute.CannotBeEmpty && string.IsNullOrEmpty(newValue))
			{
				PropertyGridV2Helper.ShowError(this.propertyState.Shell);
				this.textBox.Text = this.oldValue;
				
				// Restoring the text raises TextChanged, which sets IsChanged back to true, so it
				// is cleared once more.
				this.textBox.IsChanged = false;
				return;
			}

			// Example: "abc" stores 'a'; empty text stores a space, which only happens when the
			// property allows empty values.
			char val = string.IsNullOrEmpty(newValue) ? ' ' : newValue[0];

			foreach (var obj in this.objs)
			{
				obj.GetType().GetProperty(property.Name).SetValue(obj, val);
			}

			this.propertyState.Shell.UpdateReport(this.propertyState, false);
			// The notification carries the raw text rather than the stored char, and null as the
			// old value.
			this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, null, newValue, null);

			this.oldValue = newValue;
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.textBox.IsChanged = true;
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				e.Handled = true;
				this.ApplyNewValue();
				Keyboard.ClearFocus();
				// Focus is moved away after applying; the resulting LostFocus finds IsChanged
				// false and does nothing.
				FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
				return;
			}
			// Any other key marks the box as changed, even if the text stays the same.
			this.textBox.IsChanged = true;
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			if (!this.textBox.IsChanged) return;

			e.Handled = true;
            this.ApplyNewValue();
		}
	}
}
