/*
 * Renders one labelled drop-down list for an export dialog as a single-row table. The caption sits
 * in the left cell, and the DropDownList sits in the right cell followed by a script that
 * registers it with the client-side viewer object. The constructor stores its arguments and builds
 * the children at once, so the table is complete as soon as a form adds it. The default index and
 * enabled state are not applied to the list itself; they are written as attributes on the wrapper
 * table.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Stimulsoft.Report.MvcMobile
{
	internal class StiExportDropDownList : Table
	{
		protected StiMvcMobileViewerOptions options = null;
		private string caption = string.Empty;
		private string dropDownListName = string.Empty;
		private int width;
		/// <summary>
		/// Two columns per row: display text, then submitted value.
		/// </summary>
		private string[,] items = new string[0, 0];

		private bool defaultEnabled = false;
		private int defaultIndexItem = 0;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

			this.CellPadding = 0;
			this.CellSpacing = 0;
			// The "ParentTable" suffix keeps the wrapper's ID distinct from the drop-down's own
			// ID, which is ViewerID plus the name alone.
			this.ID = options.ViewerID + dropDownListName + "ParentTable";
			this.Font.Name = "Arial";
			this.Font.Size = new FontUnit(12d, UnitType.Pixel);
			this.Style.Add("width", "100%");
			this.Attributes.Add("dropDownListName", dropDownListName);
			this.Attributes.Add("defaultEnabled", defaultEnabled.ToString());
			this.Attributes.Add("defaultIndexItem", defaultIndexItem.ToString());

			TableRow trMain = new TableRow();
			this.Rows.Add(trMain);

            //label
			TableCell tcCaption = new TableCell();
			tcCaption.Style.Add("padding", "3px 6px 3px 6px");
			tcCaption.Text = caption;

			trMain.Cells.Add(tcCaption);

            //dropDownListBox
			TableCell tc = new TableCell();
			tc.Style.Add("padding", "3px 6px 3px 6px");
			tc.Style.Add("text-align", "right");

			DropDownList ddl = new DropDownList();
			ddl.ID = options.ViewerID + dropDownListName;
			ddl.CssClass = "stiExportDropDownLists";
			ddl.Width = Unit.Pixel(this.width);

			// Length counts every element of the two-dimensional array, so halving it gives the
			// row count for two columns. The 2x2 key-length table has Length 4, which gives 2
			// items.
			for (int index = 0; index < items.Length / 2; index++)
			{
				ListItem li = new ListItem(items[index, 0], items[index, 1]);
				ddl.Items.Add(li);
			}

			tc.Controls.Add(ddl);
			trMain.Cells.Add(tc);

			//javascript
			StiJavascript jsAddControl = new StiJavascript();
			// The call carries the list's full ID and the type tag 'ExportDropDownList'.
			jsAddControl.Text = options.jsObject + "AddControl('" + ddl.ID + "', 'ExportDropDownList')";

			tc.Controls.Add(jsAddControl);
		}

        public StiExportDropDownList(StiMvcMobileViewerOptions options, string dropDownListName, string caption, int width, string[,] items, int defaultIndexItem, bool defaultEnabled)
		{
			this.options = options;
			this.caption = caption;
			this.dropDownListName = dropDownListName;
			this.width = width;
			this.items = items;

			this.defaultEnabled = defaultEnabled;
			this.defaultIndexItem = defaultIndexItem;

			// The children are built here, not later in the page life cycle, so the rows exist
			// right after construction.
			CreateChildControls();
		}
	}
}
