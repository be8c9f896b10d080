/*
 * Shows the constant lines of a chart as a read-only label with a button that opens the constant
 * lines editor window. The window edits the first selected chart. When the window closes, focus
 * goes back to the designer.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using
	using System;
	using System.Windows.Controls;
    using Stimulsoft.Report.SL;
    using System.Windows;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.SL.PropertyGrid;
    #endregion

    public class StiConstantLinesProperty : StiProperty
    {
		#region Event handling methods
		/// <summary>
		/// Only objs[0] is passed to the editor, so with several charts selected only the first one
		/// is edited.
		/// </summary>
		private void btn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var form = new Stimulsoft.Report.SLDesign.Chart.StiConstantLinesEditorWindow(objs[0] as StiChart);
			form.Closed += this.constantLinesEditorWindow_Closed;
            form.Show();
		}

		private void constantLinesEditorWindow_Closed(object sender, EventArgs e)
		{
            // The focus reset is skipped when the grid is not hosted in a StiSLDesignerControl.
            var designerPanel = this.propertyGrid.DesignerControl as StiSLDesignerControl;
            if (designerPanel != null)
            {
                designerPanel.ResetFocus();
            }
		}
        #endregion

		#region Methods
		private void Initialize()
		{
			var grid = base.CreateGrid(22);

			PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
			textBox.SetValue(Grid.ColumnProperty, 1);
			textBox.IsReadOnly = true;
			// The label always shows the property name in parentheses, "(ConstantLines)", whatever
			// lines the chart holds.
			textBox.Text = "(" + this.propertyName + ")";

            PropertyGridButton button = new PropertyGridButton();
            button.SetValue(Grid.ColumnProperty, 1);
			button.Click += this.btn_Click;

			grid.Children.Add(textBox);
			grid.Children.Add(button);
		}
		#endregion

		/// <summary>
        /// Creates a new instance of StiConstantLinesProperty.
		/// </summary>
        public StiConstantLinesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ConstantLines", false, true, false)
		{
			this.Initialize();
		}
	}
}
