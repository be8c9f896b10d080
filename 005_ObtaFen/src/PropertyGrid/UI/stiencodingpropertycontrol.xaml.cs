/*
 * Edits a text Encoding property of the selected objects through a combo box. The constructor
 * reads the shared encoding, lets StiEnumHelper fill the box with it, and then subscribes to
 * selection changes. A selection is mapped by index to one of six Encoding instances and written
 * to every object through reflection. That is followed by a report update, a global change event
 * with the old and new values, and a new baseline.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Text;
using ObtaFen.Helpers;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
	[DesignTimeVisible(false)]
	public partial class StiEncodingPropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		/// <summary>
		/// Null while the selected objects hold different encodings.
		/// </summary>
		private Encoding oldValue;
		#endregion
	
		public StiEncodingPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();
			
			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.oldValue = this.GetActualValue();
			// Subscribing after the fill keeps the initial selection from being applied through
			// the handler.
			StiEnumHelper.FillEncoding(this.comboBox, this.oldValue);
			this.comboBox.SelectionChanged += ComboBox_SelectionChanged;

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
		}

	    private Encoding GetActualValue()
	    {
		    Encoding value = (Encoding)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

		    if (this.objs.Length > 1)
		    {
			    for (int index = 1; index < this.objs.Length; index++)
			    {
                    Encoding val = (Encoding)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
				    // The first mismatch under != returns null, meaning the objects disagree.
				    if (value != val) return null;
			    }
		    }

			return value;
		}

        private void ApplyNewValue(Encoding newValue)
        {
            // Picking the encoding already in use returns here, so there is no report update or
            // change event.
            if (this.oldValue == newValue)
                return;

	        foreach (var obj in this.objs)
	        {
		        obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
	        }
			
			this.propertyState.Shell.UpdateReport(this.propertyState);

			// Raised before oldValue is replaced, so listeners get the encoding being swapped out.
			this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);
			
			this.oldValue = newValue;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
			Encoding encoding = null;
			// The index order must match the order of the items FillEncoding adds; index 1, for
			// example, maps to UTF8, and an index outside 0 to 5 leaves encoding null.
			switch (this.comboBox.SelectedIndex)
			{
				case 0:
					encoding = Encoding.Unicode;
					break;

				case 1:
					encoding = Encoding.UTF8;
					break;

				case 2:
					encoding = Encoding.UTF7;
					break;

				case 3:
					encoding = Encoding.UTF32;
					break;
				
				case 4:
					encoding = Encoding.ASCII;
					break;

				case 5:
					encoding = Encoding.BigEndianUnicode;
					break;
			}
			this.ApplyNewValue(encoding);
        }
	}
}
