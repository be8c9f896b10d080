/*
 * Builds the expression drop-down menu for the columns of a region map element editor, with a "New
 * Field" button ahead of the base class's items. Clicking it reaches the columns control through
 * the form's region control. It then compares this menu's MeterList with that control's key, name,
 * value, group and color list boxes. The matching box decides which single meter on the element is
 * replaced by a fresh one with no expression. Afterwards the form reloads, the last item is
 * selected, and the caret is positioned as for a Sum expression.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Design.Editors.RegionMap;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiRegionMapColumnsExpressionMenu : StiExpressionMenu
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
				// If either the region control or its columns control is null, the click returns
				// before anything changes, so the form is not reloaded and focus does not move.
				var dataControl = RegionMapEditorForm.RegionControl;
				if (dataControl == null) return;

				var columnsControl = dataControl.ColumnsControl;
				if (columnsControl == null) return;

				// Each of the five list boxes maps to exactly one meter property. A click replaces
				// that meter rather than adding to a collection.
				if (columnsControl.listBoxKey == this.MeterList)				
					MapElement.KeyMeter = new StiKeyMapMeter();
				
				else if (columnsControl.listBoxName == this.MeterList)				
					MapElement.NameMeter = new StiNameMapMeter();
				
				else if (columnsControl.listBoxValue == this.MeterList)				
					MapElement.ValueMeter = new StiValueMapMeter();
				
				else if (columnsControl.listBoxGroup == this.MeterList)				
					MapElement.GroupMeter = new StiGroupMapMeter();
				
				else if (columnsControl.listBoxColor == this.MeterList)				
					MapElement.ColorMeter = new StiColorMapMeter();

				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();

				ExpressionTextBox.Focus();
			
				SetPositionInSumExpression();
				
			};

			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}
		#endregion

		#region Properties
		protected StiRegionMapElement MapElement 
			=> this.Element as StiRegionMapElement;

		protected StiRegionMapElementEditorForm RegionMapEditorForm 
			=> this.EditorForm as StiRegionMapElementEditorForm;
		#endregion

		#region	Methods
		public StiRegionMapColumnsExpressionMenu(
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
