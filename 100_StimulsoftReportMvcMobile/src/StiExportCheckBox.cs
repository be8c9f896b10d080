/*
 * Builds a one-row table that pairs an ASP.NET check box with its caption for the export settings,
 * and registers the check box with the client-side viewer script. The constructor stores every
 * setting and then calls CreateChildControls at once, so the whole control tree exists as soon as
 * the object is created. The default checked and enabled states go only into HTML attributes on
 * the outer table, for the client to read.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiExportCheckBox : Table
	{
		protected StiMvcMobileViewerOptions options;
		private string caption = string.Empty;
		private string checkBoxName = string.Empty;
		private bool defaultChecked = false;
		private bool defaultEnabled = false;

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this.CellPadding = 0;
			this.CellSpacing = 0;

            // The "ParentTable" suffix keeps the table's ID apart from the check box's ID, which
            // is ViewerID plus checkBoxName with no suffix.
            this.ID = this.options.ViewerID + this.checkBoxName + "ParentTable";
			this.Font.Name = "Arial";
			this.Font.Size = new FontUnit(12, UnitType.Pixel);

			this.Attributes.Add("checkBoxName", this.checkBoxName);
			// bool.ToString writes "True" or "False", so the client sees those strings in the
			// attributes.
			this.Attributes.Add("defaultChecked", this.defaultChecked.ToString());
			this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());

			TableRow row = new TableRow();
			this.Rows.Add(row);

			CheckBox checkBox = new CheckBox();
            checkBox.ID = this.options.ViewerID + this.checkBoxName;

			TableCell cellCheckBox = new TableCell();
			cellCheckBox.Style.Add("padding", "2px");
			cellCheckBox.Controls.Add(checkBox);
			row.Cells.Add(cellCheckBox);

			TableCell cellLabel = new TableCell();
			Literal literal = new Literal();
			literal.Text = this.caption;
			row.Cells.Add(cellLabel);

			// The script is given the check box's ID, not the table's, so the client registers the
			// input element itself.
			StiJavascript javaScript = new StiJavascript();
            javaScript.Text = this.options.jsObject + "AddControl('" + checkBox.ID + "', 'ExportCheckBox')";
            cellLabel.Controls.Add(javaScript);
            
			// The caption literal is added after the script, so the caption text follows the
			// script in the label cell.
			cellLabel.Controls.Add(literal);		
        }

        #region StiExportCheckBox
        public StiExportCheckBox(StiMvcMobileViewerOptions options, string checkBoxName, string caption, bool defaultChecked, bool defaultEnabled)
        {
            this.options = options;
            this.caption = caption;
            this.checkBoxName = checkBoxName;
            this.defaultChecked = defaultChecked;
            this.defaultEnabled = defaultEnabled;
            CreateChildControls();
        }
        #endregion
    }
}
