/*
 * Builds the viewer's toolbar as nested tables. A padded outer Panel holds one full-width table
 * with a single row: one cell for the main controls and, when the design or about button is shown
 * and alignment is not Center, a second cell for those two buttons. Main controls are appended to
 * buttonsRow and the design/about buttons to designRow, and both rows are kept in fields because
 * the Add helpers append to them after they are created. In right-to-left mode the cells and the
 * whole control sequence are reversed. A firstAdd flag puts separators only between groups that
 * add something.
 */
#region Using
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report.Mobile
{
	internal sealed class StiToolBar : Panel
	{
        /// <summary>
        /// Source of every Show flag, color and alignment setting read while building.
        /// </summary>
        private StiMobileViewer viewer;

        /// <summary>
        /// Filled by the Add helpers; both are null until CreateChildControls creates them, so no
        /// helper may run before that.
        /// </summary>
        private TableRow buttonsRow;
        private TableRow designRow;

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            #region MainTable

            Panel panelPadding = new Panel();
            panelPadding.Style.Add("padding", "5px");
            this.Controls.Add(panelPadding);

            Table tableMain = new Table();
            panelPadding.Controls.Add(tableMain);

            // Without a custom back color the look comes from a CSS class. With one, rounded
            // corners and a shadow are set inline, with -moz and -webkit variants for older
            // browsers, and the border color matches the background.
            if (viewer.ToolBarBackColor == Color.Empty)
            {
                tableMain.CssClass = "stiToolBarInnerContent";
            }
            else
            {
                tableMain.Style.Add("-moz-border-radius", "5px");
                tableMain.Style.Add("-webkit-border-radius", "5px");
                tableMain.Style.Add("border-radius", "5px");
                tableMain.Style.Add("border-collapse", "separate");
                tableMain.Style.Add("-moz-box-shadow", "0px 0px 4px rgba(0,0,0,0.5)");
                tableMain.Style.Add("-webkit-box-shadow", "0px 0px 5px rgba(0,0,0,0.6)");
                tableMain.Style.Add("box-shadow", "0 0 5px rgba(0,0,0,0.6)");
                tableMain.BackColor = viewer.ToolBarBackColor;
                tableMain.BorderColor = viewer.ToolBarBackColor;
            }

            // The font color is set only when one is given; otherwise the table inherits it.
            if (viewer.ToolbarFontColor != Color.Empty)
            {
                tableMain.ForeColor = viewer.ToolbarFontColor;
            }

            tableMain.Width = Unit.Percentage(100);
            tableMain.ID = "ToolBarTable";
            tableMain.CellSpacing = 0;
            // These styles and attributes block text selection across browser engines, including
            // the unselectable and onselectstart forms for older Internet Explorer.
            tableMain.Style["-moz-user-select"] = "none";
            tableMain.Style["border-collapse"] = "separate";
            tableMain.Style["-khtml-user-select"] = "none";
            tableMain.Style["-webkit-user-select"] = "none";
            tableMain.Attributes["unselectable"] = "on";
            tableMain.Attributes["onselectstart"] = "return false;";

            TableRow row = new TableRow();
            tableMain.Rows.Add(row);

            TableCell cellFirst = new TableCell();
            TableCell cellSecond = new TableCell();

            // The second cell exists only when the design or about button is shown and alignment
            // is not Center, because under Center those buttons go into buttonsRow instead. In
            // right-to-left mode it comes before the main cell.
            if (viewer.RightToLeft)
            {
                if (viewer.ShowDesignButton || viewer.ShowAboutButton)
                    if (viewer.ToolbarAlignment != StiContentAlignment.Center)
                        row.Cells.Add(cellSecond);
 
                row.Cells.Add(cellFirst);
            }
            else
            {
                row.Cells.Add(cellFirst);

                if (viewer.ShowDesignButton || viewer.ShowAboutButton)
                    if (viewer.ToolbarAlignment != StiContentAlignment.Center)
                        row.Cells.Add(cellSecond);
            }

            cellFirst.BorderWidth = Unit.Pixel(0);
            // The main cell is given 100% width, while the second cell gets no width of its own.
            cellFirst.Width = Unit.Percentage(100);
            cellFirst.Style[HtmlTextWriterStyle.Padding] = "0px";

            cellSecond.BorderWidth = Unit.Pixel(0);
            cellSecond.Style[HtmlTextWriterStyle.Padding] = "0px";
            #endregion

			#region InnerTable
			Table tableInner = new Table();
			tableInner.CellPadding = 0;
			tableInner.CellSpacing = 0;
			tableInner.Height = Unit.Pixel(32);
			tableInner.Style[HtmlTextWriterStyle.BorderWidth] = "0px";
            // Default follows the reading direction: right in right-to-left mode, left otherwise.
            // Any other value is written lowercased, e.g. Center gives align="center".
            if (viewer.ToolbarAlignment == StiContentAlignment.Default)
            {
                if (viewer.RightToLeft) tableInner.Attributes["align"] = "right";
                else tableInner.Attributes["align"] = "left";
            }
            else tableInner.Attributes["align"] = viewer.ToolbarAlignment.ToString().ToLower();

			this.buttonsRow = new TableRow();
			tableInner.Rows.Add(this.buttonsRow);
			tableInner.ID = "ToolBarInnerTable";

			cellFirst.Controls.Add(tableInner); 
			cellFirst.ID = "ToolBarInnerCell";
			#endregion

            #region Design
            Table tableDesign = new Table();
            tableDesign.CellPadding = 0;
            tableDesign.CellSpacing = 0;
            tableDesign.Height = Unit.Pixel(32);
            tableDesign.Style[HtmlTextWriterStyle.BorderWidth] = "0px";

            this.designRow = new TableRow();
            tableDesign.Rows.Add(this.designRow);

            cellSecond.Controls.Add(tableDesign);
            #endregion

            #region Add Controls
            // True until some control is placed in buttonsRow. A group adds a separator only when
            // this is already false, so the row never starts with one.
            bool firstAdd = true;
            if (viewer.RightToLeft)
            {
                // In right-to-left mode, a shown design button under Center or Default alignment
                // clears firstAdd, so the first non-empty group that follows opens with a
                // separator.
                if (viewer.ShowDesignButton)
                    if (viewer.ToolbarAlignment == StiContentAlignment.Center || viewer.ToolbarAlignment == StiContentAlignment.Default)
                        firstAdd = false;

                this.AddDesignButton();
                // The separator between design and about always goes into designRow, whichever row
                // the two buttons land in.
                if (viewer.ShowDesignButton && viewer.ShowAboutButton) this.AddSeparator(this.designRow);
                this.AddAboutButton();

                if (viewer.ShowViewMode || viewer.ShowZoom)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }
                
                // View mode and zoom come before page navigation here, the reverse of the
                // left-to-right order below.
                this.AddViewModeButton();
                this.AddZoomButton();

                if (viewer.ShowFirstButton || viewer.ShowPrevButton || viewer.ShowNextButton || viewer.ShowLastButton || viewer.ShowCurrentPage)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                // Page controls are added last-to-first, so the whole navigation group is mirrored
                // for right-to-left reading.
                this.AddLastPageButton();
                this.AddNextPageButton();
                this.AddCurrentPageControl();
                this.AddPrevPageButton();
                this.AddFirstPageButton();


                if (viewer.ShowParametersButton || viewer.ShowBookmarksButton)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                this.AddParametersButton();
                this.AddBookmarksButton();

                if (viewer.ShowSave || viewer.ShowPrintButton)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                // Save and print close the row in right-to-left mode, reversing their place at the
                // start in left-to-right mode.
                this.AddSaveButton();
                this.AddPrintButton();
            }
            else
            {
                // In left-to-right mode print and save form the first group, so each only clears
                // firstAdd and never gets a separator before it.
                if (viewer.ShowPrintButton)
                    firstAdd = false;

                this.AddPrintButton();

                if (viewer.ShowSave)
                    firstAdd = false;

                this.AddSaveButton();

                if (viewer.ShowBookmarksButton || viewer.ShowParametersButton)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                this.AddBookmarksButton();
                this.AddParametersButton();

                if (viewer.ShowFirstButton || viewer.ShowPrevButton || viewer.ShowNextButton || viewer.ShowLastButton || viewer.ShowCurrentPage)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                this.AddFirstPageButton();
                this.AddPrevPageButton();
                this.AddCurrentPageControl();
                this.AddNextPageButton();
                this.AddLastPageButton();

                if (viewer.ShowViewMode || viewer.ShowZoom)
                {
                    if (!firstAdd) this.AddSeparator();
                    firstAdd = false;
                }

                this.AddZoomButton();
                this.AddViewModeButton();

                // Only Center or Right alignment puts a separator before the about/design buttons;
                // any other alignment adds none.
                if (viewer.ShowDesignButton)
                    if (viewer.ToolbarAlignment == StiContentAlignment.Center || viewer.ToolbarAlignment == StiContentAlignment.Right)
                    {
                        if (!firstAdd) this.AddSeparator();
                        firstAdd = false;
                    }

                this.AddAboutButton();
                if (viewer.ShowDesignButton && viewer.ShowAboutButton) this.AddSeparator(this.designRow);
                this.AddDesignButton();
            }

            #endregion    
		}

        /// <summary>
        /// Appends to buttonsRow, for all main controls and group separators.
        /// </summary>
        private void AddControl(WebControl control)
        {
            this.AddControl(control, this.buttonsRow);
        }

        /// <summary>
        /// Wraps the control in a new cell with zero border and padding, so spacing comes only from
        /// the control's own styling.
        /// </summary>
        private void AddControl(WebControl control, TableRow row)
        {
            TableCell commonCell = new TableCell();
            commonCell.BorderWidth = Unit.Pixel(0);
            commonCell.Style[HtmlTextWriterStyle.Padding] = "0px";
            row.Cells.Add(commonCell);

            commonCell.Controls.Add(control);
        }

        /// <summary>
        /// Puts the separator into the given row; the overload without a row sends the same kind of
        /// panel through AddControl into buttonsRow.
        /// </summary>
        private void AddSeparator(TableRow row)
        {
            Panel separator = new Panel();
            separator.CssClass = "stiToolBarSeparator";

            TableCell commonCell = new TableCell();
            commonCell.BorderWidth = Unit.Pixel(0);
            commonCell.Style[HtmlTextWriterStyle.Padding] = "0px";
            row.Cells.Add(commonCell);

            commonCell.Controls.Add(separator);
        }

        private void AddSeparator()
        {
            Panel separator = new Panel();
            separator.CssClass = "stiToolBarSeparator";

            this.AddControl(separator);
        }

		/// <summary>
		/// Each Add helper checks its own Show flag, so CreateChildControls can call all of them
		/// unconditionally, and a hidden button adds no cell.
		/// </summary>
		private void AddPrintButton()
		{
            if (viewer.ShowPrintButton)
            {
                this.AddControl(new StiButton(this.viewer, "Print", "Print", StiLocalization.Get("A_WebViewer", "PrintReport"), "", ""));
            }
		}
	
		private void AddSaveButton()
		{
			if (viewer.ShowSave)
            {
                this.AddControl(new StiButton(this.viewer, "Save", "Save", StiLocalization.Get("A_WebViewer", "SaveReport"), "", ""));
            }
		}

		private void AddBookmarksButton()
		{
            if (viewer.ShowBookmarksButton)
            {
                // Bookmarks and parameters pass an empty fourth argument and their localized text
                // as the fifth, as the page buttons do.
                this.AddControl(new StiButton(this.viewer, "Bookmarks", "Bookmarks", "", StiLocalization.Get("FormViewer", "Bookmarks"), ""));
            }
		}
	
		private void AddParametersButton()
		{
			if (viewer.ShowParametersButton)
            {
                this.AddControl(new StiButton(this.viewer, "Parameters", "Parameters", "", StiLocalization.Get("FormViewer", "Parameters"), ""));
            }
		}

		private void AddFirstPageButton()
		{
			if (viewer.ShowFirstButton)
            {
                // In right-to-left mode the second argument is swapped with that of the opposite
                // page button, while the first argument and the localized text stay the same.
                this.AddControl(new StiButton(this.viewer, "FirstPage", viewer.RightToLeft ? "LastPage" : "FirstPage", "", StiLocalization.Get("A_WebViewer", "FirstPage"), ""));
            }
		}

		private void AddPrevPageButton()
		{
            if (viewer.ShowPrevButton)
            {
                this.AddControl(new StiButton(this.viewer, "PrevPage", viewer.RightToLeft ? "NextPage" : "PrevPage", "", StiLocalization.Get("A_WebViewer", "PreviousPage"), ""));
            }
		}

        private void AddCurrentPageControl()
        {
            if (viewer.ShowCurrentPage)
            {
                // The current-page control is a StiPageControl, not a StiButton, but it is wrapped
                // in its cell the same way.
                this.AddControl(new StiPageControl(this.viewer));
            }
        }

        private void AddNextPageButton()
        {
            if (viewer.ShowNextButton)
            {
                this.AddControl(new StiButton(this.viewer, "NextPage", viewer.RightToLeft ? "PrevPage" : "NextPage", "", StiLocalization.Get("A_WebViewer", "NextPage"), ""));
            }
        }

        private void AddLastPageButton()
        {
            if (viewer.ShowLastButton)
            {
                this.AddControl(new StiButton(this.viewer, "LastPage", viewer.RightToLeft ? "FirstPage" : "LastPage", "", StiLocalization.Get("A_WebViewer", "LastPage"), ""));
            }
        }

        private void AddZoomButton()
        {
            if (viewer.ShowZoom)
            {
                // Starts labelled with a fixed 100%, not read from the viewer.
                this.AddControl(new StiButton(this.viewer, "Zoom", "Zoom", "100%", "", ""));
            }
        }

        private void AddViewModeButton()
        {
            if (viewer.ShowViewMode)
            {
                // Starts with the one-page label and carries both localized labels as OnePage and
                // WholeReport attributes on the rendered element.
                StiButton viewModeButton = new StiButton(this.viewer, "ViewMode", "ViewMode", StiLocalization.Get("A_WebViewer", "OnePage"), "", "");
                viewModeButton.Attributes["OnePage"] = StiLocalization.Get("A_WebViewer", "OnePage");
                viewModeButton.Attributes["WholeReport"] = StiLocalization.Get("A_WebViewer", "WholeReport");
                this.AddControl(viewModeButton);
            }
		}

        private void AddDesignButton()
        {
            if (viewer.ShowDesignButton)
            {
                StiButton buttonDesign = new StiButton(this.viewer, "Design", "Design", StiLocalization.Get("Buttons", "Design"), "", "");
                // Under Center alignment the button joins buttonsRow, because the second cell that
                // holds designRow is not added to the table in that case.
                if (viewer.ToolbarAlignment == StiContentAlignment.Center) this.AddControl(buttonDesign);
                else this.AddControl(buttonDesign, this.designRow);
            }
        }

        private void AddAboutButton()
        {
            if (viewer.ShowAboutButton)
            {
                // Removes every "&" and "..." from the localized menu text, e.g. "&About..."
                // becomes "About".
                StiButton buttonDesign = new StiButton(this.viewer, "About", "AboutIcon", "", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", "").Replace("...", ""), "");
                if (viewer.ToolbarAlignment == StiContentAlignment.Center) this.AddControl(buttonDesign);
                else this.AddControl(buttonDesign, this.designRow);
            }
		}

		/// <summary>
		/// Fixes the panel ID to "ToolBar", so only one toolbar fits per naming container without
		/// an ID clash; the children come later, in CreateChildControls.
		/// </summary>
		public StiToolBar(StiMobileViewer viewer)
		{
			this.viewer = viewer;
			this.ID = "ToolBar";
			this.CssClass = "stiToolBar";
		}
	}
}
