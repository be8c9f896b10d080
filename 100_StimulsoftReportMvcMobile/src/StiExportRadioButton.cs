/*
 * Renders one export-dialog radio button as a single-row table. The first cell holds the
 * RadioButton, and the second holds a registration script followed by the caption text. Only for
 * the name "PagesRangePages" does a third cell with a text box for page entry appear. The group
 * name and the default checked and enabled states are not set on the RadioButton; they are written
 * as attributes on the wrapper table. The constructor builds the row immediately, like the
 * drop-down wrapper.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiExportRadioButton : Table
	{
		protected StiMvcMobileViewerOptions options = null;
		private string caption = string.Empty;
		private string radioButtonName = string.Empty;
		private string groupName = string.Empty;

		private bool defaultChecked = false;
		private bool defaultEnabled = false;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

			this.CellPadding = 0;
			this.CellSpacing = 0;
			// The "ParentTable" suffix keeps the wrapper's ID distinct from the radio button's ID.
			this.ID = options.ViewerID + radioButtonName + "ParentTable";
			this.Font.Name = "Arial";
			this.Font.Size = new FontUnit(12d, UnitType.Pixel);
			this.Attributes.Add("radioButtonName", radioButtonName);
			this.Attributes.Add("groupName", groupName);
			this.Attributes.Add("defaultChecked", defaultChecked.ToString());
			this.Attributes.Add("defaultEnabled", defaultEnabled.ToString());

			TableRow trMain = new TableRow();
			this.Rows.Add(trMain);

            //radioButton
			RadioButton radioButton = new RadioButton();
			radioButton.ID = options.ViewerID + radioButtonName;

			TableCell tc1 = new TableCell();
			tc1.Style.Add("padding", "2px");
			tc1.Controls.Add(radioButton);
			trMain.Cells.Add(tc1);

			TableCell tc2 = new TableCell();
			// The caption Literal is added to tc2 only after the script, so the script comes
			// before the text in that cell.
			Literal literalText = new Literal();
			literalText.Text = caption;

			trMain.Cells.Add(tc2);

			//javascript
			StiJavascript jsAddControl = new StiJavascript();
			jsAddControl.Text = options.jsObject + "AddControl('" + radioButton.ID + "', 'ExportRadioButton')";

			tc2.Controls.Add(jsAddControl);
			tc2.Controls.Add(literalText);

			//PagesRangePages
			if (radioButtonName == "PagesRangePages")
			{
				TableCell tcPages = new TableCell();
				tcPages.Style.Add("padding", "0 0 0 3px");
				// The text box has an empty caption and a 150-pixel width, and its fixed name does
				// not depend on radioButtonName.
				StiExportTextBox textBoxPages = new StiExportTextBox(options, "PagesRangePagesTextBox", "", 150, "", false);

				tcPages.Controls.Add(textBoxPages);
				trMain.Cells.Add(tcPages);
			}
		}

		public StiExportRadioButton(StiMvcMobileViewerOptions options, string radioButtonName, string groupName, string caption, bool defaultChecked, bool defaultEnabled)
		{
			this.options = options;

			this.caption = caption;
			this.radioButtonName = radioButtonName;
			this.groupName = groupName;
			
			this.defaultChecked = defaultChecked;
			this.defaultEnabled = defaultEnabled;

			// Builds the row immediately, so the control is complete once it is constructed.
			CreateChildControls();
		}
	}
}
