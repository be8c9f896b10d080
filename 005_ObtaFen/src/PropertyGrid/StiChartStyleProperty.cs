/*
 * Shows the chart's built-in styles in a combo box and applies the picked one to the first
 * selected chart. Initialize fills 25 items labelled with the localized style word plus a
 * two-digit number, and selects the item matching the chart's current style id. The selection
 * handler turns the chosen index back into the same two-digit suffix and creates the style type by
 * name. It then assigns and applies that style and refreshes the report.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartStyleProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Style id of the first selected chart at build time. It is used only to choose the
        /// initially selected item.
        /// </summary>
        private StiChartStyleId defaultValue;
        #endregion

        #region Methods
        private void Initialize()
        {
            this.defaultValue = ((StiChart)Objs[0]).Style.Core.StyleId;
            var comboBox = new StiComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);
            var styleString = Stimulsoft.Base.Localization.StiLocalization.Get("Chart", "Style");
            // The condition increments before testing, so the body runs for index 1 through 25,
            // giving 25 items.
            for (int index = 0; ++index < 26;) 
            {
                // Labels are zero-padded to two digits: index 7 gives the style word plus "07",
                // and index 12 gives "12".
                var item = new StiComboBoxItem {Content = styleString + (index < 10 ? "0" + index : index.ToString())};
                // The item at index n matches style id n-1, so id 0 selects the "01" item and id
                // 24 selects "25".
                if ((int) this.defaultValue == index - 1)
                    item.IsSelected = true;
                comboBox.Items.Add(item);
            }
            // The handler is attached only after the items are added, so selecting the current
            // style above does not trigger it.
            comboBox.SelectionChanged += this.OnComboBoxSelectionChanged;
            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(comboBox);
        }

        private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (StiComboBox)sender;

            // Reverses the label mapping: SelectedIndex 4 becomes 5, then "05", which names the
            // type Stimulsoft.Report.Chart.StiStyle05.
            int index = comboBox.SelectedIndex + 1;
            string indexString = index.ToString();
            if (index < 10)
                indexString = "0" + indexString;

            // If the activator returns nothing, or an object that is not a StiChartStyle, the
            // handler leaves the chart unchanged.
            if (!(StiActivator.CreateObject("Stimulsoft.Report.Chart.StiStyle" + indexString) is StiChartStyle style))
                return;

            var chart = (StiChart)this.Objs[0];
            
            chart.Style = style;
            // A custom style also copies its report style name onto the chart.
            if (chart.Style is StiCustomStyle customStyle)
                chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;

            // Pushes the style's settings into the chart, then calls UpdateReport with only its
            // second flag set.
            chart.Core.ApplyStyle(chart.Style);
            this.UpdateReport(false, true, false, false, false);
        }
        #endregion

        public StiChartStyleProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Style")
        {
            this.Initialize();
        }
    }
}
