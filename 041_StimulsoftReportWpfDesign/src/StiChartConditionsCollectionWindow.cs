/*
 * A dialog that edits a chart series' condition collection as a list of
 * StiChartConditionZoneControl rows. The constructor stores the collection and the series, and
 * Build turns each existing condition into a row through AddLevel. The toolbar buttons then add,
 * remove and reorder rows, while RefreshButtonStates keeps the buttons matched to the selection.
 * Nothing is written back until OK, where AddConditions clears the collection and recreates one
 * condition per row in list order, so row order becomes condition order. The window's saved state
 * is loaded in the constructor and stored again when the window closes.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using SystemDrawing = System.Drawing;
using SystemWindowsMedia = System.Windows.Media;
using System.ComponentModel;

using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
	public partial class StiChartConditionsCollectionWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// The collection being edited; only AddConditions changes it.
		/// </summary>
		private StiChartConditionsCollection conditions;
		/// <summary>
		/// The series decides which item choices each row offers.
		/// </summary>
		private StiSeries series;
		#endregion

		#region Methods
		private void Localize()
		{
		    Title = StiLocalization.Get("Chart", "ChartConditionsCollectionForm").Replace("&", "");
			buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

			labelAddCondition.Text = StiLocalization.Get("Chart", "AddCondition").Replace("&", "");
			labelRemoveCondition.Text = StiLocalization.Get("Chart", "RemoveCondition").Replace("&", "");
		}
        
        private void ThisClosed(object sender, EventArgs e)
        {
            // Stores the window state that the constructor restored with LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty, false);
        }

        private void tbAddConditionClick(object sender, RoutedEventArgs e)
		{
			// Appends a row with the defaults set by the parameterless AddLevel.
			AddLevel();
			RefreshButtonStates();
		}

		private void tbRemoveConditionClick(object sender, RoutedEventArgs e)
		{
			if (zcConditions.SelectedIndex != -1)
			{
				// After removal, the selection moves to the row that took the removed row's place,
				// or to the new last row if the last one was removed. For example, removing index
				// 2 of 3 rows selects index 1. Removing the only row leaves the index at -1, so
				// nothing is selected.
				int index = zcConditions.SelectedIndex;
                zcConditions.Items.RemoveAt(index);

                if (index >= zcConditions.Items.Count)
					index--;
                if (index < zcConditions.Items.Count)
                    zcConditions.SelectedIndex = index;
			}            
			// Runs even when nothing was selected, keeping the buttons in line with the list.
			RefreshButtonStates();
		}

		private void buttonOkClick(object sender, RoutedEventArgs e)
		{
			// AddConditions is called only here, so the collection changes only when OK is
			// pressed.
			AddConditions();
			Close();
		}

		private void tbMoveUpClick(object sender, RoutedEventArgs e)
		{
            // The row is taken out, reinserted one place earlier and reselected, so repeated
            // clicks keep moving it up; the first row cannot move up.
            if (zcConditions.SelectedIndex > 0)
			{
                int index = zcConditions.SelectedIndex;
                var control = zcConditions.Items[index] as Control;
                zcConditions.Items.RemoveAt(index);
				index--;
                zcConditions.Items.Insert(index, control);
                zcConditions.SelectedIndex = index;
			}
		}

		private void tbMoveDownClick(object sender, RoutedEventArgs e)
		{
            int index = zcConditions.SelectedIndex;
			// index < Count - 1 already requires at least two rows, and it stops the last row from
			// moving down.
			if ((index >= 0)&&(index < zcConditions.Items.Count - 1)&&(zcConditions.Items.Count >  1))
			{
                var control = zcConditions.Items[index] as Control;
                zcConditions.Items.RemoveAt(index);
				index++;
                zcConditions.Items.Insert(index, control);
                zcConditions.SelectedIndex = index;
			}
		}

		private void zcConditionsSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RefreshButtonStates();
		}

		private void InitImage()
		{
            // Under the Office 2013 theme, the images come from an Office2013 subfolder; otherwise
            // the prefix is empty and the default images are used.
            string addString = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? @"Office2013/" : string.Empty;

            this.imageAddCondition.Source = GetBitmapImage(string.Format(@"/Stimulsoft.Report.WpfDesign;component/Components/Images/{0}AddCondition.png", addString));
            this.imageRemove.Source = GetBitmapImage(string.Format(@"/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Delete.png", addString));
            this.imageUp.Source = GetBitmapImage(string.Format(@"/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleUp.png", addString));
            this.imageDown.Source = GetBitmapImage(string.Format(@"/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/StyleDown.png", addString));
		}

        private System.Windows.Media.Imaging.BitmapImage GetBitmapImage(string path)
        {
            // string.Format with no arguments returns the path text as given, and that text is
            // used as a relative URI.
            var uriPath = string.Format(path);
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(uriPath, UriKind.Relative));
        }

		private void Build()
		{
			// Each condition is read through StiChartFilter for its item, condition, data type and
			// value, which are converted to the localized texts the row's combo boxes use.
			foreach (StiChartCondition condition in conditions)
			{
				string item = null;
				string dataType = null;
				string relation = null;
				string value = ((StiChartFilter)condition).Value;

				// Item values not listed here leave item null.
				switch (((StiChartFilter)condition).Item)
				{
					case StiFilterItem.Value:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
						break;

					case StiFilterItem.ValueEnd:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
						break;

					case StiFilterItem.Argument:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
						break;

					case StiFilterItem.ValueOpen:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen");
						break;

					case StiFilterItem.ValueClose:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose");
						break;

					case StiFilterItem.ValueLow:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow");
						break;

					case StiFilterItem.ValueHigh:
						item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh");
						break;
				}

				relation = StiFilterHelper.ConvertConditionToString(((StiChartFilter)condition).Condition);
				dataType = StiFilterHelper.ConvertDataTypeToString(((StiChartFilter)condition).DataType);

				AddLevel(StiColorHelper.ColorToWpfColor(condition.Color), item, relation, dataType, value);
			}
		}

        private void AddLevel()
        {
            // New rows start white, on the argument, with equal to, String type and an empty
            // value.
            AddLevel(Colors.White, StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), 
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }

		private void AddLevel(System.Windows.Media.Color color, string item, string condition, 
            string dataType, string value)
		{
			StiChartConditionZoneControl zone = new StiChartConditionZoneControl();
            zone.colorBoxColor.SelectedColor = color;
            #region cbItems
            // Financial series offer open, close, low and high; other series offer value, plus
            // value end for range series. Argument is appended in every case, so it is always the
            // last choice.
            if (series is IStiFinancialSeries)
            {
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                if (series is IStiRangeSeries)
                {                    
                        zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));    
                }
            }
            zone.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));

            zone.cbItem.Text = item;
            #endregion
            // All ten conditions are listed regardless of data type; the row's own data type
            // handler narrows this list when the data type selection changes.
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zone.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));

            zone.cbCondition.Text = condition;

            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));           
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zone.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            zone.cbDataType.Text = dataType;

            // DateTime values are parsed under en-US, matching the format AddConditions writes,
            // and the thread culture is restored in finally. A value that fails to parse is
            // ignored, and the picker keeps its own date.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    zone.dtpValue.CurrentlySelectedDate = DateTime.Parse(value);
                }
                catch { }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = ci;
                }
            }
            else zone.tbValue.Text = value;

            // Rows are appended at the end, so Build keeps the collection's order.
            this.zcConditions.Items.Add(zone);
		}

		private void AddConditions()
		{
			// Clearing first means rows removed in the dialog disappear from the collection, and
			// the remaining ones follow the list order.
			conditions.Clear();
			foreach (StiChartConditionZoneControl zone in zcConditions.Items)
			{
				// Text that matches no known item falls back to Argument.
				StiFilterItem item = StiFilterItem.Argument;

				if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
					item = StiFilterItem.Value;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"))
                    item = StiFilterItem.ValueEnd;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"))
					item = StiFilterItem.Argument;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"))
                    item = StiFilterItem.ValueOpen;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"))
                    item = StiFilterItem.ValueClose;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"))
                    item = StiFilterItem.ValueLow;
                else if (zone.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"))
                    item = StiFilterItem.ValueHigh;
         

				// Condition and data type texts are converted back through the same
				// StiFilterHelper used in Build.
				StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(zone.cbCondition.Text);
				StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(zone.cbDataType.Text);
				string value = null;
				// Dates are written as short date strings under en-US, month before day, so Build
				// can parse them back whatever the user's culture.
				if (dataType == StiFilterDataType.DateTime)
				{
					CultureInfo ci = Thread.CurrentThread.CurrentCulture;
					try
					{
						Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
						value = zone.dtpValue.CurrentlySelectedDate.ToShortDateString();
					}
					finally
					{
						Thread.CurrentThread.CurrentCulture = ci;
					}
				}
				else
					value = zone.tbValue.Text;

				// The row's WPF color is converted back to a drawing color for the new
				// StiChartCondition.
				conditions.Add(new StiChartCondition(StiColorHelper.WpfColorToColor(zone.colorBoxColor.SelectedColor), 
                    item, dataType, condition, value));
			}
		}

		private void RefreshButtonStates()
		{
            // With no selection, every move and remove button is off; otherwise up is on except
            // for the first row, down is on except for the last, and remove is always on.
            if ((this.zcConditions.SelectedIndex == -1) || (this.zcConditions.Items.Count == 0))
			{
				tbMoveUp.IsEnabled = false;
				tbMoveDown.IsEnabled = false;
				tbRemoveCondition.IsEnabled = false;
			}
			else
			{
                tbMoveUp.IsEnabled = zcConditions.SelectedIndex > 0;
                tbMoveDown.IsEnabled = zcConditions.SelectedIndex < zcConditions.Items.Count - 1;
				tbRemoveCondition.IsEnabled = true;
			}
		}
		#endregion

		#region Events
		public StiChartConditionsCollectionWindow(StiChartConditionsCollection conditions, StiSeries series)
		{
            this.InitializeComponent();
            // In the designer the constructor stops here, before the theme, window state, images
            // and data are loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiThemesHelper.LoadTheme(this);

            this.HelpUrl = "user-manual/report_internals_charts_series_conditions.htm";
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false, true);
			InitImage();
			Localize();
			// Conditions and series must be set before Build, because AddLevel reads series to
			// choose each row's item list.
			this.conditions = conditions;
			this.series = series;
			Build();
			RefreshButtonStates();
		}
		#endregion
	}
}
