/*
 * Shows a read-only summary of the "Conditions" property with a button that opens the conditions
 * editor through the designer's style actions. CheckValue decides whether the summary shows the
 * localized form title or the "no conditions" text. The label is set once during construction.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	#region using
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Report.SL;
    using Stimulsoft.Report.SL.PropertyGrid;
    using System.Reflection;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Base.Localization;
    #endregion


    public class StiConditionsProperty : StiProperty
    {
        #region Event handling methods
        /// <summary>
        /// Hands the designer control to the action; if DesignerControl is not a
        /// StiSLDesignerControl, null is passed.
        /// </summary>
        private void rbOpenEditor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            StiActions.Style.InvokeConditions(this.propertyGrid.DesignerControl as StiSLDesignerControl);
        }
        #endregion

        #region Methods
        /// <summary>
        /// True only when exactly one object is selected and its collection exists and holds at
        /// least one condition; any multi-selection therefore reads as "no conditions".
        /// </summary>
        private bool CheckValue()
        {
            if (this.objs.Length == 1)
            {
                var type = this.objs[0].GetType();
                var prInfo = type.GetProperty(propertyName);
                var value = prInfo.GetValue(this.objs[0], null) as Stimulsoft.Report.Components.StiConditionsCollection;
                if (value != null && value.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private void Initialize()
        {
            var grid = base.CreateGrid(22);

            PropertyGridTextBox textBox = new PropertyGridTextBox();
            textBox.Margin = new System.Windows.Thickness(3, 0, 2, 0);
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.IsReadOnly = true;
            var text = this.CheckValue() ? StiLocalization.Get("FormConditions", "title") : StiLocalization.Get("FormConditions", "NoConditions");
			// The localized text is wrapped in square brackets.
			textBox.Text = "[" + text + "]";

            PropertyGridButton button = new PropertyGridButton();
            // The button shares column 1 with the text box; because it is added to the grid later,
            // it is drawn above the text box in that cell.
            button.SetValue(Grid.ColumnProperty, 1);
			button.Click += this.rbOpenEditor_Click;

            grid.Children.Add(textBox);
            grid.Children.Add(button);
        }
        #endregion

		/// <summary>
		/// Creates a new instance of StiConditionsProperty.
		/// </summary>
        public StiConditionsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Conditions")
		{
			this.Initialize();
		}
	}
}
