/*
 * Edits a nullable enum property of the selected objects through a combo box that is filled
 * lazily. At first the box holds only the current value, or the text "null", and only for a single
 * selection. The full list is built by StiEnumHelper.FillNullableValues the first time the
 * drop-down opens, after which that handler detaches itself. Picking an item writes its Tag, or
 * null for the last item, to every selected object and then updates the report. The Lock flag
 * keeps selection changes caused by filling from being written back.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiNullableEnumProperty : StiProperty
    {
        #region Variables
        /// <summary>
        /// Set only while the list is being filled, so the SelectionChanged events raised by
        /// filling are ignored.
        /// </summary>
        bool Lock = false;
        #endregion

        #region Methods
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock) return;
            var comboBox = (PropertyGridComboBox)sender;
            object value = null;

            // The last item stands for no value and writes null; any other item writes the enum
            // value stored in its Tag.
            if (comboBox.SelectedIndex != comboBox.Items.Count - 1)
            {
                value = ((PropertyGridComboBoxItem)comboBox.SelectedItem).Tag;
            }         
            SetNewValue(value);
        }
        
        void comboBox_DropDownOpened(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // Removing the handler here means the item list is built only once per row.
            comboBox.DropDownOpened -= new EventHandler(comboBox_DropDownOpened);

            var propertyInfo = this.objs[0].GetType().GetProperty(this.propertyName);
            object value = propertyInfo.GetValue(this.objs[0], null);
            // Gives the enum type behind the nullable property type, e.g. T for a property
            // declared as T?.
            var type = Nullable.GetUnderlyingType(propertyInfo.PropertyType);
            if (this.objs.Length > 1)
            {
                // With several objects selected, -1 is passed as the current value instead of the
                // first object's value.
                value = -1;
            }

            this.Lock = true;
            StiEnumHelper.FillNullableValues(comboBox, type, value, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }

        protected override void SetNewValue(object value)
        {
            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                propertyInfo.SetValue(this.objs[index], value, null);
            }
            // Refreshes the report using the update flags kept by the base class.
            this.UpdateReport(this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(22);

            var comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);
            if (this.objs.Length == 1)
            {
                var propertyInfo = this.objs[0].GetType().GetProperty(this.propertyName);
                var value = propertyInfo.GetValue(this.objs[0], null);
                // This placeholder is selected before SelectionChanged is subscribed below, so
                // showing it writes nothing.
                comboBox.Items.Add(value == null ? "null" : value);
                comboBox.SelectedIndex = 0;
            }
            comboBox.DropDownOpened += new EventHandler(comboBox_DropDownOpened);
            comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);

            grid.Children.Add(comboBox);
        }
        #endregion

        #region Properties override
        #endregion

        #region Methods override
        #endregion

        #region Constructors
        public StiNullableEnumProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            this.Initialize();
        }
        #endregion
    }
}
