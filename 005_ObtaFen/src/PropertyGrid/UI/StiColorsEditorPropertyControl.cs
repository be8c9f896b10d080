/*
 * Shows a fixed, localized colors-category caption and opens a color collection editor window for
 * the property. The window is modal and owned by the designer's root window. The caption stays the
 * same whatever the collection holds, so nothing is refreshed after the window closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Components;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiColorsEditorPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiColorsEditorPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		#endregion

		public StiColorsEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			// The caption does not depend on the property's value, so it is set once here.
			this.textBox.Text = "(" + StiLocalization.Get("PropertyCategory", "ColorsCategory") + ")";

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
		}

		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			// Only the first selected object and the property name are passed, so the window edits
			// that object's collection alone.
			var window = new StiColorCollectionEditorWindow(this.propertyState.Shell.designerControl,
				objs[0], property.Name);
			window.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
			window.ShowDialog();
		}
	}
}
