/*
 * Edits a decimal property of one or more selected objects through a text box. The constructor
 * shows the common value only when all the objects agree. Any key other than Return marks the box
 * as changed. Return, or losing focus, then calls ApplyNewValue, which parses the text and checks
 * it against the property's permitted range. It then writes the value to every object through
 * reflection, updates the report, raises a global change event and keeps the new value as the
 * baseline. Input that cannot be used shows an error and restores the last value.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
	[DesignTimeVisible(false)]
	public partial class StiDecimalPropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		/// <summary>
		/// Null while the selected objects hold different values.
		/// </summary>
		private decimal? oldValue;
		#endregion
	
		public StiDecimalPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();
			
			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.oldValue = this.GetActualValue();
			if (this.oldValue.HasValue)
				this.textBox.Text = this.oldValue.ToString();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
		}
		
	    private decimal? GetActualValue()
	    {
		    var value = (decimal)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

		    if (this.objs.Length > 1)
		    {
			    for (int index = 1; index < this.objs.Length; index++)
			    {
				    var val = (decimal)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
				    if (value != val) return null;
			    }
		    }

			return value;
		}
			
		private void ApplyNewValue()
		{
			// The flag is cleared first, so a second call without further typing does nothing.
			if (!this.textBox.IsChanged) return;
			this.textBox.IsChanged = false;

			// Empty text over mixed values is left alone; empty text over a known value fails
			// parsing below and is restored.
			if (string.IsNullOrEmpty(this.textBox.Text) && !this.oldValue.HasValue)
				return;

            // decimal.TryParse uses the current culture; with an old value of 5, the text "abc"
            // shows an error and puts "5" back.
            if (!decimal.TryParse(this.textBox.Text, out var newValue))
            {
			    PropertyGridV2Helper.ShowError(this.propertyState.Shell);

			    this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
			    this.textBox.IsChanged = false;
				return;
			}

            // Retyping the same number skips the range check, the write and the change event.
            if (this.oldValue == newValue)
                return;

			// Without a details attribute, any value that parses is applied.
			if (this.property.DetailsAttribute != null)
			{
				switch (this.property.DetailsAttribute.PermissibleNumberValues)
				{
					case StiPermissibleNumberValues.NegativeValues:
						if (newValue < 0)
						{
							PropertyGridV2Helper.ShowError(this.propertyState.Shell);

							this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
							this.textBox.IsChanged = false;
							return;
						}
						break;

					// For example -1 is rejected while 0 is accepted.
					case StiPermissibleNumberValues.PositiveAndZeroValues:
						if (newValue < 0)
						{
							PropertyGridV2Helper.ShowError(this.propertyState.Shell);

							this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
							this.textBox.IsChanged = false;
							return;
						}
						break;
					
					case StiPermissibleNumberValues.PositiveValues:
						// Zero and values below it are rejected; 0.5 is accepted.
						if (newValue <= 0)
						{
							PropertyGridV2Helper.ShowError(this.propertyState.Shell);

							this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
							this.textBox.IsChanged = false;
							return;
						}
						break;
				}
			}

			// Every selected object gets the same parsed value, looked up by property name on its
			// own type.
			foreach (var obj in this.objs)
			{
				obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
			}

			this.propertyState.Shell.UpdateReport(this.propertyState);

			// Raised before oldValue is replaced, so it carries the previous value.
			this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);

			this.oldValue = newValue;
		}

    	private void TextBox_KeyDown(object sender, KeyEventArgs e)
    	{
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                this.ApplyNewValue();

                // Clearing focus ends editing after Return; the LostFocus that follows finds
                // IsChanged already cleared and does not apply again.
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
            }
            else
            {
    		    this.textBox.IsChanged = true;
            }
        }
		
		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// Focus leaving without any typed change does nothing.
			if (!this.textBox.IsChanged) return;

			e.Handled = true;
			this.ApplyNewValue();
		}
	}
}
