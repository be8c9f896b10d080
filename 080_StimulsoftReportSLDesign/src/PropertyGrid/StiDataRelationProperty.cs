/*
 * Shows the data relation assigned to a single selected component as "[name]", or "[NotAssigned]"
 * in the current language, in a read-only box with an icon and a button. The button opens the band
 * window on the first selected object at its data-relation tab. When that window closes with a
 * positive result, the box is refreshed by reading the property again. The relation is not written
 * from this class, so the text box only mirrors the component after the window has done its work.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	using Stimulsoft.Controls.SL;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Dictionary;
	using System.Reflection;
	using Stimulsoft.Report.SLDesign;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDataRelationProperty : StiProperty
	{
		#region class Fields
		PropertyGridTextBox textBox;
		#endregion

		#region EventHandlers
		/// <summary>
		/// Only objs[0] is passed to the window, even when several objects are selected.
		/// </summary>
		private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
		{
			StiBandWindow bandWindow = new StiBandWindow(this.objs[0] as StiComponent, StiDataSelectionControl.StartTab.DataRelation);
			bandWindow.Closed += new EventHandler(bandWindow_Closed);
			bandWindow.Show();
		}

		private void bandWindow_Closed(object sender, EventArgs e)
		{
			StiBandWindow bandWindow = (StiBandWindow)sender;
			// A cancelled window leaves the text as it was, but focus is handed back to the
			// designer in both cases.
			if (bandWindow.DialogResult)
			{
				string title = string.Empty;
				if (!this.CheckValue(ref title)) title = StiLocalization.Get("Report", "NotAssigned");
				this.textBox.Text = "[" + title + "]";
			}
			this.DesignerResetFocus();
		}
		#endregion

		/// <summary>
		/// Returns false, leaving title untouched, when more than one object is selected or the
		/// property is null or not a StiDataRelation. Callers then substitute the localized
		/// NotAssigned text.
		/// </summary>
		private bool CheckValue(ref string title)
		{
			if (this.objs.Length == 1)
			{
				Type t = this.objs[0].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				StiDataRelation dataRelation = pi.GetValue(this.objs[0], null) as StiDataRelation;
				if (dataRelation != null)
				{
					title = dataRelation.Name;
					return true;
				}
			}
			return false;
		}

		private void CreateEditor(Grid rootGrid)
		{
			this.textBox = new PropertyGridTextBox();
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.Margin = new Thickness(3, 0, 2, 0);
			// The left padding keeps the text clear of the icon, which is added after the box and
			// so draws over it.
			this.textBox.Padding = new Thickness(21, 0, 0, 0);
			this.textBox.IsReadOnly = true;

			Image image = StiPropertyGridHelper.GetAdditionalImage(propertyGrid, Stimulsoft.Report.SL.PropertyGrid.StiPropertyGridImage.PropertyGridImage14);

            string title = string.Empty;
            this.textBox.Text = string.Format("[{0}]", this.CheckValue(ref title) ? title : StiLocalization.Get("Report", "NotAssigned"));

			PropertyGridButton btn = new PropertyGridButton();
			btn.Click += new RoutedEventHandler(rbOpenEditor_Click);

			this.textBox.SetValue(Grid.ColumnProperty, 1);
			btn.SetValue(Grid.ColumnProperty, 1);

			rootGrid.Children.Add(this.textBox);
			rootGrid.Children.Add(image);
			rootGrid.Children.Add(btn);
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);
			this.CreateEditor(rootGrid);
		}

		public StiDataRelationProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "DataRelation")
		{
            this.Initialize();
		}
	}
}
