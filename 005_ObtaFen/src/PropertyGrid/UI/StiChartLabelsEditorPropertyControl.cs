/*
 * Shows a property whose value is itself an object as an expander with a bold header. The header
 * grid has a fixed 123-pixel first column holding the localized label. The first time the
 * expander's state changes, Expander_ExpandedChanged reads the property's value from each selected
 * object by reflection. It hands the resulting array to the helper, which fills the expander with
 * the nested object's first property category.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiChartLabelsEditorPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiChartLabelsEditorPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;

		System.Windows.Controls.Grid gridHeader;
		#endregion

		public StiChartLabelsEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();

			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.gridHeader = new System.Windows.Controls.Grid();
			this.gridHeader.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(123, GridUnitType.Pixel) });
			this.gridHeader.ColumnDefinitions.Add(new ColumnDefinition());

			var label = new System.Windows.Controls.TextBlock() {FontWeight = FontWeights.Bold };
			PropertyGridV2Helper.ApplyLocalizeName(label, property, propertyState.Shell);
			this.gridHeader.Children.Add(label);

			this.UpdateHedear();
			this.expander.Header = this.gridHeader;
		}

		private void UpdateHedear()
		{			
		}

		private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
		{
			// Unsubscribing first makes the content load only once; later expand and collapse
			// reuse what was built.
			this.expander.ExpandedChanged -= Expander_ExpandedChanged;
			// This local array shadows the field and holds the nested values, one for each
			// selected object in the same order.
			var objs = new object[this.objs.Length];
			for (int index = 0; index < this.objs.Length; index++)
			{
				objs[index] = this.objs[index].GetType().GetProperty(property.Name).GetValue(this.objs[index]);
			}

            var propertyList = PropertyGridV2Helper.GetProperties(this.propertyState.Shell, objs, false);
            // When the helper returns no list, the expander gets no Shell or Objs.
            if (propertyList == null) return;
			this.expander.Shell = this.propertyState.Shell;

			this.expander.Objs = objs;
			// Only the first entry of the list is expanded into the expander.
			PropertyGridV2Helper.ExpandCategory(this.expander, propertyList[0]);
		}

		private void Expander_EditClick(object sender, EventArgs e)
		{
		}
	}
}
