/*
 * Builds the expression drop-down menu for a gauge element editor, with a "New Field" button
 * placed ahead of whatever items the base class adds. Clicking that button replaces one meter of
 * the gauge, chosen by which of the editor form's list boxes is this menu's MeterList. The values
 * and targets boxes get a new value or target meter whose expression is "Sum()", and the series
 * box gets an empty series meter. The form then reloads, the last meter item is selected, and the
 * caret is placed inside the Sum expression.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiGaugeExpressionMenu : StiExpressionMenu
	{
		#region Methods
		public override void CreateItems()
		{
			ExpressionMenu.SubItems.Clear();

			CreateNewFieldMenuItem();

			base.CreateItems();
		}

		protected virtual void CreateNewFieldMenuItem()
		{
			var newFieldMenuItem = new StiButtonItemX
			{
				Text = Loc.Get("Dashboard", "NewField")
			};

			newFieldMenuItem.Click += (a, b) =>
			{
				if (GaugeEditorForm.ValuesListBox == this.MeterList)				
					GaugeElement.Value = new StiValueGaugeMeter { Expression = "Sum()" };

				else if (GaugeEditorForm.TargetListBox == this.MeterList)								
					GaugeElement.Target = new StiTargetGaugeMeter { Expression = "Sum()" };
				
				else if (GaugeEditorForm.SeriesListBox == this.MeterList) 								
					GaugeElement.Series = new StiSeriesGaugeMeter();

				// The form re-reads the element first so that LastItem() can find the new meter.
				// RefreshExpression then shows that meter's text before the text box takes focus
				// and the caret is placed.
				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();
				GaugeEditorForm.RefreshExpression();

				ExpressionTextBox.Focus();

				SetPositionInSumExpression();
			};

			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}
		#endregion

		#region Properties
		protected StiGaugeElement GaugeElement 
			=> this.Element as StiGaugeElement;

		protected StiGaugeElementEditorForm GaugeEditorForm 
			=> this.EditorForm as StiGaugeElementEditorForm;
		#endregion

        #region	Methods
        public StiGaugeExpressionMenu(
            ButtonItem expressionMenu, 
            Control expressionTextBox, 
            StiElementEditorForm form, 
            StiMeterListBox list)
            : base(expressionMenu, expressionTextBox, form, list)
		{
		}
		#endregion
	}
}
