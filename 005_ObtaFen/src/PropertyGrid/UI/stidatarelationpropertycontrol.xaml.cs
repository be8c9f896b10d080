/*
 * Shows the data relation that the selected objects share in a text field, and opens the band
 * editor so it can be changed. The constructor stores the grid state, the property details and the
 * selection, fills the text, and then localizes the label. The button opens a modal StiBandWindow
 * on its data-relation tab. When that window closes, the text is refreshed only if the dialog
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
	public partial class StiDataRelationPropertyControl : UserControl
	{
		#region Fields
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		#endregion
	
		public StiDataRelationPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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
			// Reads the property by name through reflection on each object's runtime type; a value
			// that is not a StiDataRelation counts as empty.
			var value = this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as StiDataRelation;
			if (value == null)
				emptyObjects++;

			if (this.objs.Length > 1)
			{
				for (int index = 1; index < this.objs.Length; index++)
				{
					var val = this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]) as StiDataRelation;
					if (val == null)
						emptyObjects++;

					// Stops at the first object whose relation differs under the != operator, so
					// emptyObjects then counts only the objects read up to that point.
					if (value != val)
					{
						value = null;
						break;
					}
				}
			}

			// Trace: two objects that both hold null give emptyObjects 2 and the not-assigned
			// text; relations A and B, or null and A, break with value null and end in an empty
			// string.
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
		    // Only the first selected object decides which component the window edits; a chart
		    // wrapper contributes its Chart instead.
		    var comp = this.objs[0] as StiComponent;
            if (comp == null)
            {
                var chart = this.objs[0] as StiChartCommon;
                if (chart != null)
                    comp = chart.Chart;
            }

            var window = new StiBandWindow(this.propertyState.Shell.designerControl, comp, StiDataSelectionControl.StartTab.DataRelation)
			{
				Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
			};
			// Attached before ShowDialog so the handler is in place when the modal window closes.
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
