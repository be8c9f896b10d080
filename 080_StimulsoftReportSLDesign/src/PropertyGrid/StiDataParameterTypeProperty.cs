/*
 * Offers a combo box listing the SqlDbType values for the fixed property "Type" of the selected
 * objects. The combo is filled through StiEnumHelper with the current value when one object is
 * selected, or with -1 when several are. Each selection change writes the chosen item's Tag,
 * unconverted, to all selected objects through reflection.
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
	using System.Reflection;
	using System.Data;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.SLDesign.Helpers;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDataParameterTypeProperty : StiProperty
	{
		#region class Methods
		protected override void SetNewValue(object value)
		{
			for (int index = 0; index < this.objs.Length; index++)
			{
				Type t = this.objs[index].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				pi.SetValue(this.objs[index], value, null);
			}
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);

			PropertyGridComboBox comboBox = new PropertyGridComboBox();
			comboBox.SetValue(Grid.ColumnProperty, 1);
			// -1 is the value passed to the fill helper when several objects are selected, so no
			// single object's type is shown as current.
			object val = -1;

			if (this.objs.Length == 1)
			{
				Type t = this.objs[0].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				val = pi.GetValue(this.objs[0], null);
			}
			StiEnumHelper.FillValues(comboBox, typeof(SqlDbType), val, new DelegateGetComboBoxItem(StiEnumHelper.GetPropertyGridComboBoxItem));

			comboBox.SelectionChanged += new SelectionChangedEventHandler(comboBox_SelectionChanged);

			rootGrid.Children.Add(comboBox);
		}

		/// <summary>
		/// Fires on every selection change, and the selected item's Tag is taken as the value to
		/// store; this cast assumes something is selected.
		/// </summary>
		private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			PropertyGridComboBox senderComboBox = (PropertyGridComboBox)sender;

			this.SetNewValue(((FrameworkElement)((FrameworkElement)((PropertyGridComboBoxItem)senderComboBox.SelectedItem))).Tag);
		}
		#endregion

		public StiDataParameterTypeProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Type")
		{
			this.Initialize();
		}
	}
}
