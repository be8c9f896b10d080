/*
 * Shows which container a component is placed in and lets the user pick another through a
 * selection window. The label shows the container's name, or the localized "not assigned" text. It
 * is set when the control is built and refreshed after the window closes, unless the dialog was
 * cancelled.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region using
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Report.SL;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Base.Localization;
    using System.Reflection;
    using Stimulsoft.Report.SL.PropertyGrid;
    #endregion

    public class StiContainerProperty : StiProperty
    {
		// section fields
		private PropertyGridTextBox textBox;

		#region Event handling methods
		private void rbOpenEditor_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            // The window works on the first selected object only, cast to StiContainer; a
            // non-container first object passes null.
            var containerSelectWindow = new StiContainerSelectWindow(this.objs[0] as StiContainer);
            containerSelectWindow.Closed += this.containerSelectWindow_Closed;
            containerSelectWindow.Show();
		}

		private void containerSelectWindow_Closed(object sender, EventArgs e)
		{
            StiContainerSelectWindow win = (StiContainerSelectWindow)sender;
            // DialogResult is a nullable bool, so only an explicit false skips the refresh; true
            // and null both refresh the label.
            if (win.DialogResult == false) return;

			string text = string.Empty;
			if (!this.CheckValue(ref text))
			{
				text = StiLocalization.Get("Report", "NotAssigned");
			}
			this.textBox.Text = "[" + text + "]";
		}
        #endregion

		#region Methods
		/// <summary>
		/// Sets title to the container's name and returns true only when exactly one object is
		/// selected and its container is not null. Otherwise title is left as passed in and false
		/// is returned.
		/// </summary>
		private bool CheckValue(ref string title)
		{
			if (this.objs.Length == 1) 
			{
				var type = this.objs[0].GetType();
				var prInfo = type.GetProperty(this.propertyName);
				var value = prInfo.GetValue(this.objs[0], null) as StiContainer;
				if (value != null)
				{
					title = value.Name;
					return true;				
				}
			}
			return false;
		}

		private void Initialize()
		{
			var grid = base.CreateGrid(22);

			this.textBox = new PropertyGridTextBox();
            this.textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.IsReadOnly = true;
			string text = string.Empty;
			// The same label rule as in the Closed handler; for example, a container named Panel1
			// shows "[Panel1]".
			if (!CheckValue(ref text))
			{
				text = StiLocalization.Get("Report", "NotAssigned");
			}
			this.textBox.Text = "[" + text + "]";

            PropertyGridButton button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
			button.Click += this.rbOpenEditor_Click;

			grid.Children.Add(this.textBox);
			grid.Children.Add(button);
		}
		#endregion

		/// <summary>
		/// Creates a new instance of StiContainerProperty.
		/// </summary>
		public StiContainerProperty(IStiPropertyGrid propertyGrid, object[] objs)
			:base(propertyGrid, objs, "Container")
		{
			this.Initialize();
		}
	}
}
