/*
 * Edits a string property that names a text component on the same parent container, shared across
 * the selected objects. At first the combo box holds only the current common value. The first
 * drop-down rebuilds it with an empty choice followed by the sibling text components' names. Each
 * later selection is written to all the objects, reported to the designer, and remembered.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiRenderToPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRenderToPropertyControl : UserControl
    {
        StiPropertyState propertyState;
        StiPropertyDetails property;
        Object[] objs;
        string oldValue;

        /// <summary>
        /// Returns the first object's value, or null as soon as any other selected object holds a
        /// different string.
        /// </summary>
        private string GetActualValue()
        {
            string val = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]) as string;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string val1 = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]) as string;

                    if (val != val1) return null;
                }
            }

            return val;
        }

        private void ApplyNewValue(string newValue)
        {
            // Skips the writes and notifications when the choice has not changed.
            if (oldValue == newValue) return;

            foreach (var obj in objs)
            {
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
            }

            propertyState.Shell.UpdateReport(propertyState, false);

            propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue, null);

            oldValue = newValue;
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            this.comboBox.DropDownOpened -= OnDropDownOpened;
            // Item 0 is the current value added by the constructor, if there is one; it is used to
            // restore the selection after the rebuild.
            string oldName = this.comboBox.Items.Count > 0 ? (string)this.comboBox.Items[0] : null;
            this.comboBox.BeginInit();
            this.comboBox.Items.Clear();
            // The empty entry at index 0 lets the user clear the reference; selecting it writes
            // string.Empty.
            this.comboBox.Items.Add(string.Empty);
            int selIndex = 0;
            var list = new List<string>();

            var thisChart = (StiComponent)objs[0];
            // Only the first object's parent is scanned, and the component itself is excluded from
            // the list.
            foreach (StiComponent comp in thisChart.Parent.Components)
            {
                if (comp is StiText && comp != thisChart)
                {
                    this.comboBox.Items.Add(comp.Name);
                    list.Add(comp.Name);
                }
            }

            if (list.Count > 0)
            {
                int index = list.IndexOf(oldName);
                // Offset by one because of the leading empty entry. For example, with siblings
                // Text1 and Text2 and a current value of Text2, the selection becomes index 2. A
                // name that is not found leaves the empty entry selected.
                if (index != -1) selIndex = index + 1;
            }

            this.comboBox.EndInit();
            this.comboBox.SelectedIndex = selIndex;
            // Attached after the initial selection is set, so rebuilding the list does not write a
            // value.
            this.comboBox.SelectionChanged += ComboBox_SelectionChanged;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyNewValue((string)this.comboBox.SelectedItem);
        }

        public StiRenderToPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, Object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = GetActualValue();
            if (this.oldValue != null) this.comboBox.Items.Add(this.oldValue);
            this.comboBox.DropDownOpened += OnDropDownOpened;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
