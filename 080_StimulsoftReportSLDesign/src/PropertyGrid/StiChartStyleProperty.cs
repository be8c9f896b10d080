/*
 * Lets the user pick one of 25 numbered built-in chart styles for the first selected chart from a
 * combo box. Initialize reads the chart's current StyleId and preselects the item whose position
 * equals it. A selection change builds a style class name from the position, creates it by name
 * with StiActivator, and assigns and applies the result to the chart before updating the report.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A design ChartStyle property object for the Stimulsoft Property Grid.
    /// </summary>
    public class StiChartStyleProperty : StiProperty
    {
        #region Fields
        private Stimulsoft.Report.Chart.StiChartStyleId defaultValue;
        #endregion

        #region Handlers
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            PropertyGridComboBox comboBox = (PropertyGridComboBox)sender;

            // The combo position is made 1-based and padded to two digits: position 0 gives
            // "StiStyle01" and position 11 gives "StiStyle12".
            int index = comboBox.SelectedIndex + 1;
            string indexStr = index.ToString();
            if (index < 10) indexStr = "0" + indexStr;

            Stimulsoft.Report.Chart.StiChartStyle style = StiActivator.CreateObject("Stimulsoft.Report.Chart.StiStyle" + indexStr) as Stimulsoft.Report.Chart.StiChartStyle;
            // If no object of that name can be created as a StiChartStyle, the chart keeps its
            // current style.
            if (style == null) return;

            var chart = (StiChart)objs[0];
            chart.Style = style;

            // A custom style also records the name of its report chart style on the chart.
            if (chart.Style is StiCustomStyle)
            {
                chart.CustomStyleName = ((StiCustomStyle)style).CustomCore.ReportChartStyle.Name;
            }

            // The style is applied through the chart's core only after it has been assigned.
            chart.Core.ApplyStyle(chart.Style);
            UpdateReport(false, true, false, false);
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            Grid rootGrid = CreateGrid(22);

            defaultValue = ((StiChart)objs[0]).Style.Core.StyleId;

            PropertyGridComboBox comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            string localized = StiLocalization.Get("Chart", "Style");

            // Adds items 1 to 25, labelled with the localized text plus "01" to "25". An item is
            // preselected when the StyleId's numeric value equals its position (index - 1), so
            // combo position and StyleId stay aligned.
            for (int index = 1; index < 26; index++)
            {
                PropertyGridComboBoxItem item = new PropertyGridComboBoxItem();
                item.Content = localized + (index < 10 ? "0" + index.ToString() : index.ToString());
                if ((int)defaultValue == index - 1)
                    item.IsSelected = true;

                comboBox.Items.Add(item);
            }

            // The handler is attached after preselection, so setting IsSelected never replaces the
            // chart's style.
            comboBox.SelectionChanged += comboBox_SelectionChanged;
            rootGrid.Children.Add(comboBox);
        }
        #endregion

        public StiChartStyleProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Style", false, true, false)
        {
            this.Initialize();
        }
    }
}
