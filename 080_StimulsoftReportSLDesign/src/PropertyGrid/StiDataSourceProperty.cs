/*
 * Shows the data source of a single selected component in brackets in a read-only box, falling
 * back to the localized "NotAssigned" text. The box has an icon and a button that opens the band
 * window on the first selected object at its data-source tab. After the window closes with a
 * positive result, the box is refreshed from the property. The class itself never writes the data
 * source; the window is expected to set it on the component.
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
	using Stimulsoft.Report.Dictionary;
	using System.Reflection;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDataSourceProperty : StiProperty
	{
		#region class Fields
		PropertyGridTextBox textBox;
		#endregion

		#region EventHandlers
		private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
		{
			// The window edits objs[0] only; other selected objects are not passed to it.
			StiBandWindow bandWindow = new StiBandWindow(this.objs[0] as StiComponent, StiDataSelectionControl.StartTab.DataSource);
			bandWindow.Closed += new EventHandler(bandWindow_Closed);
			bandWindow.Show();
		}

		private void bandWindow_Closed(object sender, EventArgs e)
		{
			StiBandWindow bandWindow = (StiBandWindow)sender;
			// The text is refreshed only on a positive result, but DesignerResetFocus runs whether
			// or not the dialog was confirmed.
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
		/// The title is set only when exactly one object is selected and its property holds a
		/// StiDataSource. Otherwise the method returns false and the caller falls back to
		/// NotAssigned.
		/// </summary>
		private bool CheckValue(ref string title)
		{
			if (this.objs.Length == 1)
			{
				Type t = this.objs[0].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				StiDataSource dataSource = pi.GetValue(this.objs[0], null) as StiDataSource;
				if (dataSource != null)
				{
					title = dataSource.Name;
					return true;
				}
			}
			return false;
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);

			this.textBox = new PropertyGridTextBox();
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.Margin = new Thickness(3, 0, 2, 0);
			// The padding reserves space for the icon, which is added after the text box and
			// overlaps it.
			this.textBox.Padding = new Thickness(21, 0, 0, 0);
			this.textBox.IsReadOnly = true;

			Image image = StiPropertyGridHelper.GetAdditionalImage(propertyGrid, Stimulsoft.Report.SL.PropertyGrid.StiPropertyGridImage.PropertyGridImage13);

			string title = string.Empty;
			if (!this.CheckValue(ref title)) title = StiLocalization.Get("Report", "NotAssigned");
			this.textBox.Text = "[" + title + "]";

			PropertyGridButton btn = new PropertyGridButton();
			btn.Click += new RoutedEventHandler(rbOpenEditor_Click);

			this.textBox.SetValue(Grid.ColumnProperty, 1);
			btn.SetValue(Grid.ColumnProperty, 1);

			rootGrid.Children.Add(this.textBox);
			rootGrid.Children.Add(image);
			rootGrid.Children.Add(btn);
		}

		public StiDataSourceProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "DataSource")
		{
			this.Initialize();
		}
	}
}
