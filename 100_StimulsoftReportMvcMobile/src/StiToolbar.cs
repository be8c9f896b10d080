/*
 * Builds the viewer toolbar: a padded panel wrapping a full-width table whose row has a main cell
 * for the navigation and action buttons and, when needed, a second cell for the Design and About
 * buttons. Which buttons appear, their order and their separators all follow the options. The
 * right-to-left branch adds the groups in the reverse order of the left-to-right branch. The
 * constructor sets only the ID, CSS class and height; the whole tree is built in Render. The Add*
 * helpers append to buttonsRow and designRow, so they only work after CreateChildControls has
 * created those rows.
 */
using System;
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
	internal class StiToolbar : Panel
	{
		private StiMvcMobileViewerOptions options;
		/// <summary>
		/// The row of the aligned main table. AddControl(WebControl) and AddSeparator() append to
		/// this row, one cell per call.
		/// </summary>
		private TableRow buttonsRow;
		/// <summary>
		/// The row of the separate table in cell2. Design and About go here unless the alignment is
		/// Center, and so does the separator between them.
		/// </summary>
		private TableRow designRow;

		/// <summary>
		/// The tree is built at render time, so it reflects the options as they stand when the page
		/// renders.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			CreateChildControls();

			base.Render(writer);
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			
			Panel panelContent = new Panel();
			this.Controls.Add(panelContent);

			Table tableContent = new Table();
			panelContent.Controls.Add(tableContent);

			// The 5px padding leaves room around the table for the shadow. Under Office2013 the
			// padding is still added but the shadow is not.
			if (options.ToolbarShadowVisible)
			{
				panelContent.Style.Add("padding", "5px");
				if (options.Theme != StiTheme.Office2013) 
				{
					tableContent.Style.Add("-moz-box-shadow", "0px 0px 4px rgba(0,0,0,0.5)");
					tableContent.Style.Add("-webkit-box-shadow", "0px 0px 5px rgba(0,0,0,0.6)");
					tableContent.Style.Add("box-shadow", "0 0 5px rgba(0,0,0,0.6)");
				}
			}
			// Color.Empty means no custom background: the table then uses the theme's CSS class
			// and, unless the theme is Office2013, a themed image. A custom color fills both the
			// background and the border.
			if (options.ToolbarBackgroundColor == System.Drawing.Color.Empty)
			{
				tableContent.CssClass = "stiToolBarInnerContent";
				if (options.Theme != StiTheme.Office2013)
				{
					tableContent.Style.Add("background", "url(" + StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}.ToolBar.png", options.Theme.ToString())) + ")");
				}
			}
			else
			{
				tableContent.BackColor = options.ToolbarBackgroundColor;
				tableContent.BorderColor = options.ToolbarBackgroundColor;
			}

			if (options.ToolbarFontColor != System.Drawing.Color.Empty)
				tableContent.ForeColor = options.ToolbarFontColor;
			
			tableContent.Width = Unit.Percentage(100);
			tableContent.ID = this.ID + "Table";
			tableContent.CellSpacing = 0;
			// Together with the attributes below, these styles stop the user from selecting
			// toolbar text in each engine.
			tableContent.Style["-moz-user-select"] = "none";
			tableContent.Style["border-collapse"] = "separate";
			tableContent.Style["-khtml-user-select"] = "none";
			tableContent.Style["-webkit-user-select"] = "none";
			tableContent.Attributes["unselectable"] = "on";
			tableContent.Attributes["onselectstart"] = "return false;";

			TableRow contentRow = new TableRow();
			tableContent.Rows.Add(contentRow);

			TableCell cell1 = new TableCell();
			TableCell cell2 = new TableCell();

			// cell2 is added only when Design or About is shown and the alignment is not Center;
			// with Center alignment those buttons go into buttonsRow instead. In right-to-left
			// mode cell2 comes before cell1 in the row.
			if (options.RightToLeft)
			{
				if ((options.ShowButtonDesign || options.ShowButtonAbout) && (options.ToolbarAlignment != StiContentAlignment.Center))
				{
					contentRow.Cells.Add(cell2);
				}
				contentRow.Cells.Add(cell1);
			}
			else
			{
				contentRow.Cells.Add(cell1);
				if ((options.ShowButtonDesign || options.ShowButtonAbout) && (options.ToolbarAlignment != StiContentAlignment.Center))
				{
					contentRow.Cells.Add(cell2);
				}
			}

			cell1.BorderWidth = Unit.Pixel(0);
			// cell1 takes 100% width, which pushes cell2, when present, to the end of the row.
			cell1.Width = Unit.Percentage(100);
			cell1.Style[HtmlTextWriterStyle.Padding] = "0px";
			cell2.BorderWidth = Unit.Pixel(0);
			cell2.Style[HtmlTextWriterStyle.Padding] = "0px";

			#region Create MainTable
			Table mainTable = new Table();
			mainTable.CellPadding = 0;
			mainTable.CellSpacing = 0;
			mainTable.Height = Unit.Pixel(32);
			mainTable.Style[HtmlTextWriterStyle.BorderWidth] = "0px";
			// Default alignment follows the text direction; any other value is written as its
			// lowercased enum name, so Center becomes "center".
			if (options.ToolbarAlignment == StiContentAlignment.Default)
			{
				if (options.RightToLeft)
					mainTable.Attributes["align"] = "right";
				else
					mainTable.Attributes["align"] = "left";
			}
			else
			{
				mainTable.Attributes["align"] = options.ToolbarAlignment.ToString().ToLower();
			}

			this.buttonsRow = new TableRow();
			mainTable.Rows.Add(this.buttonsRow);

			mainTable.ID = this.ID + "InnerTable";
			cell1.Controls.Add(mainTable);
			cell1.ID = this.ID + "InnerCell";
			#endregion

			#region Add DesignTable
			Table designTable = new Table();
			designTable.CellPadding = 0;
			designTable.CellSpacing = 0;
			designTable.Height = Unit.Pixel(32);
			designTable.Style[HtmlTextWriterStyle.BorderWidth] = "0px";

			this.designRow = new TableRow();
			designTable.Rows.Add(this.designRow);

			cell2.Controls.Add(designTable);
			#endregion

			// Tracks whether anything precedes the next group in buttonsRow. A separator is added
			// before a group only when this is false, so the row never starts with a separator.
			bool firstInLine = true;

			#region RightToleft
			if (options.RightToLeft)
			{
				//Add Design and About Button
				if (options.ShowButtonDesign && (options.ToolbarAlignment == StiContentAlignment.Center || options.ToolbarAlignment == StiContentAlignment.Left))
				{
					firstInLine = false;
				}

				//Design button
				AddDesignButton();

				// The separator between Design and About always goes into designRow, whichever row
				// the two buttons land in.
				if (options.ShowButtonDesign && options.ShowButtonAbout)
					AddSeparator(this.designRow);

				//About button
				AddAboutButton();

				if (options.ShowButtonViewMode || options.ShowButtonZoom)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				//Change View Mode
				AddViewModeButton();

				//Zoom
				AddZoomButton();

				// The page group counts as present if any one of the five navigation items is
				// shown.
				if (options.ShowButtonFirstPage || options.ShowButtonPrevPage || options.ShowButtonNextPage || options.ShowButtonLastPage || options.ShowCurrentPageControl)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				//Last page
				AddLastPageButton();

				//Next page
				AddNextPageButton();

				//Page control
				AddCurrentPageControl();

				//Prev page
				AddPrevPageButton();

				//First page
				AddFirstPageButton();

				if (options.ShowButtonParameters || options.ShowButtonBookmarks)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				//Parameters
				AddParametersButton();

				//Bookmarks
				AddBookmarksButton();

				if (options.ShowButtonSave || options.ShowButtonPrint)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				//Save
				AddSaveButton();

				//Print
				AddPrintButton();
			}
			#endregion

			#region LeftToRight
			else
			{
				//Print
				if (options.ShowButtonPrint) firstInLine = false;
				// Print and Save have no separator between them; either one marks the line as
				// started. Example: with only Print and Zoom on, Print clears firstInLine, the
				// bookmark and page groups are skipped, and Zoom gets a separator, giving Print |
				// Zoom.
				AddPrintButton();

				//Save
				if (options.ShowButtonSave) firstInLine = false;
				AddSaveButton();

				//Bookmarks/Parameters
				if (options.ShowButtonBookmarks || options.ShowButtonParameters)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				AddBookmarksButton();
				AddParametersButton();

				//First, Prev page, Current page, Next page, Last Page
				if (options.ShowButtonFirstPage || options.ShowButtonPrevPage || options.ShowButtonNextPage || options.ShowButtonLastPage || options.ShowCurrentPageControl)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				AddFirstPageButton();
				AddPrevPageButton();
				AddCurrentPageControl();
				AddNextPageButton();
				AddLastPageButton();

				if (options.ShowButtonViewMode || options.ShowButtonZoom)
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}

				//Zoom/ViewMode
				AddZoomButton();
				AddViewModeButton();

				//Design/About
				if (options.ShowButtonDesign && 
					(options.ToolbarAlignment == StiContentAlignment.Center || options.ToolbarAlignment == StiContentAlignment.Right))
				{
					if (!firstInLine) AddSeparator();
					firstInLine = false;
				}
				AddAboutButton();
				if (options.ShowButtonDesign && options.ShowButtonAbout)
					AddSeparator(this.designRow);
				AddDesignButton();
			}
			#endregion

			#region executeScript
			StiJavascript javaScript = new StiJavascript();
			// Registers the outer panel's ID with the client object named "js" plus ViewerID.
			javaScript.Text = "js" + this.options.ViewerID + ".AddControl('" + this.ID + "', 'ToolBar')";
			this.Controls.Add(javaScript);
			#endregion
		}

		private void AddControl(WebControl control)
		{
			AddControl(control, this.buttonsRow);
		}

		/// <summary>
		/// Each control gets its own borderless, unpadded cell, so cells appear in the order of the
		/// calls.
		/// </summary>
		private void AddControl(WebControl control, TableRow row)
		{
			TableCell cell = new TableCell();
			cell.BorderWidth = Unit.Pixel(0);
			cell.Style[HtmlTextWriterStyle.Padding] = "0px";
			row.Cells.Add(cell);
			cell.Controls.Add(control);
		}

		/// <summary>
		/// Builds the same separator as AddSeparator() but puts it into the given row. Office2013
		/// gets only the CSS class; other themes also get the image
		/// "Viewer.{Theme}.ToolBarSeparator.png".
		/// </summary>
		private void AddSeparator(TableRow row)
		{
			Panel separator = new Panel();
			separator.CssClass = "stiToolBarSeparator";
			if (options.Theme != StiTheme.Office2013)
			{
				separator.Style.Add("background", "url(" + StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}.ToolBarSeparator.png", options.Theme.ToString())) + ")");
			}
			TableCell cell = new TableCell();
			cell.BorderWidth = Unit.Pixel(0);
			cell.Style[HtmlTextWriterStyle.Padding] = "0px";
			row.Cells.Add(cell);
			cell.Controls.Add(separator);
		}

		private void AddSeparator()
		{
            Panel separator = new Panel();
            separator.CssClass = "stiToolBarSeparator";
            if (options.Theme != StiTheme.Office2013)
            {
                separator.Style.Add("background", "url(" + StiMvcHelper.GetImageResourceUrl(string.Format("Viewer.{0}.ToolBarSeparator.png", options.Theme.ToString())) + ")");
            }

            AddControl(separator);
		}

		private void AddPrintButton()
		{
			// The help argument joins the localized help text and a relative manual path with a
			// semicolon.
			if (options.ShowButtonPrint)
				AddControl(new StiButton(options, "Print", "Print", StiLocalization.Get("A_WebViewer", "PrintReport"),
					StiLocalization.Get("HelpViewer", "Print") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddSaveButton()
		{
			if (options.ShowButtonSave)
				AddControl(new StiButton(options, "Save", "Save", StiLocalization.Get("A_WebViewer", "SaveReport"),
					StiLocalization.Get("HelpViewer", "Save") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddBookmarksButton()
		{
			if (options.ShowButtonBookmarks)
				AddControl(new StiButton(options, "Bookmarks", "Bookmarks", "",
					StiLocalization.Get("HelpViewer", "Bookmarks") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddParametersButton()
		{
            if (options.ShowButtonParameters)
				AddControl(new StiButton(options, "Parameters", "Parameters", "",
					StiLocalization.Get("HelpViewer", "Parameters") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddFirstPageButton()
		{
            if (options.ShowButtonFirstPage)
				AddControl(new StiButton(options, "FirstPage", options.RightToLeft ? "LastPage" : "FirstPage", "",
					StiLocalization.Get("HelpViewer", "PageFirst") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddPrevPageButton()
		{
			if (options.ShowButtonPrevPage)
				AddControl(new StiButton(options, "PrevPage", options.RightToLeft ? "NextPage" : "PrevPage", "",
					StiLocalization.Get("HelpViewer", "PagePrevious") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

        private void AddCurrentPageControl()
        {
            // Adds a new StiPageControl, which builds its own rows when it renders.
            if (options.ShowCurrentPageControl) AddControl(new StiPageControl(options));
        }

		private void AddNextPageButton()
		{
			if (options.ShowButtonNextPage)
				AddControl(new StiButton(options, "NextPage", options.RightToLeft ? "PrevPage" : "NextPage", "",
					StiLocalization.Get("HelpViewer", "PageNext") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddLastPageButton()
		{
			if (options.ShowButtonLastPage)
				AddControl(new StiButton(options, "LastPage", options.RightToLeft ? "FirstPage" : "LastPage", "",
					StiLocalization.Get("HelpViewer", "PageLast") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddZoomButton()
		{
			// "100%" is the button's initial text.
			if (options.ShowButtonZoom)
				AddControl(new StiButton(options, "Zoom", "Zoom", "100%",
					StiLocalization.Get("FormViewer", "Zoom") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", ""));
		}

		private void AddViewModeButton()
		{
            if (options.ShowButtonViewMode)
            {
                //Change view mode    
                StiButton buttonViewMode = new StiButton(options, "ViewMode", "ViewMode",
                    StiLocalization.Get("A_WebViewer", "OnePage"),
                    StiLocalization.Get("FormViewer", "ViewMode") + ";user-manual/index.html?viewing_reports_basic_toolbar_of_report_viewer.htm", "");

                // Both captions are stored on the button, so the client can switch its text
                // between the two view modes.
                buttonViewMode.Attributes["OnePage"] = StiLocalization.Get("A_WebViewer", "OnePage");
                buttonViewMode.Attributes["WholeReport"] = StiLocalization.Get("A_WebViewer", "WholeReport");
                AddControl(buttonViewMode);
            }
		}

		private void AddDesignButton()
		{
            if (options.ShowButtonDesign)
            {
                StiButton buttonDesign = new StiButton(options, "Design", "Design",
                    StiLocalization.Get("Buttons", "Design"), "", "");

                // With Center alignment the button joins the main row, since cell2 is not created
                // in that case; otherwise it goes into designRow.
                if (options.ToolbarAlignment == StiContentAlignment.Center)
                {
                    AddControl(buttonDesign);
                }
                else
                {
                    AddControl(buttonDesign, this.designRow);
                }
            }
		}

		private void AddAboutButton()
		{
            if (options.ShowButtonAbout)
            {
                StiButton buttonAbout = new StiButton(options, "About", "AboutIcon", "",
                    StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", ""), "");

				if (options.ToolbarAlignment == StiContentAlignment.Center)
				{
                    AddControl(buttonAbout);
				}
				else
				{
                    AddControl(buttonAbout, this.designRow);
				}
			}
		}

		public StiToolbar(StiMvcMobileViewerOptions options)
		{
			this.options = options;
			this.ID = options.ViewerID + "Toolbar";
			this.CssClass = "stiToolBar";
            // With the shadow on, the content panel's 5px padding on each side adds 10px, so 58
            // becomes 68.
            this.Height = options.ToolbarShadowVisible ? Unit.Pixel(68) : Unit.Pixel(58);
		}
	}
}
