/*
 * Color property editor. A color button is seeded with the first target's current GDI color. Each
 * color picked in the button is converted back to a System.Drawing.Color and written to all edited
 * objects through their descriptors. The grid is then notified with the old and new value,
 * OnValueChanged runs and the grid is refreshed; only after that is the new color stored as the
 * old value for the next change.
 */
extern alias StiControlsWpf;

using StiControlsWpf::Stimulsoft.Controls.Wpf.ControlsV3;
using StiControlsWpf::Stimulsoft.Controls.Wpf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiColorProperty : StiProperty
    {
		#region Properties
		public PropertyGridColorButtonV1 Control
        {
			get; 
		    set; 
        }
        #endregion

        /// <summary>
        /// Color changed
        /// </summary>
        private void Control_SelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            var color = Control.SelectedColor.ToGdiColor();

            int index = 0;
            foreach (PropertyDescriptor property in this.properties)
            {
                // values and properties are walked in parallel by index, so both lists must have
                // the same length and order.
                property.SetValue(this.values[index], color);
                index++;
            }
            
            // currentValue still holds the previous color here, and it is updated only at the end
            // so the notification carries the old value and then the new one.
            this.PropertyGrid?.InvokePropertyChanged(this.properties[0].Name, this.currentValue, this.properties[0].GetValue(values[0]));
			OnValueChanged();
			this.PropertyGrid?.RefreshPropertyGrid();

            this.currentValue = color;
        }

        private Color currentValue;
		
		public StiColorProperty(object[] values, List<PropertyDescriptor> properties)
			: base(values, properties)
		{
			this.Control = new PropertyGridColorButtonV1();
            // Unboxing cast: the first descriptor must return a Color, not null.
            this.currentValue = (Color)properties[0].GetValue(values[0]);
            this.Control.SelectedColor = this.currentValue.ToWpfColor();
			this.Control.SelectedColorChanged += new RoutedEventHandler(Control_SelectedBrushChanged);
		}
    }
}
