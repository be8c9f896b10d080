/*
 * Builds the expression drop-down menu for a progress element editor, with a "New Field" button
 * listed before the base class's items. The button's click matches this menu's MeterList against
 * the form's values, targets and series list boxes. It assigns a value or target meter preset to
 * "Sum()", or an empty series meter. It then reloads the form, selects the last item, refreshes
 * the expression and places the caret inside the Sum call.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiProgressExpressionMenu : StiExpressionMenu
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
			var newFieldMenuItem = new StiButtonItemX { Text = Loc.Get("Dashboard", "NewField") };

			newFieldMenuItem.Click += (a, b) =>
			{
				if (ProgressEditorForm.ValuesListBox == MeterList)				
					ProgressElement.Value = new StiValueProgressMeter { Expression = "Sum()" };
				
				else if (ProgressEditorForm.TargetsListBox == MeterList)								
					ProgressElement.Target = new StiTargetProgressMeter { Expression = "Sum()" };
				
				else if (ProgressEditorForm.SeriesListBox == MeterList)								
					ProgressElement.Series = new StiSeriesProgressMeter();

				// Reloading comes first so that the new meter exists in MeterList when LastItem()
				// selects it. RefreshExpression then shows that meter's text before focus moves to
				// the text box.
				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();
				ProgressEditorForm.RefreshExpression();
			
				ExpressionTextBox.Focus();
			
				SetPositionInSumExpression();
			};

			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}
		#endregion

		#region Properties
		protected StiProgressElement ProgressElement 
			=> this.Element as StiProgressElement;

		protected StiProgressElementEditorForm ProgressEditorForm 
			=> this.EditorForm as StiProgressElementEditorForm;
		#endregion

		#region	Methods
		public StiProgressExpressionMenu(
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
