/*
 * Edits the Type-valued property named Type with a combo box listing StiTypeWrapper.SimpleTypes.
 * Each item is shown by its StiTypeWrapper.ToString text and carries the Type in its Tag. The item
 * matching the first selected object's current type starts selected. Choosing an item stores its
 * Type and writes it to every selected object through reflection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTypeProperty : StiProperty
    {
        #region Properties
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);

                pi.SetValue(objs[index], defaultValue, null);
            }
        }

        Type defaultValue;
        private void GetDefaultValue()
        {
            // Only objs[0] is read, even when several objects are selected, so the starting
            // selection reflects the first object. If that type is not among SimpleTypes, no item
            // starts selected.
            var type = objs[0].GetType();
            var pi = type.GetProperty(propertyName);

            this.defaultValue = (Type)pi.GetValue(objs[0], null);
        }

        private void Initialize()
        {
            var grid = CreateGrid(22);

            var comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);
            GetDefaultValue();
            foreach (var type in StiTypeWrapper.SimpleTypes)
            {
                var item = new PropertyGridComboBoxItem();
                item.Content = StiTypeWrapper.ToString(type);
                item.Tag = type;
                if (type == defaultValue)
                    item.IsSelected = true;
                comboBox.Items.Add(item);
            }
            // The handler is attached after the items are added, so the initial IsSelected does
            // not trigger a write.
            comboBox.SelectionChanged += new SelectionChangedEventHandler((sender, e) => 
            {
                var cb = (PropertyGridComboBox)sender;

                defaultValue = ((PropertyGridComboBoxItem)cb.SelectedItem).Tag as Type;
                SetNewValue(null);
            });
            grid.Children.Add(comboBox);
        }

        public StiTypeProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Type")
        {
            Initialize();
        }
        #endregion
    }
}
