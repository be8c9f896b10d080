/*
 * Presents a chart series marker in the property grid as an expander whose editor rows are built
 * on first expansion and write directly into the marker taken from the first selected series.
 * Initialize picks the marker and installs the collapsed expander. Opening it runs CreateEditor,
 * and the nested Brush expander builds its brush control in the same lazy way. Angle, border
 * color, brush, ShowInLegend and Size edits refresh the report unless the series editor window is
 * open, while Type and Visible edits only update the marker.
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
    public class StiMarkerProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The marker being edited, assigned in Initialize from the first selected object; only
        /// this one marker receives edits.
        /// </summary>
        private IStiMarker defaultValue;
        #endregion

        #region Methods.Events
        /// <summary>
        /// Unsubscribes before testing state so the handler acts at most once; IsBuild prevents a
        /// second copy of the rows.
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
        /// Builds the brush control, seeded with the marker's current brush, only when the Brush
        /// sub-expander first opens.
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
        /// Writes the edited brush back; the refresh is skipped while the series editor window is
        /// shown.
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
            // Skips the write and refresh when the box already matches the marker.
            if (defaultValue.ShowInLegend == sender.IsChecked) return;
            defaultValue.ShowInLegend = (bool)sender.IsChecked;
            if (!StiSeriesEditorWindow.isShow)
                this.UpdateReport(false, true, false, false);
        }
		
		/// <summary>
		/// Stores visibility only, with no report refresh.
		/// </summary>
		private void cbVisible_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
		{
			defaultValue.Visible = (bool)sender.IsChecked;
		}
        #endregion

        /// <summary>
        /// Builds rows in the order Angle, BorderColor, Brush, ShowInLegend, Size, Type, Visible,
        /// placing each editor in column 1 of its row.
        /// </summary>
        private void CreateEditor(StackPanel expanderContent)
        {
            Grid grid = this.AddGrid("Angle", 18);
            PropertyGridTextBox tbAngle = new PropertyGridTextBox()
            {
                Text = defaultValue.Angle.ToString()
            };
            tbAngle.SetValue(Grid.ColumnProperty, 1);
            // Enter commits. If float.TryParse, which uses the current culture, fails (for example
            // on "12a"), the text reverts to the stored angle and an error is shown. A parsed
            // value equal to the stored angle writes and refreshes nothing.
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
            // Shows the current border color as the button's selected brush, converted from the
            // marker's GDI color.
            PropertyGridColorButton colorButton = new PropertyGridColorButton()
            {
                Margin = new Thickness(3, 0, 2, 0),
                SelectedBrush = new SolidColorBrush(defaultValue.BorderColor.ToWpfColor())
            };
            colorButton.SetValue(Grid.ColumnProperty, 1);
            // Converts the chosen color back to the GDI color type the marker stores.
            colorButton.SelectedColorChanged += delegate(object sender, StiColorChangedEventArgs e)
            {
                defaultValue.BorderColor = e.Color.ToGdiColor();
                if (!StiSeriesEditorWindow.isShow)
                    this.UpdateReport(false, true, false, false);
            };
            grid.Children.Add(colorButton);
            expanderContent.Children.Add(grid);

            // Brush editing sits in a nested expander that expanderBrush_ExpandedChanged fills on
            // first opening.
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
            // Same Enter-to-commit, revert-on-failure and change-only-write flow as Angle, applied
            // to Size.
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
            grid = this.AddGrid("Type", 20);
            PropertyGridComboBox cbType = new PropertyGridComboBox();
            cbType.SetValue(Grid.ColumnProperty, 1);
            // Lists the StiMarkerType values with the marker's current type preselected.
            StiEnumHelper.FillValues(cbType, typeof(StiMarkerType), defaultValue.Type, StiEnumHelper.GetPropertyGridComboBoxItem);
            // Each item's Tag holds the enum value; changing the selection sets the marker's Type
            // without refreshing the report.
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

        private void Initialize()
        {
            // Only the first object is inspected. Radar and stacked line series are tested before
            // the cast to StiBaseLineSeries, which throws InvalidCastException for any other type.
            if (this.objs[0] is StiRadarSeries)
            {
                this.defaultValue = ((StiRadarSeries)this.objs[0]).Marker;
            }
            else if (this.objs[0] is StiStackedBaseLineSeries)
            {
                this.defaultValue = ((StiStackedBaseLineSeries)this.objs[0]).Marker;
            }
            else
            {
                this.defaultValue = ((StiBaseLineSeries)this.objs[0]).Marker;
            }
            // The expander starts with only a header, the localized name of propertyName; its
            // content comes later from expander_ExpandedChanged.
            PropertyGridExpander expander = new PropertyGridExpander();
            expander.Margin = new Thickness(0, 2, 2, 2);
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
            expander.ExpandedChanged += this.expander_ExpandedChanged;
            this.Content = expander;
            // Stretches the content so the expander spans the full width of the row.
            this.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
        }

        #region Methods.Constructors
        /// <summary>
        /// Fixes the property name to "Marker" before Initialize reads the marker.
        /// </summary>
        public StiMarkerProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Marker", false, true, false)
        {
            this.Initialize();
        }
        #endregion

    }
}
