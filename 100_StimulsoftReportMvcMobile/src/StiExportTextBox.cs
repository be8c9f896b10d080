/*
 * Builds a one-row table for an export text field: the caption goes in the left cell and a
 * fixed-width text box goes in the right-aligned cell. The constructor stores all settings and
 * then calls CreateChildControls, and the text box ID is registered with the client viewer script.
 * The default value and the enabled flag reach the browser only as attributes on the outer table;
 * the text box's Text is not assigned here.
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
	internal class StiExportTextBox : Table
	{
		protected StiMvcMobileViewerOptions options;
		private string caption = string.Empty;
		private string textBoxName = string.Empty;
        private string defaultValue = string.Empty;
		private int width = 0;
		private bool defaultEnabled = false;

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this.CellPadding = 0;
			this.CellSpacing = 0;

            // The table's ID has a "ParentTable" suffix, while the text box's own ID is ViewerID
            // plus textBoxName.
            this.ID = this.options.ViewerID + this.textBoxName + "ParentTable";
			this.Font.Name = "Arial";
			this.Font.Size = new FontUnit(12, UnitType.Pixel);
			this.Style.Add("width", "100%");

			this.Attributes.Add("textBoxName", this.textBoxName);
			this.Attributes.Add("defaultEnabled", this.defaultEnabled.ToString());
			// The default value goes out only as this attribute, for the client to apply.
			this.Attributes.Add("defaultValue", this.defaultValue);

			TableRow row = new TableRow();
			this.Rows.Add(row);

			TableCell cellLabel = new TableCell();
			cellLabel.Style.Add("padding", "2px 6px 2px 6px");
			cellLabel.Text = this.caption;
			row.Cells.Add(cellLabel);

			TableCell cellTextBox = new TableCell();
			cellTextBox.Style.Add("padding", "2px 6px 2px 6px");
			cellTextBox.Style.Add("text-align", "right");
			row.Cells.Add(cellTextBox);

			TextBox textBox = new TextBox();
			// Only these three names switch the input to password mode; any other name gives a
			// plain text box.
			if ((this.textBoxName == "PasswordSaveReport") || (this.textBoxName == "OwnerPassword") || (this.textBoxName == "UserPassword"))
			{
				textBox.TextMode = TextBoxMode.Password;
			}
            textBox.ID = this.options.ViewerID + this.textBoxName;
			// The width is in pixels: a width of 150 renders as "150px", and the field's initial
			// value of 0 renders as "0px".
			textBox.Width = Unit.Pixel(this.width);
			textBox.CssClass = "stiExportTextBoxes";
			cellTextBox.Controls.Add(textBox);

			StiJavascript javaScript = new StiJavascript();
            javaScript.Text = this.options.jsObject + "AddControl('" + textBox.ID + "', 'ExportTextBox')";
            cellTextBox.Controls.Add(javaScript);
        }

        #region StiExportTextBox
        /// <summary>
        /// CreateChildControls runs at the end, so every field has to be assigned before it.
        /// </summary>
        public StiExportTextBox(StiMvcMobileViewerOptions options, string textBoxName, string caption, int width, string defaultValue, bool defaultEnabled)
        {
            this.options = options;
            this.caption = caption;
            this.textBoxName = textBoxName;
            this.width = width;
            this.defaultEnabled = defaultEnabled;
            this.defaultValue = defaultValue;
            CreateChildControls();
        }
        #endregion
    }
}
