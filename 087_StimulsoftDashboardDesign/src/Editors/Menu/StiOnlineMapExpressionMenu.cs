/*
 * Builds the expression drop-down menu for an online map element editor, with a "New Field" button
 * ahead of the base class's items. Clicking it compares this menu's MeterList with the form's list
 * boxes for GIS data, description, color, line size, latitude, longitude, location, location
 * value, location color and location argument. For each matching box it assigns a freshly
 * constructed meter of the matching kind, none of which gets an expression here. The form then
 * reloads, the last item is selected, and the caret goes to the start of the expression.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiOnlineMapExpressionMenu : StiExpressionMenu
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
				// This test is a standalone if, apart from the else-if chain below. So after it
				// runs, the chain still tests MeterList against the other list boxes.
				if (OnlineMapEditorForm.GisListBox == this.MeterList)				
					MapElement.Gis = new StiGisMapMeter();

				if (OnlineMapEditorForm.GisDescriptionListBox == this.MeterList)					
					MapElement.Description = new StiGisMapDescriptionMeter();
				
				else if (OnlineMapEditorForm.GisColorListBox == this.MeterList)				
					MapElement.GisColor = new StiGisMapColorMeter();	
				
				else if (OnlineMapEditorForm.GisLineSizeListBox == this.MeterList)				
					MapElement.LineSize = new StiGisMapLineSizeMeter();
				
				else if (OnlineMapEditorForm.GisDescriptionListBox == this.MeterList)				
					MapElement.Description = new StiGisMapDescriptionMeter();				
				
				else if (OnlineMapEditorForm.LatitudeListBox == this.MeterList)				
					MapElement.Latitude = new StiLatitudeMapMeter();
				
				else if (OnlineMapEditorForm.LongitudeListBox == this.MeterList)				
					MapElement.Longitude = new StiLongitudeMapMeter();
				
				else if (OnlineMapEditorForm.LocationListBox == this.MeterList)				
					MapElement.Location = new StiLocationMapMeter();
				
				else if (OnlineMapEditorForm.LocationValueListBox == this.MeterList)				
					MapElement.LocationValue = new StiLocationValueMapMeter();
				
				else if (OnlineMapEditorForm.LocationColorMeterListBox == this.MeterList)				
					MapElement.LocationColorMeter = new StiLocationColorMapMeter();
				
				else if (OnlineMapEditorForm.LocationArgumentMeterListBox == this.MeterList)				
					MapElement.LocationArgument = new StiLocationArgumentMapMeter();

				// No RefreshExpression call follows, and the new meters carry no "Sum()" text. The
				// caret is therefore placed at the beginning of the expression rather than inside
				// a Sum call.
				EditorForm.ReadPropertiesFromElement();
				MeterList.SelectedMeterItem = MeterList.LastItem();

				ExpressionTextBox.Focus();
			
				SetPositionInExpressionAtBegin();
			};

			ExpressionMenu.SubItems.Add(newFieldMenuItem);
		}
		#endregion

		#region Properties
		protected StiOnlineMapElement MapElement 
			=> this.Element as StiOnlineMapElement;

		protected StiOnlineMapElementEditorForm OnlineMapEditorForm 
			=> this.EditorForm as StiOnlineMapElementEditorForm;
		#endregion

		#region	Methods
		public StiOnlineMapExpressionMenu(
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
