/*
 * Edits a double property of one or more selected objects through a text box. It follows the same
 * flow as the other numeric editors: typing marks the box as changed, and Return or losing focus
 * applies the value. Applying parses the text, range-checks it, writes it to every object through
 * reflection and keeps it as the baseline. Page-related property names also set the paper size and
 * pass flags to the report update, so page layout can be refreshed after the write.
 */
#region Using
using System.Windows.Controls;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
	[DesignTimeVisible(false)]
	public partial class StiDoublePropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		/// <summary>
		/// Null while the selected objects hold different values.
		/// </summary>
		private double? oldValue;
		#endregion
	
		public StiDoublePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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

	    private double? GetActualValue()
	    {
		    var value = (double)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

		    if (this.objs.Length > 1)
		    {
			    for (int index = 1; index < this.objs.Length; index++)
			    {
				    var val = (double)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
				    if (value != val) return null;
			    }
		    }

			return value;
		}
			
		private void ApplyNewValue()
		{
			// IsChanged is set by any key other than Return; clearing it here keeps the LostFocus
			// that follows Return from applying the value twice.
			if (!this.textBox.IsChanged) return;
			this.textBox.IsChanged = false;

			// Leaving the box empty over mixed values keeps them as they are.
			if (string.IsNullOrEmpty(this.textBox.Text) && !this.oldValue.HasValue)
				return;

            // double.TryParse follows the current culture; with an old value of 2.5, the text "x"
            // shows the error and puts "2.5" back.
            if (!double.TryParse(this.textBox.Text, out var newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
				
			    this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
			    this.textBox.IsChanged = false;
				return;
			}

            if (this.oldValue == newValue)
                return;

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

					case StiPermissibleNumberValues.PositiveAndZeroValues:
						// Written as a negated comparison so NaN also fails; -0.5 is rejected and
						// 0 accepted.
						if (!(newValue >= 0))
						{
							PropertyGridV2Helper.ShowError(this.propertyState.Shell);

							this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
							this.textBox.IsChanged = false;
							return;
						}
						break;
					
					case StiPermissibleNumberValues.PositiveValues:
						// Same form: NaN, zero and anything below it are rejected.
						if (!(newValue > 0))
						{
							PropertyGridV2Helper.ShowError(this.propertyState.Shell);

							this.textBox.Text = this.oldValue.HasValue ? this.oldValue.ToString() : "";
							this.textBox.IsChanged = false;
							return;
						}
						break;
				}
			}

			// The write happens before the paper size and update flags are worked out, so the
			// report sees the new size.
			foreach (var obj in this.objs)
			{
				obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
			}

			// A new page width or height sets the paper size to Custom on the first selected
			// object only, and only when that object is a StiPage.
			bool needResetPaperSize = false;
			if (this.property.Name == "PageWidth" || this.property.Name == "PageHeight")
			{
				if (this.objs[0] is StiPage)
				{
					((StiPage)this.objs[0]).PaperSize = PaperKind.Custom;
					needResetPaperSize = true;
				}
			}
            
		    // Example: changing Left on a text component makes checkIsPageProperties and
		    // needDirectUpdate true and needResetPagePosition false, and needResetPaperSize stays
		    // false.
		    var checkIsPageProperties = this.property.Name == "Width" || this.property.Name == "Height" || this.property.Name == "Left" || this.property.Name == "Top";
            var needResetPagePosition = checkIsPageProperties && this.objs[0] is StiPage;
            var needDirectUpdate = checkIsPageProperties;

		    this.propertyState.Shell.UpdateReport(needResetPagePosition, needDirectUpdate, needResetPaperSize, checkIsPageProperties);
            
			// Receives the previous value before oldValue is replaced.
			this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);
			
			this.oldValue = newValue;
		}

    	private void TextBox_KeyDown(object sender, KeyEventArgs e)
    	{
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                this.ApplyNewValue();

                // Dropping focus after Return ends editing; the resulting LostFocus returns early
                // because the flag is already clear.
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
			// Without a typed change, losing focus leaves the value untouched.
			if (!this.textBox.IsChanged) return;

			e.Handled = true;
			this.ApplyNewValue();
		}
	}
}
