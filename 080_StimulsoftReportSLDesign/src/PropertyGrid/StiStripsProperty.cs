/*
 * Adds a "Strips" row to the property grid. The row has a read-only box showing "(Strips)" and a
 * button that opens the strips editor for the first selected object, cast to StiChart. Closing
 * that editor only hands focus back to the designer; nothing here writes a value or refreshes the
 * row.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using LocStrings = Stimulsoft.Base.Localization.StiLocalization;
    using Stimulsoft.Report.Chart;

    public class StiStripsProperty : StiProperty
    {
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Only objs[0] is edited, and if it is not a StiChart the editor receives null.
            var stripsEditorWindow = new Chart.StiStripsEditorWindow(this.objs[0] as StiChart);
            stripsEditorWindow.Closed += this.stripsEditorWindow_Closed;
            stripsEditorWindow.Show();
        }

        private void stripsEditorWindow_Closed(object sender, EventArgs e)
        {
            // Focus is reset only when the grid's designer control is a StiSLDesignerControl;
            // otherwise closing the editor does nothing.
            var designer = this.propertyGrid.DesignerControl as StiSLDesignerControl;
            if (designer != null)
            {
                designer.ResetFocus();
            }
        }

        private void Initialize()
        {
            var rootGrid = this.CreateGrid(22);

            var textBox = new PropertyGridTextBox
            {
                Margin = new Thickness(3, 0, 2, 0),
                IsReadOnly = true,
                Text = "(" + this.propertyName + ")"
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            var btn = new PropertyGridButton();
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Click += this.btn_Click;

            rootGrid.Children.Add(textBox);
            rootGrid.Children.Add(btn);
        }

        public StiStripsProperty(Stimulsoft.Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Strips", false, true, false)
        {
            this.Initialize();
        }
    }
}
