/*
 * Edits a DateTime property with a date picker. The field defaultValue holds the date last shown
 * or stored and is the only value written. The picker starts at the single object's date, or at
 * the current time when several objects are selected. Each real change copies the picked date into
 * the field, then writes it to every selected object through reflection and raises the change
 * notification.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	using Stimulsoft.Controls.SL;
	using Stimulsoft.Base.Localization;
	using System.Reflection;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDateProperty : StiProperty
	{
		#region class Fields
		DateTime defaultValue;
		#endregion

		#region class Methods
		/// <summary>
		/// The argument is ignored: the date is taken from defaultValue, which the caller must
		/// update first.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			for (int index = 0; index < this.objs.Length; index++)
			{
				Type t = this.objs[index].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				pi.SetValue(this.objs[index], this.defaultValue, null);
			}
			this.InvokeChangeValue();
		}

		private void CheckValue()
		{
			// With several objects there is no common date, so the picker starts at the current
			// moment.
			if (this.objs.Length > 1)
			{
				this.defaultValue = DateTime.Now;
				return;
			}

			Type t = this.objs[0].GetType();
			PropertyInfo pi = t.GetProperty(this.propertyName);
			// The direct cast requires the property to hold a DateTime; a null or other type would
			// throw here.
			this.defaultValue = (DateTime)pi.GetValue(this.objs[0], null);
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);

			this.CheckValue();

			PropertyGridDatePicker datePicker = new PropertyGridDatePicker();
			datePicker.Margin = new Thickness(3, 0, 2, 0);
			datePicker.SetValue(Grid.ColumnProperty, 1);

			datePicker.SelectedDate = this.defaultValue;
			datePicker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(datePicker_SelectedDateChanged);


			rootGrid.Children.Add(datePicker);
		}

		private void datePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			PropertyGridDatePicker datePicker = sender as PropertyGridDatePicker;
			// Clearing the picker (no value) or re-picking the same date writes nothing, so the
			// objects keep their last date.
			if (datePicker.SelectedDate.HasValue && this.defaultValue != datePicker.SelectedDate.Value)
			{
				this.defaultValue = datePicker.SelectedDate.Value;
				this.SetNewValue(null);
			}

		}
		#endregion

		public StiDateProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
			: base(propertyGrid, objs, propertyName)
        {
			this.startEvent = true;
			this.Initialize();
		}
	}
}
