/*
 * Edits a boolean property of one or more selected objects through a check box in the property
 * grid. The constructor builds a grid holding the check box and reads its starting state by
 * reflection. Toggling the box writes the new value by reflection to every object in objs, then
 * refreshes the report and raises the change notification.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiBoolProperty : StiProperty
    {
        #region Methods.CheckBox
        private void checkBox_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            SetNewValue(sender.IsChecked);
        }
        #endregion

        protected override void SetNewValue(object value)
        {
            // The same value goes to every selected object, and each object's own runtime type is
            // looked up, so objects of different classes that share the property name are all set.
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo propInfo = type.GetProperty(propertyName);
                propInfo.SetValue(objs[index], value, null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
            InvokeChangeValue();
        }

        private bool CheckValue()
        {
            // With several objects selected the box starts unchecked, because no single value is
            // read.
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo propInfo = type.GetProperty(propertyName);
                // The cast throws if the property value is null or not a bool.
                return (bool)propInfo.GetValue(objs[0], null);
            }
            else
                return false;
        }

        #region Methods
        private void Initialize()
        {
            Grid grid = CreateGrid(18);

            #region PropertyGridCheckBox
            PropertyGridCheckBox toggleButton = new PropertyGridCheckBox();
            // The check box sits in column 1 of the grid returned by CreateGrid.
            toggleButton.SetValue(Grid.ColumnProperty, 1);
            toggleButton.IsChecked = CheckValue();
            toggleButton.CheckedChanged += new StiCheckedChangedEventHandler(checkBox_CheckedChanged);
            grid.Children.Add(toggleButton);
            #endregion
        }
        #endregion

        public StiBoolProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
            this.startEvent = startEvent;
        }
    }
}
