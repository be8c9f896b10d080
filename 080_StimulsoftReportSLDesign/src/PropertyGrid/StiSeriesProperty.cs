/*
 * Shows a chart's series in the property grid as a read-only caption with a button that opens the
 * series editor. The constructor runs Initialize, which builds both controls. The button's click
 * handler opens the editor window for the first selected object, and that window's Closed handler
 * hands focus back to the designer.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SLDesign.Chart;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiSeriesProperty : StiProperty
    {
        #region Event Process

        /// <summary>
        /// Only objs[0] is edited, cast to StiChart, even when several objects are selected.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            var chart = objs[0] as StiChart;

            var seriesEditorWindow = new StiSeriesEditorWindow(chart);
            seriesEditorWindow.Closed += seriesEditorWindow_Closed;
            seriesEditorWindow.Show();
        }

        /// <summary>
        /// Focus is reset only when the grid's designer control is a StiSLDesignerControl;
        /// otherwise closing the editor does nothing here.
        /// </summary>
        private void seriesEditorWindow_Closed(object sender, System.EventArgs e)
        {
            var designerControl = propertyGrid.DesignerControl as StiSLDesignerControl;

            if (designerControl != null)
                designerControl.ResetFocus();
        }

        #endregion

        #region Methods

        private void Initialize()
        {
            var mainGrid = CreateGrid(22);

            //TextBox
            var textBox = new PropertyGridTextBox();
            textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            
            // The caption is the localized name of the property from the Chart group, wrapped in
            // parentheses.
            textBox.Text = "(" + StiLocalization.Get("Chart", propertyName) + ")";
            textBox.IsReadOnly = true;

            var button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += btn_Click;

            mainGrid.Children.Add(textBox);
            mainGrid.Children.Add(button);
        }

        #endregion

        public StiSeriesProperty(Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Series")
        {
            Initialize();
        }
    }
}
