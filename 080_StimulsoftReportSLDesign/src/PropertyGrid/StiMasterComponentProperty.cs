/*
 * Shows the MasterComponent property of the selected components as a read-only text box holding
 * the master's name in square brackets, with a button that opens a band window on its master
 * component tab. When that window closes with a positive result, the text is rebuilt by reading
 * the property again through reflection. CheckValue supplies the name only when exactly one object
 * is selected and its property holds a StiComponent. In every other case the localized "not
 * assigned" text is shown instead.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;
using System.Reflection.Emit;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	public class StiMasterComponentProperty : StiProperty
	{
		/// <summary>
		/// Kept as a field so bandWindow_Closed can refresh the shown name after the window is
		/// closed.
		/// </summary>
		private PropertyGridTextBox textBox;

		#region Properties
		#endregion

		#region Methods
		private void rbOpenEditor_Click(object sender, RoutedEventArgs e)
		{
            // The window is opened on the first selected object only, even when several are
            // selected.
            var bandWindow = new StiBandWindow(this.objs[0] as StiComponent, StiDataSelectionControl.StartTab.MasterComponent);
			bandWindow.Closed += new EventHandler(bandWindow_Closed);
			bandWindow.Show();
		}

		void bandWindow_Closed(object sender, EventArgs e)
		{
			var bandWindow = (StiBandWindow)sender;
			// Only an accepted dialog refreshes the text; the designer focus is reset in both
			// cases.
			if (bandWindow.DialogResult)
			{
				string title = string.Empty;
                if (!CheckValue(ref title))title = StiLocalization.Get("Report", "NotAssigned");
                this.textBox.Text = "[" + title + "]";
			}
			this.DesignerResetFocus();
		}

        /// <summary>
        /// Returns true with the master's name only for a single selection whose property value is
        /// a StiComponent. A null value or several selected objects return false and leave title as
        /// passed in.
        /// </summary>
        private bool CheckValue(ref string title)
		{
			if (this.objs.Length == 1)
			{
				Type type = this.objs[0].GetType();
				PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                var component = propertyInfo.GetValue(this.objs[0], null) as StiComponent;
				if (component != null)
				{
                    title = component.Name;
					return true;
				}
			}
			return false;
		}

		private void Initialize()
		{
			var grid = this.CreateGrid(22);

			this.textBox = new PropertyGridTextBox();
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.Margin = new Thickness(3, 0, 2, 0);
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.IsReadOnly = true;

            string title = string.Empty;
			if (!CheckValue(ref title)) title = StiLocalization.Get("Report", "NotAssigned");
			this.textBox.Text = "[" + title + "]";

            // The button is put in the same grid column as the text box and is added after it.
            var btn = new PropertyGridButton();
			btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += new RoutedEventHandler(this.rbOpenEditor_Click);

			grid.Children.Add(this.textBox);
            grid.Children.Add(btn);
		}
		#endregion

		#region Properties override
		#endregion

		#region Methods override
		#endregion

		#region Constructors
		public StiMasterComponentProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "MasterComponent")
		{
			Initialize();
		}
		#endregion
	}
}
