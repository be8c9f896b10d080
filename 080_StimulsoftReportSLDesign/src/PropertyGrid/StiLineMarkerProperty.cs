/*
 * Builds an expandable editor for a chart line marker inside the property grid, where each child
 * control writes straight into the marker held in defaultValue. The outer expander's rows and the
 * nested Brush expander's control are both created only when they are first opened, and each of
 * those handlers detaches itself on its first call. Angle, border color, brush, ShowInLegend and
 * Size edits refresh the report unless the series editor window is open. Visible, Step and Type
 * changes are stored without a refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls.SL;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.SLDesign.Chart;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	public partial class StiLineMarkerProperty : StiProperty
	{
		#region Fields
		/// <summary>
		/// The marker that every handler reads its starting values from and writes edits into; it
		/// must be set before the expander is opened, because the editor rows dereference it.
		/// </summary>
		private IStiLineMarker defaultValue;
		#endregion

		#region Methods.Events

		/// <summary>
		/// Detaches itself before checking state, so it runs at most once per expander; IsBuild
		/// keeps the editor rows from being built twice.
		/// </summary>
		private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
		{
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            expander.ExpandedChanged -= this.expander_ExpandedChanged;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;
            
            StackPanel expanderContent = new StackPanel();
            this.CreateEditor(expanderContent);
            expander.Content = expanderContent;
		}

        /// <summary>
        /// Creates the brush control, seeded with the marker's current brush, only when the Brush
        /// sub-expander is first opened.
        /// </summary>
        private void expanderBrush_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            expander.ExpandedChanged -= this.expanderBrush_ExpandedChanged;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;
            
            PropertyGridBrushControl selectedBrushControl = new PropertyGridBrushControl(this.propertyGrid) { Brush = defaultValue.Brush };
            selectedBrushControl.BrushChanged += this.selectedBrushControl_BrushChanged;
            expander.Content = selectedBrushControl;
        }

        /// <summary>
        /// Copies the edited brush back to the marker; the refresh is skipped while the series
        /// editor window is showing.
        /// </summary>
        private void selectedBrushControl_BrushChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridBrushControl selectedBrushControl = (PropertyGridBrushControl)sender;
			defaultValue.Brush = selectedBrushControl.Brush;
			if (!StiSeriesEditorWindow.isShow)
				this.UpdateReport(false, true, false, false);	
        }

		private void cbShowInLegend_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
		{
			// Returns when the box already matches the marker, so setting the same state again
			// causes no write or refresh.
			if (defaultValue.ShowInLegend == sender.IsChecked) return;
			defaultValue.ShowInLegend = (bool)sender.IsChecked;
			if (!StiSeriesEditorWindow.isShow)
                this.UpdateReport(false, true, false, false);			
		}

		/// <summary>
		/// Stores the new visibility only; no report refresh follows.
		/// </summary>
		private void cbVisible_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
		{
			defaultValue.Visible = (bool)sender.IsChecked;
		}
		#endregion

		/// <summary>
		/// Adds one row per marker property in the order Angle, BorderColor, Brush, ShowInLegend,
		/// Size, Step, Type, Visible; each editor control is placed in column 1 of the row AddGrid
		/// returns.
		/// </summary>
		private void CreateEditor(StackPanel expanderContent)
		{
			Grid grid = this.AddGrid("Angle", 18);
            PropertyGridTextBox tbAngle = new PropertyGridTextBox()
			{
				Text = defaultValue.Angle.ToString()
			};
			tbAngle.SetValue(Grid.ColumnProperty, 1);
			// Commits only on Enter. If float.TryParse, which uses the current culture, rejects
			// the text (for example "abc"), the box goes back to the stored angle, an error is
			// shown and the marker is left unchanged. A parsed value equal to the stored angle
			// causes no write or refresh.
			tbAngle.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Enter)
				{
					e.Handled = true;
                    PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
					float value = 0;
					if (!float.TryParse(textBox.Text, out value))
					{
						textBox.Text = defaultValue.Angle.ToString();
                        StiPropertyGridHelper.ShowError(this);
						return;
					}
                    if (defaultValue.Angle != value)
					{
						defaultValue.Angle = value;
						if (!StiSeriesEditorWindow.isShow)
                            this.UpdateReport(false, true, false, false);
					}					
				}
			};
			grid.Children.Add(tbAngle);
			expanderContent.Children.Add(grid);
			grid = this.AddGrid("BorderColor", 18);
			PropertyGridColorButton colorButton = new PropertyGridColorButton()
			{
				Margin = new Thickness(3, 0, 2, 0),
                BorderBrush = new SolidColorBrush(defaultValue.BorderColor.ToWpfColor())
			};
			colorButton.SetValue(Grid.ColumnProperty, 1);
			// Converts the picked WPF color to the GDI color type the marker stores before writing
			// it.
			colorButton.SelectedColorChanged += delegate(object sender, StiColorChangedEventArgs e)
			{
				defaultValue.BorderColor = e.Color.ToGdiColor();
				if (!StiSeriesEditorWindow.isShow)
                    this.UpdateReport(false, true, false, false);				
			};
			grid.Children.Add(colorButton);
			expanderContent.Children.Add(grid);

            // Brush editing lives in its own nested expander, whose content is built lazily by
            // expanderBrush_ExpandedChanged.
            PropertyGridExpander expanderBrush = new PropertyGridExpander();
            expanderBrush.Header = StiPropertyGridHelper.GetLocalizeProperty("Brush");
            expanderBrush.ExpandedChanged += this.expanderBrush_ExpandedChanged;
            expanderContent.Children.Add(expanderBrush);
			
			grid = this.AddGrid("ShowInLegend", 18);
			PropertyGridCheckBox cbShowInLegend = new PropertyGridCheckBox()
			{
				IsChecked = defaultValue.ShowInLegend
			};
			cbShowInLegend.SetValue(Grid.ColumnProperty, 1);
			cbShowInLegend.CheckedChanged += this.cbShowInLegend_CheckedChanged;
			grid.Children.Add(cbShowInLegend);
			expanderContent.Children.Add(grid);

			grid = this.AddGrid("Size", 18);
			PropertyGridTextBox tbSize = new PropertyGridTextBox()
			{
				Text = defaultValue.Size.ToString()
			};
			tbSize.SetValue(Grid.ColumnProperty, 1);
			// Same Enter-to-commit, revert-on-parse-failure and change-only-write flow as Angle,
			// applied to Size.
			tbSize.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Enter)
				{
					e.Handled = true;
                    PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
					float value = 0;
					if (!float.TryParse(textBox.Text, out value))
					{
						textBox.Text = defaultValue.Size.ToString();
                        StiPropertyGridHelper.ShowError(this);
						return;
					}
					if (defaultValue.Size != value)
					{
						defaultValue.Size = value;
						if (!StiSeriesEditorWindow.isShow)
                            this.UpdateReport(false, true, false, false);					
					}					
				}
			};
			grid.Children.Add(tbSize);
			expanderContent.Children.Add(grid);

            grid = this.AddGrid("Step", 18);
            PropertyGridTextBox tbStep = new PropertyGridTextBox()
            {
                Text = defaultValue.Step.ToString()
            };
            tbStep.SetValue(Grid.ColumnProperty, 1);
            // Step is parsed as a double rather than a float, and a changed value is written
            // without refreshing the report.
            tbStep.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Enter)
                {
                    e.Handled = true;
                    PropertyGridTextBox textBox = (PropertyGridTextBox)sender;
                    double value = 0;
                    if (!double.TryParse(textBox.Text, out value))
                    {
                        textBox.Text = defaultValue.Step.ToString();
                        StiPropertyGridHelper.ShowError(this);
                        return;
                    }
                    if (defaultValue.Step != value)
                    {
                        defaultValue.Step = value;
                    }
                }
            };
            grid.Children.Add(tbStep);
            expanderContent.Children.Add(grid);
			
			grid = this.AddGrid("Type", 20);
			PropertyGridComboBox cbType = new PropertyGridComboBox();
			cbType.SetValue(Grid.ColumnProperty, 1);
			// Fills the combo with the StiMarkerType values, with the marker's current type as the
			// starting selection.
			StiEnumHelper.FillValues(cbType, typeof(StiMarkerType), defaultValue.Type, StiEnumHelper.GetPropertyGridComboBoxItem);
			// The selected item's Tag carries the enum value; the cast relies on every item having
			// been produced by FillValues.
			cbType.SelectionChanged += delegate(object sender, SelectionChangedEventArgs e)
			{
                PropertyGridComboBox comboBox = (PropertyGridComboBox)sender;
				defaultValue.Type = (StiMarkerType)((PropertyGridComboBoxItem)comboBox.SelectedItem).Tag;
			};
			grid.Children.Add(cbType);
			expanderContent.Children.Add(grid);
			grid = this.AddGrid("Visible", 18);
			PropertyGridCheckBox cbVisible = new PropertyGridCheckBox()
			{
				IsChecked = defaultValue.Visible
			};
			cbVisible.SetValue(Grid.ColumnProperty, 1);
			cbVisible.CheckedChanged += this.cbVisible_CheckedChanged;
			grid.Children.Add(cbVisible);
			expanderContent.Children.Add(grid);
		}

		#region Methods.Constructors
		/// <summary>
		/// Passes the fixed property name "LineMarker" and the flags to the base, then builds the
		/// control through Initialize.
		/// </summary>
		public StiLineMarkerProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "LineMarker", false, true, false)
		{
            this.Initialize();
		}
		#endregion
	}
}
