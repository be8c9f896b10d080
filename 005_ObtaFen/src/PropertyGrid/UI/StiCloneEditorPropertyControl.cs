/*
 * Shows which container a clone-type property points to for the selected objects, and opens a
 * container selection window to change it. UpdateHeader reads the property by reflection from the
 * objects. It shows the localized not-assigned text when all values are null, blank text when they
 * differ, or else the shared container's name. ButtonOpen_Click opens the window modally for the
 * first selected object, refreshes the header only when the dialog returns true, and always resets
 * designer focus.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiCloneEditorPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiCloneEditorPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		#endregion

		public StiCloneEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.UpdateHeader();
			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
		}

		private void UpdateHeader()
		{
			int nullCount = 0;
			// Values that are not a StiContainer count as null here.
			StiContainer container = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]) as StiContainer;
			if (container == null) nullCount++;

			if (objs.Length > 1)
			{
				for (int index = 1; index < objs.Length; index++)
				{
					StiContainer container2 = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]) as StiContainer;
					if (container2 == null) nullCount++;

					// Compares references; on the first mismatch the shown container is cleared
					// and counting stops, so nullCount equals Length only when every object holds
					// null.
					if (container != container2)
					{
						container = null;
						break;
					}
				}
			}

			if (nullCount == this.objs.Length)
			{
				this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
			}
			else if (container == null)
			{
				this.textBox.Text = "";
			}
			else
			{
				this.textBox.Text = container.Name;
			}
		}

		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			var window = new Components.StiContainerSelectWindow(this.propertyState.Shell.designerControl,
				objs[0] as StiContainer);
			window.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
			if (window.ShowDialog() == true)
			{
				this.UpdateHeader();
			}

			this.propertyState.Shell.DesignerResetFocus();
		}
	}
}
