/*
 * Edits a TimeSpan property of one or more selected objects through a TimePicker in a
 * property-grid row. The constructor calls Initialize, which seeds the shared defaultValue field
 * and hooks the picker's change event. Each new time is written back to every object by
 * reflection, and then a value-changed notification is raised.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiTimeProperty : StiProperty
    {
        /// <summary>
        /// This is the time shown in the picker, and also the value that SetNewValue writes to the
        /// objects.
        /// </summary>
        private TimeSpan defaultValue;

        /// <summary>
        /// The argument is ignored and defaultValue is written instead; oldValue ends up holding
        /// the value of the last object that has the property.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in this.Objs)
            {
                PropertyInfo propInfo = obj.GetType().GetProperty(this.PropertyName);
                if (propInfo != null)
                {
                    oldValue = propInfo.GetValue(obj);
                    propInfo.SetValue(obj, this.defaultValue, null);
                }
            }

            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        private void CheckValue()
        {
            // Several selected objects share no single time, so the picker starts at zero.
            if (this.Objs.Length > 1)
            {
                this.defaultValue = new TimeSpan(0, 0, 0);
            }
            else
            {
                // This needs at least one object whose named property returns a TimeSpan, or the
                // cast fails.
                PropertyInfo propInfo = this.Objs[0].GetType().GetProperty(this.PropertyName);
                this.defaultValue = (TimeSpan)propInfo.GetValue(this.Objs[0], null);
            }
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32d);

            // This must run before the picker is seeded from defaultValue.
            this.CheckValue();

            var timePicker = new TimePicker();
            timePicker.SetValue(Grid.ColumnProperty, 1);
            timePicker.SelectedTime = defaultValue;
            // The handler is attached after SelectedTime is set, so seeding the picker writes
            // nothing back.
            timePicker.SelectedTimeChanged += TimePicker_SelectedTimeChanged;
            
            grid.Children.Add(timePicker);
        }

        private void TimePicker_SelectedTimeChanged(object sender, TimeSelectedChangedRoutedEventArgs e)
        {
            // Picking the time already held, such as the same time again, causes no write.
            if (this.defaultValue != e.NewTime)
            {
                this.defaultValue = e.NewTime;
                this.SetNewValue(null);
            }
        }

        public StiTimeProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            // This runs after the base constructor, which receives the objects and property name
            // that Initialize reads.
            this.Initialize();
        }
    }
}
