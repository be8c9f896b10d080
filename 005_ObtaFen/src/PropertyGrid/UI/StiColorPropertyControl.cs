/*
 * Edits a System.Drawing.Color property on the selected objects through a WPF color button. The
 * constructor reads the shared color and, when all objects agree, shows it on the button converted
 * to a WPF color. It subscribes to SelectedColorChanged afterwards, so this initial assignment is
 * not applied back. Each color the button reports is converted back and written to every object by
 * reflection, followed by a report refresh and a global change notification carrying the old and
 * new values.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiColorPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiColorPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		/// <summary>
		/// Null when the selected objects hold different colors, in which case the button keeps its
		/// default color.
		/// </summary>
		private Color? oldValue;
		#endregion

		public StiColorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.oldValue = this.GetActualValue();
			if (this.oldValue != null)
			{
				this.colorButton.SelectedColor = ((Color)this.oldValue).ToWpfColor();
			}
			this.colorButton.SelectedColorChanged += ButtonColor_SelectedColorChanged;

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
		}

		private Color? GetActualValue()
		{
			// The unboxing cast requires the property's runtime value to be a
			// System.Drawing.Color.
			Color valValue = (Color)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
			if (objs.Length > 1)
			{
				for (int index = 1; index < objs.Length; index++)
				{
					Color valValue2 = (Color)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
					if (valValue != valValue2) return null;
				}
			}
			return valValue;
		}


		private void ApplyNewValue(Color newValue)
		{
            // A lifted comparison: a null oldValue never equals a color, so the first pick on a
            // mixed selection is always applied.
            if (this.oldValue == newValue) return;

			foreach (var obj in this.objs)
			{
				obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);
			}

            this.propertyState.Shell.UpdateReport(this.propertyState, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);

			// Remembered so that picking the same color again does nothing, and so the next
			// notification reports it as the old value.
			this.oldValue = newValue;
		}

        private void ButtonColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.ApplyNewValue(this.colorButton.SelectedColor.ToNetColor());
        }
	}
}
