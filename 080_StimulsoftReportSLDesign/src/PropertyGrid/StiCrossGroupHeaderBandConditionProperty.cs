/*
 * Gives the "Condition" property of a cross group header band an empty read-only box and a button
 * that opens the condition editor window. The window edits the first selected object as an
 * IStiGroup. When the window closes, focus returns to the designer.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using

	using System;
	using System.Windows.Controls;
	using Stimulsoft.Report.SL;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report.SL.PropertyGrid;
	#endregion

	public class StiCrossGroupHeaderBandConditionProperty : StiProperty
    {
		#region Event handling methods
		private void btn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            // If objs[0] does not implement IStiGroup, the window receives null.
            var win = new Stimulsoft.Report.SLDesign.StiSLConditionEditorWindow(this.objs[0] as IStiGroup);
            win.Closed += this.window_Closed;
            win.Show();
		}

        private void window_Closed(object sender, EventArgs e)
        {
            this.DesignerResetFocus();
        }
        #endregion

		#region Methods
		private void Initialize()
		{
			var grid = base.CreateGrid(22);

            // The box is never filled; the condition is only seen and changed in the editor
            // window.
            PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.IsReadOnly = true;

            PropertyGridButton button = new PropertyGridButton();
            // Placed in the same column as the text box and added after it, so it is drawn on top
            // in that cell.
            button.SetValue(Grid.ColumnProperty, 1);
			button.Click += btn_Click;

			grid.Children.Add(textBox);
			grid.Children.Add(button);
		}
		#endregion

		/// <summary>
		/// Creates a new instance of StiCrossGroupHeaderBandConditionProperty.
		/// </summary>
        public StiCrossGroupHeaderBandConditionProperty(IStiPropertyGrid propertyGrid, object[] objs)
			: base(propertyGrid, objs, "Condition")
		{
			this.Initialize();
		}
	}
}
