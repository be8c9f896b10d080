/*
 * Builds the HTML for a report viewer's toolbar as a tree of Web Forms tables and registers it
 * with the client-side viewer script. The constructor stores the viewer options and derives the
 * control ID. Rendering rebuilds the child controls, which lay out an outer one-row table and fill
 * a buttons row with groups of buttons chosen by the options' Show flags. Groups are split by
 * separators, and the order is reversed for right-to-left layouts. The design button goes either
 * into the buttons row or into a separate row in its own cell.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Mvc.Controls
{
    /// <summary>
    /// A panel whose children are rebuilt from the viewer options each time it renders.
    /// </summary>
    internal class StiToolbar : Panel
    {
        /// <summary>
        /// Set by the constructor and read by every builder method, so it must be non-null before
        /// rendering.
        /// </summary>
        private StiMvcViewerOptions options;
        
        /// <summary>
        /// Row of the toolbar table that holds the button cells; assigned in CreateChildControls
        /// before any button is added, because AddControl writes into it.
        /// </summary>
        private TableRow buttonsRow;
        /// <summary>
        /// Row of the separate design table; the design button lands here unless the toolbar
        /// alignment is Center.
        /// </summary>
        private TableRow designRow;

        /// <summary>
        /// Builds the children right before the base panel writes them, so the markup reflects the
        /// options at render time.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            this.CreateChildControls();
            base.Render(writer);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The wrapper panel adds a 3px bottom padding under the toolbar table.
            Panel panel = new Panel();
            this.Controls.Add(panel);

            Table maintable = new Table();
            panel.Controls.Add(maintable);
            panel.Style.Add("padding", "0 0 3px 0");
            
            maintable.Width = Unit.Percentage(100);
            // The table ID is the toolbar ID plus "Table", so it follows the viewer ID set in the
            // constructor.
            maintable.ID = this.ID + "Table";
            maintable.CssClass = "stiToolBar";
            maintable.BorderWidth = Unit.Pixel(0);
            maintable.CellSpacing = 0;
            maintable.Style["border"] = "0px";
            // These vendor styles and the unselectable/onselectstart attributes stop the browser
            // from selecting toolbar text while buttons are clicked.
            maintable.Style["-moz-user-select"] = "-moz-none";
            maintable.Style["-khtml-user-select"] = "none";
            maintable.Style["-webkit-user-select"] = "none";
            maintable.Attributes["unselectable"] = "on";
            maintable.Attributes["onselectstart"] = "return false;";

            TableRow row = new TableRow();
            maintable.Rows.Add(row);

            TableCell cellLeft = new TableCell();
            TableCell cellMiddle = new TableCell();
            TableCell cellRight = new TableCell();
            TableCell cellArrow = new TableCell();

            row.Cells.Add(cellLeft);
            // Outer row order is left cap, then middle and optional design cell (swapped for
            // right-to-left), then the right cap. The design cell exists only when the design
            // button is shown and alignment is not Center, which matches where AddDesignButton
            // puts it.
            if (options.RightToLeft)
            {                
                if (options.ShowButtonDesign && options.ToolbarAlignment != StiContentAlignment.Center) row.Cells.Add(cellRight);
                row.Cells.Add(cellMiddle);
            }
            else
            {
                row.Cells.Add(cellMiddle);
                if (options.ShowButtonDesign && options.ToolbarAlignment != StiContentAlignment.Center) row.Cells.Add(cellRight);
            }
            row.Cells.Add(cellArrow);

            cellLeft.CssClass = "stiToolbarLeft";
            cellLeft.BorderWidth = Unit.Pixel(0);
            cellLeft.Style[HtmlTextWriterStyle.Padding] = "0px 1px 0px 1px";
            cellLeft.Style[HtmlTextWriterStyle.BackgroundColor] = StiMvcHelper.GetHtmlColor(options.ToolbarBackgroundColor);

            cellMiddle.CssClass = "stiToolbarMiddle";
            cellMiddle.BorderWidth = Unit.Pixel(0);
            // The middle cell takes all spare width, so the caps and design cell shrink to their
            // content.
            cellMiddle.Width = Unit.Percentage(100);
            cellMiddle.Style[HtmlTextWriterStyle.Padding] = "0px";
            cellMiddle.Style[HtmlTextWriterStyle.BackgroundColor] = StiMvcHelper.GetHtmlColor(options.ToolbarBackgroundColor);

            // The design cell reuses the middle-cell CSS class.
            cellRight.CssClass = "stiToolbarMiddle";
            cellRight.BorderWidth = Unit.Pixel(0);
            cellRight.Style[HtmlTextWriterStyle.Padding] = "0px";
            cellRight.Style[HtmlTextWriterStyle.BackgroundColor] = StiMvcHelper.GetHtmlColor(options.ToolbarBackgroundColor);

            cellArrow.CssClass = "stiToolbarRight";
            cellArrow.BorderWidth = Unit.Pixel(0);
            cellArrow.Style[HtmlTextWriterStyle.Padding] = "0px 1px 0px 1px";
            cellArrow.Style[HtmlTextWriterStyle.BackgroundColor] = StiMvcHelper.GetHtmlColor(options.ToolbarBackgroundColor);


            Table toolbar = new Table();
            toolbar.CellPadding = 0;
            toolbar.CellSpacing = 0;
            toolbar.Height = Unit.Pixel(32);
            toolbar.Style[HtmlTextWriterStyle.BorderWidth] = "0px";            
            
            // Default alignment follows text direction: "right" for right-to-left, otherwise
            // "left". Any other value uses the lowercased enum name, e.g. Center gives "center".
            if (options.ToolbarAlignment == StiContentAlignment.Default)
            {
                if (options.RightToLeft)
                    toolbar.Attributes["align"] = "right";
                else
                    toolbar.Attributes["align"] = "left";
            }
            else
                toolbar.Attributes["align"] = options.ToolbarAlignment.ToString().ToLower();

            buttonsRow = new TableRow();
            toolbar.Rows.Add(buttonsRow);
            cellMiddle.Controls.Add(toolbar);

            Table designtoolbar = new Table();
            designtoolbar.CellPadding = 0;
            designtoolbar.CellSpacing = 0;
            designtoolbar.Height = Unit.Pixel(32);
            designtoolbar.Style[HtmlTextWriterStyle.BorderWidth] = "0px";
            
            designRow = new TableRow();
            designtoolbar.Rows.Add(designRow);
            cellRight.Controls.Add(designtoolbar);

            // True until something has been placed in the row. Each group that has at least one
            // visible item adds a separator first, unless it is the first group, so separators
            // fall only between visible groups.
            var firstButton = true;
            if (options.RightToLeft)
            {
                // With the design button shown and alignment Center or Default, the flag is
                // cleared before AddDesignButton, so the next visible group is preceded by a
                // separator.
                if (options.ShowButtonDesign && (options.ToolbarAlignment == StiContentAlignment.Center || options.ToolbarAlignment == StiContentAlignment.Default))
                    firstButton = false;                

                AddDesignButton();
                if (options.ShowButtonViewMode || options.ShowButtonZoom)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }             
                AddViewModeButton();
                AddZoomButton();

                if (options.ShowButtonFirstPage || 
                        options.ShowButtonPreviousPage || 
                        options.ShowButtonNextPage || 
                        options.ShowButtonLastPage || 
                        options.ShowCurrentPageControl)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                // Navigation items are added in reverse, last to first, so they read correctly
                // from right to left.
                AddLastPageButton();
                AddNextPageButton();
                AddCurrentPageControl();
                AddPrevPageButton();
                AddFirstPageButton();

                if (options.ShowButtonParameters || options.ShowButtonBookmarks)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddParametersButton();
                AddBookmarksButton();
                
                if (options.ShowButtonSave || options.ShowButtonSendEmail || options.ShowButtonPrint)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddSendEmailButton();
                AddSaveButton();
                AddPrintButton();
            }
            else
            {
                // Print, save and email form the first group in left-to-right mode; showing any of
                // them clears the flag. Example: with only Print and Zoom shown, print clears the
                // flag, the bookmarks and navigation groups add nothing, and the zoom group adds a
                // separator, giving "print | zoom".
                if (options.ShowButtonPrint) firstButton = false;
                AddPrintButton();
                if (options.ShowButtonSave || options.ShowButtonSendEmail) firstButton = false;
                AddSaveButton(); 
                AddSendEmailButton();

                if (options.ShowButtonBookmarks || options.ShowButtonParameters)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddBookmarksButton();
                AddParametersButton();

                if (options.ShowButtonFirstPage ||
                        options.ShowButtonPreviousPage ||
                        options.ShowButtonNextPage ||
                        options.ShowButtonLastPage ||
                        options.ShowCurrentPageControl)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddFirstPageButton();
                AddPrevPageButton();
                AddCurrentPageControl();
                AddNextPageButton();
                AddLastPageButton();

                if (options.ShowButtonViewMode || options.ShowButtonZoom)
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddZoomButton();
                AddViewModeButton();

                // A separator before the design button is added only for Center or Right
                // alignment. For Right, the button itself goes into the design row, but the
                // separator still ends the buttons row.
                if (options.ShowButtonDesign && (options.ToolbarAlignment == StiContentAlignment.Center || 
                                                options.ToolbarAlignment == StiContentAlignment.Right))
                {
                    if (!firstButton) AddSeparator();
                    else firstButton = false;
                }
                AddDesignButton();
            }

            // Emits a script call on the client object named "js" plus the viewer ID, which
            // registers this toolbar's ID as the 'ToolBar' control.
            StiJavascript javaScript = new StiJavascript();
            javaScript.Text = 
                string.Concat("js", options.ViewerID, 
                    ".AddControl('", this.ID, "', 'ToolBar')");
            this.Controls.Add(javaScript);
        }
        
        #region Methods

        /// <summary>
        /// Default target is the main buttons row.
        /// </summary>
        private void AddControl(WebControl control)
        {
            AddControl(control, buttonsRow);
        }

        /// <summary>
        /// Every control gets its own zero-padding cell in the given row, so items sit side by side
        /// in one horizontal strip.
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
        /// A separator is a nested table of three cells, 1px, 2px and 1px wide. Only the 20px-high
        /// middle cell carries the separator CSS class; the outer cells act as spacing. It always
        /// goes into the buttons row.
        /// </summary>
        private void AddSeparator()
        {
            Table mainTable = new Table();
            mainTable.BorderWidth = Unit.Pixel(0);
            mainTable.CellPadding = 0;
            mainTable.CellSpacing = 0;
            TableRow mainRow = new TableRow();
            mainTable.Rows.Add(mainRow);

            TableCell cell1 = new TableCell();
            cell1.Width = Unit.Pixel(1);
            cell1.BorderWidth = Unit.Pixel(0);
            cell1.Style[HtmlTextWriterStyle.Padding] = "0px";
            mainRow.Cells.Add(cell1);

            TableCell cell = new TableCell();
            cell.Width = Unit.Pixel(2);
            cell.Height = Unit.Pixel(20);
            cell.BorderWidth = Unit.Pixel(0);
            cell.Style[HtmlTextWriterStyle.Padding] = "0px";
            cell.CssClass = "stiToolbarSeparator";
            mainRow.Cells.Add(cell);

            TableCell cell2 = new TableCell();
            cell2.Width = Unit.Pixel(1);
            cell2.BorderWidth = Unit.Pixel(0);
            cell2.Style[HtmlTextWriterStyle.Padding] = "0px";
            mainRow.Cells.Add(cell2);

            this.AddControl(mainTable);
        }

        /// <summary>
        /// Each Add method checks its own Show flag, so CreateChildControls can call them
        /// unconditionally. Its group tests must use the same flags, or a separator would appear
        /// with nothing after it.
        /// </summary>
        private void AddPrintButton()
        {
            if (options.ShowButtonPrint)
            {
                StiToolButton button = new StiPrintButton(options);
                AddControl(button);
            }
        }

        private void AddSaveButton()
        {
            if (options.ShowButtonSave)
            {
                StiToolButton button = new StiSaveButton(options);
                AddControl(button);
            }
        }

        private void AddSendEmailButton()
        {
            if (options.ShowButtonSendEmail)
            {
                StiToolButton button = new StiSendEmailButton(options);
                AddControl(button);
            }
        }

        private void AddBookmarksButton()
        {
            if (options.ShowButtonBookmarks)
            {
                StiToolButton button = new StiBookmarksButton(options);
                AddControl(button);
            }
        }

        private void AddParametersButton()
        {
            if (options.ShowButtonParameters)
            {
                StiToolButton button = new StiParametersButton(options);
                AddControl(button);
            }
        }

        private void AddFirstPageButton()
        {
            if (options.ShowButtonFirstPage)
            {
                StiToolButton button = new StiFirstPageButton(options);
                AddControl(button);
            }
        }

        private void AddPrevPageButton()
        {
            if (options.ShowButtonPreviousPage)
            {
                StiToolButton button = new StiPrevPageButton(options);
                AddControl(button);
            }
        }

        /// <summary>
        /// The current-page control is a StiPageControl rather than a StiToolButton, but it is
        /// placed the same way.
        /// </summary>
        private void AddCurrentPageControl()
        {
            if (options.ShowCurrentPageControl)
            {
                StiPageControl control = new StiPageControl(options);
                AddControl(control);
            }
        }

        private void AddNextPageButton()
        {
            if (options.ShowButtonNextPage)
            {
                StiToolButton button = new StiNextPageButton(options);
                AddControl(button);
            }
        }

        private void AddLastPageButton()
        {
            if (options.ShowButtonLastPage)
            {
                StiToolButton button = new StiLastPageButton(options);
                AddControl(button);
            }
        }

        private void AddZoomButton()
        {
            if (options.ShowButtonZoom)
            {                
                StiToolButton button = new StiZoomButton(options);
                AddControl(button);
            }
        }

        private void AddViewModeButton()
        {
            if (options.ShowButtonViewMode)
            {                
                StiToolButton button = new StiViewModeButton(options);
                AddControl(button);
            }
        }

        /// <summary>
        /// With Center alignment the design button joins the main row like any other button;
        /// otherwise it goes into the design row inside the separate right cell.
        /// </summary>
        private void AddDesignButton()
        {
            if (options.ShowButtonDesign)
            {
                StiToolButton button = new StiDesignButton(options);
                if (options.ToolbarAlignment == StiContentAlignment.Center)
                    AddControl(button);
                else
                    AddControl(button, designRow);
            }
        }
        #endregion

        /// <summary>
        /// The options must be non-null, since ViewerID is read here and every builder method reads
        /// options later.
        /// </summary>
        public StiToolbar(StiMvcViewerOptions options)
        {
            this.options = options;
            // The client-side registration script and the inner table ID both build on this ID,
            // e.g. viewer ID "V1" gives "V1Toolbar" and "V1ToolbarTable".
            this.ID = options.ViewerID + "Toolbar";
        }
    }
}
