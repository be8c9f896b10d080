/*
 * Edits a nullable enum property across one or more selected objects through a combo box. The
 * constructor reads the shared current value and fills the combo from the underlying enum type
 * with that value. Only then does it subscribe to selection changes, so filling the combo does not
 * write back. Each selection writes the chosen item's Tag to every object by reflection, refreshes
 * the report and raises a global change notice carrying the previous value.
 */
using Stimulsoft.Base.Design;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiNullableEnumPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Value last written or read, passed as the old value in change notices; null when the
        /// selected objects disagree or the property is unset.
        /// </summary>
        private object oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Uses object.Equals, so boxed enum values compare by value; any mismatch among the
        /// objects yields null.
        /// </summary>
        private object GetActualValue()
        {
            object value = this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var newValue = this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                    if (!Equals(value, newValue))
                    {
                        return null;
                    }
                }
            }
            return value;
        }

        private void ApplyNewValue(object newValue)
        {
            // A null Tag clears the property on every object and always notifies, even when
            // oldValue was already null.
            if (newValue == null)
            {
                foreach (object obj in this.objs)
                {
                    obj.GetType().GetProperty(this.property.Name).SetValue(obj, null);
                }
                this.propertyState.Shell.UpdateReport(this.propertyState, false);
                this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
                this.oldValue = null;
                return;
            }

            if (this.oldValue == newValue) return;

            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }
            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            var obj = ((StiComboBoxItem)this.comboBox.SelectedItem).Tag;
            this.ApplyNewValue(obj);
        }
        #endregion

        public StiNullableEnumPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();

            // Nullable.GetUnderlyingType strips the Nullable wrapper, so the combo lists the
            // enum's own members.
            StiEnumHelper.FillNullableValues(this.comboBox, Nullable.GetUnderlyingType(property.Type), this.oldValue,
                new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));

            comboBox.SelectionChanged += new SelectionChangedEventHandler(this.ComboBox_SelectionChanged);

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
    }
}
