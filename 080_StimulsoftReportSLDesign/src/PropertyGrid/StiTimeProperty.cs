/*
 * Edits a TimeSpan property of the selected objects with a time picker. The picker starts at the
 * single object's value, or at TimeSpan.Zero when several objects are selected. A picker change
 * that differs from defaultValue updates that field and writes it to every selected object. The
 * change notification is then raised through InvokeChangeValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTimeProperty : StiProperty
    {
        #region Fields
        private TimeSpan defaultValue;
        #endregion
      
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], defaultValue, null);
            }
            InvokeChangeValue();
        }

        private void CheckValue()
        {
            if(objs.Length > 1)
            {
                // With several objects the picker shows zero, and the first change writes the
                // picked time to all of them.
                defaultValue = TimeSpan.Zero;
                return;
            }

            var type = objs[0].GetType();
            var pi = type.GetProperty(propertyName);

            this.defaultValue =  (TimeSpan)pi.GetValue(objs[0], null);
        }

        private void CreateEditor(Grid rootGrid)
        {
            CheckValue();
            
            var timePicker = new PropertyGridTimePicker { Margin = new Thickness(3, 0, 2, 0) };
            timePicker.SetValue(Grid.ColumnProperty, 1);
            // CurrentTime is set before the handler is attached, so the starting value is not
            // written back to the objects.
            timePicker.CurrentTime = defaultValue;
            timePicker.CurrentTimeChanged += new EventHandler((sender, e) => 
            {
                var timeBox = (PropertyGridTimePicker)sender;
                if (defaultValue != timeBox.CurrentTime)
                {
                    defaultValue = timeBox.CurrentTime;
                    SetNewValue(null);
                }
            });
            rootGrid.Children.Add(timePicker);
        }

        private void Initialize()
        {
            var grid = CreateGrid(26);

            CreateEditor(grid);
        }

        public StiTimeProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            this.startEvent = true;
            Initialize();
        }    
    }
}
