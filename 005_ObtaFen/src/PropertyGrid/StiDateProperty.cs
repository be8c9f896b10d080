/*
 * Edits a DateTime property of one or more selected objects through a date picker shown in a
 * property grid row. The constructor builds the row: it reads the starting date, puts a picker in
 * column 1 of a grid, and subscribes to its date changes. Each picked date is stored in a field,
 * written to every selected object by reflection, and passed with the old value to
 * InvokeValueChanged.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls.Wpf.ControlsV3;
using DatePicker = Stimulsoft.Controls.Wpf.ControlsV3.StiDatePicker;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiDateProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// The value argument is ignored, and the date written comes from defaultValue, which the
        /// caller sets first. Objects without the property are skipped, and oldValue keeps the
        /// value of the last object that has it.
        /// </summary>
        protected override void SetNewValue(System.Object value)
        {
            object oldValue = null;

            foreach (object obj in Objs)
            {
                Type t = obj.GetType();
                PropertyInfo pi = t.GetProperty(this.PropertyName);

                if (pi != null)
                {
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, this.defaultValue, null);
                }
            }

            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        private void CheckValue()
        {
            // With more than one object there is no single date to show, so the picker starts at
            // the current time.
            if (Objs.Length > 1)
            {
                this.defaultValue = DateTime.Now;
            }
            else
            {
                // This assumes the property exists and holds a DateTime; otherwise the call or the
                // cast throws.
                PropertyInfo pi = Objs[0].GetType().GetProperty(this.PropertyName);
                this.defaultValue = (DateTime)pi.GetValue(Objs[0]);
            }
        }

        private void Initialize()
        {
            this.CheckValue();

            Grid grid = this.CreateGrid(null, 32d);

            var dateTimePicker = new DatePicker
            {
                VerticalAlignment = VerticalAlignment.Center,                 
                CurrentlySelectedDate = defaultValue
            };

            dateTimePicker.SetValue(Grid.ColumnProperty, 1);
            dateTimePicker.SelectedDateChanged += DatePicker_DateChanged;
            grid.Children.Add(dateTimePicker);
        }

        private void DatePicker_DateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            var datePicker = sender as DatePicker;
            // Comparing with the stored date skips the write when the picker reports the date
            // already held.
            if (this.defaultValue != datePicker.CurrentlySelectedDate)
            {
                this.defaultValue = datePicker.CurrentlySelectedDate;
                this.SetNewValue(null);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// This field holds the date last read or picked, and it is the value that SetNewValue
        /// writes.
        /// </summary>
        DateTime defaultValue;
       
        #endregion

        #region Constructors
        public StiDateProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) :
            base(propertyGrid, objs, propertyName)
        {
            this.Initialize();
        }

        #endregion
    }
}
