/*
 * Shows which business object a property holds across one or more selected objects, and lets the
 * user change it through a data selection window. UpdateHeader reads the property by reflection
 * from the objects in objs and writes a summary into the text box. The constructor calls it once,
 * and Window_Closed calls it again only when the window reports a positive result.
 * ButtonOpen_Click takes the component to edit from the first selected object, falling back to the
 * chart held by a chart wrapper.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
	/// <summary>
	/// Interaction logic for StiBusinessObjectPropertyControl.xaml
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiBusinessObjectPropertyControl : UserControl
	{
		#region Properties
		private StiPropertyState propertyState;
		private StiPropertyDetails property;
		private object[] objs;
		#endregion

		public StiBusinessObjectPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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
			// objs must hold at least one object, and its runtime type must expose a property with
			// this name; a value that is not a StiBusinessObject counts as null.
			StiBusinessObject businessObject = objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0]) as StiBusinessObject;
			if (businessObject == null) nullCount++;

			if (objs.Length > 1)
			{
				for (int index = 1; index < objs.Length; index++)
				{
					StiBusinessObject businessObject2 = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as StiBusinessObject;
					if (businessObject2 == null) nullCount++;

					// Compares references; on the first mismatch the shown object is cleared and
					// the loop stops, so nullCount only covers the objects visited so far.
					if (businessObject != businessObject2)
					{
						businessObject = null;
						break;
					}
				}
			}

			// Example: two objects both holding null give nullCount 2, which equals Length, so the
			// localized not-assigned text is shown in brackets; objects holding A and B give blank
			// text.
			if (nullCount == this.objs.Length)
			{
				this.textBox.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
			}
			else if (businessObject == null)
			{
				this.textBox.Text = "";
			}
			else
			{
				this.textBox.Text = businessObject.Name;
			}
		}

		private void ButtonOpen_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			StiComponent component = objs[0] as StiComponent;
			if (component == null)
			{
				// A chart wrapper is not a StiComponent itself, so its Chart is edited instead;
				// any other type leaves component null.
				var commChart = objs[0] as ObtaFen.Chart.StiChartCommon;
				if (commChart != null)
				{
					component = commChart.Chart;
				}
			}

			var window = new Components.StiBandWindow(this.propertyState.Shell.designerControl, component,
				Components.StiDataSelectionControl.StartTab.DataSource);
			window.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
			// The handler is attached before the modal ShowDialog so the header refresh runs once
			// the window closes.
			window.Closed += new EventHandler(Window_Closed);
			window.ShowDialog();
		}

		void Window_Closed(object sender, EventArgs e)
		{
			var window = sender as Components.StiBandWindow;
			if (window.WindowDialogResult) this.UpdateHeader();
			this.propertyState.Shell.DesignerResetFocus();
		}
	}
}
