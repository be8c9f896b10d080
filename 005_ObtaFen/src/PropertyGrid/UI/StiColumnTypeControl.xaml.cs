/*
 * Edits a Type-valued property shared by one or more selected objects through a combo box, reading
 * and writing the property by name via reflection. The constructor records the common current
 * value and shows only its text as a single placeholder item. The full list of type wrappers is
 * loaded the first time the drop-down opens, and only then are selection changes hooked up. Each
 * selection goes through ApplyNewValue, which writes the type to every object, asks the shell to
 * update the report and raises a global change notification.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiColumnTypeControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnTypeControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;

        /// <summary>
        /// Last value read or applied; null when the selected objects disagree, and compared with
        /// each new selection so that a repeated choice writes nothing.
        /// </summary>
        private Type oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first object's value, or null as soon as any other object differs; for
        /// example typeof(int) on one object and typeof(string) on another yields null.
        /// </summary>
        private Type GetActualValue()
        {
            Type value = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]) as Type;
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    Type newValue = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]) as Type;
                    if (value != newValue)
                        return null;
                }
            }

            return value;
        }

        private void ApplyNewValue(Type newValue)
        {
            if (oldValue != newValue)
            {
                foreach (object obj in objs)
                {
                    obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
                }

                // The report is updated before the notification, and oldValue is replaced last so
                // the notification still carries the previous type.
                propertyState.Shell.UpdateReport(propertyState, false);

                propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newValue, null);

                oldValue = newValue;
            }
        }
        #endregion

        #region Handlers
        private void OnDropDownOpened(object sender, EventArgs e)
        {
            // Unsubscribing makes the type list load only on the first opening.
            comboBox.DropDownOpened -= OnDropDownOpened;

            comboBox.BeginInit();

            // Removes the placeholder text added in the constructor, since WPF refuses to set
            // ItemsSource while Items holds entries.
            comboBox.Items.Clear();

            var itemsSource = StiTypeWrapper.GetTypeWrappers();
            comboBox.ItemsSource = itemsSource;

            comboBox.EndInit();

            // Selecting the matching wrapper before subscribing to SelectionChanged keeps this
            // initial selection from calling ApplyNewValue.
            comboBox.SelectedItem = itemsSource.FirstOrDefault(x => x.Type == this.oldValue);

            comboBox.SelectionChanged += ComboBox_SelectionChanged;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ApplyNewValue((comboBox.SelectedItem as StiTypeWrapper).Type);
        }
        #endregion

        public StiColumnTypeControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;

            this.property = property;

            this.objs = objs;

            this.oldValue = this.GetActualValue();
            // When the objects disagree, the combo box starts empty.
            if (this.oldValue != null)
            {
                this.comboBox.Items.Add(StiTypeConverter.ToString(this.oldValue));
                this.comboBox.SelectedIndex = 0;
            }

            comboBox.DropDownOpened += OnDropDownOpened;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
