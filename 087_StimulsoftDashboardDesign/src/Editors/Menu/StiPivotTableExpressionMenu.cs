/*
 * Builds the expression menu for a pivot table element and decides which function names the base
 * class gets to offer. The "New Field" button comes first; clicking it appends a new row, a new
 * column, or a summary whose expression is "Sum()" to the collection that matches this menu's
 * MeterList. After that the form reloads, the last item is selected, the expression is refreshed
 * and the caret is placed inside Sum. GetFuncs picks function lists from three things: the
 * selected Meter's kind, whether it sits in Rows or Columns, and the data type its expression
 * refers to.
 */
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiPivotTableExpressionMenu : StiExpressionMenu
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
				// Rows, Columns and Summaries are collections, so each click appends a meter
				// instead of replacing one.
				if (PivotTableEditorForm.listBoxRows == this.MeterList)				
					PivotTableElement.Rows.Add(new StiPivotRow());

				else if (PivotTableEditorForm.listBoxColumns == this.MeterList)								
					PivotTableElement.Columns.Add(new StiPivotColumn());
				
				else if (PivotTableEditorForm.listBoxSummaries == this.MeterList)				
					PivotTableElement.Summaries.Add(new StiPivotSummary{ Expression = "Sum()"});

				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();
				PivotTableEditorForm.RefreshExpression();

				ExpressionTextBox.Focus();

				SetPositionInSumExpression();
			};
			
			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}

		protected override IEnumerable<string> GetFuncs()
		{
			var functions = new List<string>();
			if (Meter == null) return null;

			// Date functions are added first, and only for dimension meters whose expression
			// refers to a date column. The later Union calls keep the combined names unique.
			if (Meter is IStiDimensionMeter && StiDataExpressionHelper.IsDateDataColumnInExpression(Dashboard, Meter.Expression))
				functions = functions.Union(Funcs.GetDateDimensionFunctions()).ToList();

			// A StiSparklinesColumn meter skips everything below, so it gets at most the date
			// functions, or null.
			if (Meter is not StiSparklinesColumn)
			{
				// For example, a summary over a numeric column is in neither Columns nor Rows, so
				// it gets the aggregate functions plus PercentOfGrandTotal. A row or column meter
				// gets the common measure functions whatever the type of its column.
				if (PivotTableElement.Columns.Contains(Meter) || PivotTableElement.Rows.Contains(Meter))
					functions = functions.Union(Funcs.GetCommonMeasureFunctions()).ToList();

				else if (StiDataExpressionHelper.IsNumericDataColumnInExpression(Dashboard, Meter.Expression))
				{
					functions = functions.Union(Funcs.GetAggregateMeasureFunctions()).ToList();

					// Added with Add rather than Union, so it appears after the aggregate names
					// and only in the numeric, non-row, non-column case.
					functions.Add("PercentOfGrandTotal");
				}
				else
					functions = functions.Union(Funcs.GetCommonMeasureFunctions()).ToList();
			}

			// An empty list becomes null, so callers see the same result for "no meter" as for "no
			// applicable functions".
			return functions.Any() ? functions : null;
		}
		#endregion

		#region Properties
		protected StiPivotTableElement PivotTableElement 
			=> this.Element as StiPivotTableElement;

		protected StiPivotTableElementDesignerForm PivotTableEditorForm 
			=> this.EditorForm as StiPivotTableElementDesignerForm;
		#endregion

		#region	Methods
		public StiPivotTableExpressionMenu(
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
