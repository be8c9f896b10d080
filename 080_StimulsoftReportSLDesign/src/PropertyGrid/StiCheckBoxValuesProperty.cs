/*
 * Edits the string property "Values" on the selected objects through a combo box of four fixed
 * pairs: true/false, yes/no, on/off and 1/0. Initialize preselects the entry matching the current
 * value when exactly one object is selected. A selection writes the chosen text to every selected
 * object by reflection and then refreshes the report.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using
	using System.Windows.Controls;
	using Stimulsoft.Report.SL;
    using System.Reflection;
    using Stimulsoft.Report.SL.PropertyGrid;
    #endregion

    public class StiCheckBoxValuesProperty : StiProperty
    {
		#region Event handling methods
		/// <summary>
		/// Passes the item's text, not its index, so the stored value is exactly one of the four
		/// strings.
		/// </summary>
		private void comboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			var comboBox = (PropertyGridComboBox)sender;
			this.SetNewValue(((PropertyGridComboBoxItem)comboBox.SelectedItem).Content.ToString());
		}
		#endregion

		#region Methods
		/// <summary>
		/// Looks the property up by name on each object's own runtime type, so mixed selections
		/// work as long as each type has a writable property with that name.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			for (int i = 0; i < this.objs.Length; i++)
			{
                var type = this.objs[i].GetType();
                var prInfo = type.GetProperty(this.propertyName);
                prInfo.SetValue(this.objs[i], value, null);
			}
            base.UpdateReport(this.updatePage, this.updateOnlyComponents, this.updatePropertyGrid, false);
		}

		private void Initialize()
		{
			var grid = base.CreateGrid(22);

			PropertyGridComboBox comboBox = new PropertyGridComboBox();
			comboBox.SetValue(Grid.ColumnProperty, 1);

			PropertyGridComboBoxItem item = new PropertyGridComboBoxItem();
			item.Content = "true/false";
			comboBox.Items.Add(item);

			item = new PropertyGridComboBoxItem();
			item.Content = "yes/no";
			comboBox.Items.Add(item);

			item = new PropertyGridComboBoxItem();
			item.Content = "on/off";
			comboBox.Items.Add(item);

			item = new PropertyGridComboBoxItem();
			item.Content = "1/0";
			comboBox.Items.Add(item);

			// Stays -1, leaving nothing selected, when several objects are selected or the current
			// string matches none of the four entries; a null value also falls to -1.
			int selIndex = -1;
			if (this.objs.Length == 1)
			{
                var type = this.objs[0].GetType();
                var prInfo = type.GetProperty(this.propertyName);
                // The property must be of type string; for example "on/off" gives index 2.
                var value = (string)prInfo.GetValue(this.objs[0], null);
                if (value == "true/false")
                {
                    selIndex = 0;
                }
                else if (value == "yes/no")
                {
                    selIndex = 1;
                }
                else if (value == "on/off")
                {
                    selIndex = 2;
                }
                else if (value == "1/0")
                {
                    selIndex = 3;
                }
                else
                {
                    selIndex = -1;
                }
			}
			comboBox.SelectedIndex = selIndex;
			// Subscribed after SelectedIndex is set, so the preselection does not write a value
			// back or refresh the report.
			comboBox.SelectionChanged += this.comboBox_SelectionChanged;

			grid.Children.Add(comboBox);
		}
		#endregion

		/// <summary>
		/// Creates a new instance of StiCheckBoxValuesProperty.
		/// </summary>
        public StiCheckBoxValuesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Values")
		{
			this.Initialize();
		}
	}
}
