/*
 * Builds the expression drop-down menu for an indicator element editor, with a "New Field" button
 * inserted before the base class's items. Clicking it checks this menu's MeterList against the
 * form's values, targets and series list boxes. On a match it puts on the element a new value or
 * target meter with a "Sum()" expression, or an empty series meter. After that the form re-reads
 * the element, the last meter item is selected, the expression is refreshed and the caret is
 * positioned inside Sum.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiIndicatorExpressionMenu : StiExpressionMenu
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
				if (IndicatorEditorForm.ValuesListBox == this.MeterList)				
					IndicatorElement.Value = new StiValueIndicatorMeter { Expression = "Sum()" };
				
				else if (IndicatorEditorForm.TargetsListBox == this.MeterList)				
					IndicatorElement.Target = new StiTargetIndicatorMeter { Expression = "Sum()" };
				
				else if (IndicatorEditorForm.SeriesListBox == this.MeterList)				
					IndicatorElement.Series = new StiSeriesIndicatorMeter();

				// These steps run even when no list box matched, in which case the element is
				// unchanged and only the selection moves to the last item. The form reloads before
				// LastItem() so that the new meter is in the list.
				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();
				IndicatorEditorForm.RefreshExpression();

				ExpressionTextBox.Focus();

				SetPositionInSumExpression();
			};

			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}
		#endregion

		#region Properties
		protected StiIndicatorElement IndicatorElement 
			=> this.Element as StiIndicatorElement;

		protected StiIndicatorElementEditorForm IndicatorEditorForm 
			=> this.EditorForm as StiIndicatorElementEditorForm;
		#endregion

		#region	Methods
		public StiIndicatorExpressionMenu(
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
