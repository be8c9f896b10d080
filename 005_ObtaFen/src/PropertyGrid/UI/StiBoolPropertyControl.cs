/*
 * Edits one boolean property shared by one or more selected objects through a single checkbox. The
 * constructor reads the property by reflection from every object and shows it, or the
 * indeterminate state when the objects disagree. Each toggle then writes the new value to all
 * objects, refreshes the report through the shell and raises a global change notification carrying
 * the previous and new values.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiBoolPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        private bool oldValue;
        #endregion

        #region Constructors
        public StiBoolPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;            
            // The initial value is set before the handlers are attached, so showing it does not
            // write anything back.
            this.checkBox.IsChecked = this.GetActualValue();

            this.checkBox.Checked += this.CheckBox_CheckedChanged;
            this.checkBox.Unchecked += this.CheckBox_CheckedChanged;
            // A mixed selection (null) is recorded as false.
            this.oldValue = this.checkBox.IsChecked.GetValueOrDefault();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
       
        #region Methods
        private bool? GetActualValue()
        {
            // The property must exist and hold a bool on every object, or the cast throws. For
            // example, values true, true, false return null.
            var value = (bool)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);
            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var newValue = (bool)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);

                    if (value != newValue) return null;
                }
            }
            return value;
        }

        private void ApplyNewValue(bool newValue)
        {
            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            // Changing SnapPageWidthToGrid on a page uses a different report refresh than other
            // properties.
            if (this.objs[0] is StiPage && this.property.Name == "SnapPageWidthToGrid")
            {
                this.propertyState.Shell.UpdateReport(true, false, false, false, false);
            }
            else
            {
                this.propertyState.Shell.UpdateReport(this.propertyState, false);
            }
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue, null);
            // Kept so the next toggle reports this as its previous value.
            this.oldValue = newValue;
        }
        #endregion

        #region Events
        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            this.ApplyNewValue(this.checkBox.IsChecked.GetValueOrDefault());
        }
        #endregion
    }
}
