/*
 * Edits an enum-typed property for one or more selected objects through a combo box whose items
 * carry the enum value in their Tag. The constructor reads the common value and fills the combo
 * box: only EngineV1 and EngineV2 for the EngineVersion property, otherwise through StiEnumHelper.
 * It also selects the current value. A selection change then writes the tagged value to all
 * objects, refreshes the report and notifies the shell.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Engine;
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiEnumPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Boxed common value of the objects, or null when they differ, in which case no engine
        /// version item is preselected.
        /// </summary>
        private object oldValue;
        #endregion

        #region Constructors
        public StiEnumPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.oldValue = GetActualValue();

            if (property.Type == typeof(StiEngineVersion) && property.Name == "EngineVersion")
                FillEngineVersionValues();
            else
                StiEnumHelper.FillValues(this.comboBox, property.Type, oldValue, StiEnumHelper.GetPropertyGridComboBoxItem);

            // Subscribed after the items are filled, so the initial selection is not written back
            // to the objects.
            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Compares each object's value with the first using Equals and returns null on the first
        /// mismatch; objs must not be empty.
        /// </summary>
        private object GetActualValue()
        {
            var value = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var nextValue = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    if (!value.Equals(nextValue)) return null;
                }
            }

            return value;
        }

        private void FillEngineVersionValues()
        {
            this.comboBox.Items.Clear();
            AddEngineVersionItem(StiEngineVersion.EngineV1);
            AddEngineVersionItem(StiEngineVersion.EngineV2);
        }

        /// <summary>
        /// Item text is looked up by the enum type name joined with the value name, falling back to
        /// the plain value name when no localization exists. Values are matched as integers, so the
        /// EngineV2 item is selected when oldValue holds EngineV2.
        /// </summary>
        private void AddEngineVersionItem(StiEngineVersion value)
        {
            var item = StiEnumHelper.GetPropertyGridComboBoxItem();
            var locValue = StiLocalization.GetEnumValue(typeof(StiEngineVersion).Name + value.ToString());
            item.Content = locValue ?? value.ToString();
            item.Tag = value;
            this.comboBox.Items.Add(item);

            if (this.oldValue != null)
            {
                if((int)value == (int)this.oldValue)
                    this.comboBox.SelectedIndex = this.comboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// Every selected object gets the new value before UpdateReport runs, so the report is
        /// refreshed once with all changes; the shell is then told the old and new values and
        /// oldValue moves forward.
        /// </summary>
        private void ApplyNewValue(object newValue)
        {
            if (oldValue == newValue) return;

            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }

            propertyState.Shell.UpdateReport(this.propertyState);

            this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue);
            this.oldValue = newValue;
        }
        #endregion

        #region Handlers
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled keeps this selection change from bubbling to
            // enclosing controls.
            e.Handled = true;

            var tag = ((StiComboBoxItem)this.comboBox.SelectedItem).Tag;
            ApplyNewValue(tag);
        }
        #endregion
    }
}
