/*
 * Shows the data source that the selected objects share in a text field, and opens the band editor
 * so it can be changed. The constructor stores the grid state, the property details and the
 * selection, fills the text, and then localizes the label. The button opens a modal StiBandWindow
 * on its data-source tab. When that window closes, the text is refreshed only if the dialog
 * reports success, and focus always returns to the designer.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using ObtaFen.Chart;
using ObtaFen.Components;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
	[DesignTimeVisible(false)]
	public partial class StiDataSourcePropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		#endregion
	
		public StiDataSourcePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
		{
			this.InitializeComponent();
			
			this.propertyState = propertyState;
			this.property = property;
			this.objs = objs;

			this.UpdateHeader();

			PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
		}

		private void UpdateHeader()
		{
			var emptyObjects = 0;
			// The property is found by name on each object's runtime type; anything that is not a
			// StiDataSource is treated as empty.
			var value = this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as StiDataSource;
			if (value == null)
				emptyObjects++;

			if (this.objs.Length > 1)
			{
				for (int index = 1; index < this.objs.Length; index++)
				{
					var val = this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]) as StiDataSource;
					if (val == null)
						emptyObjects++;

					// The first object whose source differs under != ends the scan, leaving
					// emptyObjects to count only the objects already read.
					if (value != val)
					{
						value = null;
						break;
					}
				}
			}

			// Example: three objects with no source give emptyObjects 3 and the bracketed
			// not-assigned text; sources A and B give an empty string; A, A and A show A's Name.
			if (emptyObjects == this.objs.Length)
			{
				this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
				return;
			}
			
			if (value == null)
			{
                this.textBox.Text = "";
                return;
			}

		    this.textBox.Text = value.Name;
		}
		
		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
		    // The first selected object alone picks the edited component; for a chart wrapper its
		    // Chart is used.
		    var comp = this.objs[0] as StiComponent;
            if (comp == null)
            {
                var chart = this.objs[0] as StiChartCommon;
                if (chart != null)
                    comp = chart.Chart;
            }

            var window = new StiBandWindow(this.propertyState.Shell.designerControl, comp, StiDataSelectionControl.StartTab.DataSource)
			{
				Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
			};
			// Attached before ShowDialog so it is in place when the modal window is closed.
			window.Closed += new EventHandler(Window_Closed);
			window.ShowDialog();
		}
		
		private void Window_Closed(object sender, EventArgs e)
		{
			var window = (StiBandWindow)sender;
			if (window.WindowDialogResult)
			{
				this.UpdateHeader();
			}

			this.propertyState.Shell.DesignerResetFocus();
		}
	}
}
