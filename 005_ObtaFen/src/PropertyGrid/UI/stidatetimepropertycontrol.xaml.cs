/*
 * Edits a DateTime property shared by one or more selected objects through a date picker. The
 * constructor reads the common value, shows it when all the objects agree, and then subscribes to
 * date changes. Each change is written to every object through reflection. The report is then
 * updated, a global change event is raised with the previous and new values, and the new value
 * becomes the baseline for the next comparison.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
	[DesignTimeVisible(false)]
	public partial class StiDateTimePropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		private DateTime? oldValue;
		#endregion
	
		public StiDateTimePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();
			
			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			// Null means the objects hold different dates, so the picker keeps its default.
			this.oldValue = this.GetActualValue();
			if (this.oldValue.HasValue)
				this.datePicker.CurrentlySelectedDate = this.oldValue.GetValueOrDefault();

			// Subscribed after the initial date is set, so that assignment cannot reach
			// ApplyNewValue through this handler.
			this.datePicker.SelectedDateChanged += DatePicker_DateChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
		}

	    private DateTime? GetActualValue()
	    {
		    // The cast expects the property to hold a DateTime; the first mismatch returns null.
		    var value = (DateTime)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

		    if (this.objs.Length > 1)
		    {
			    for (int index = 1; index < this.objs.Length; index++)
			    {
				    var val = (DateTime)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
				    if (value != val) return null;
			    }
		    }

			return value;
		}

        private void ApplyNewValue(DateTime newValue)
        {
            // With mixed values oldValue is null, so any picked date compares unequal and is
            // applied.
            if (this.oldValue == newValue)
                return;

	        foreach (var obj in this.objs)
	        {
		        obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
	        }
			
			this.propertyState.Shell.UpdateReport(this.propertyState);

			// Called before oldValue is overwritten so listeners receive the value being replaced.
			this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue);

            this.oldValue = newValue;
        }

        private void DatePicker_DateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            this.ApplyNewValue(this.datePicker.CurrentlySelectedDate);
        }
	}
}
