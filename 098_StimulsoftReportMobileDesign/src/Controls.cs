/*
 * Server controls that write the HTML for the mobile designer's buttons, menu, loading image,
 * disabled overlay, shadow strips, preview panel with its toolbar, and page navigator. Each
 * control keeps the StiMobileDesigner passed to its constructor. Render uses that designer's
 * ClientID in inline handler arguments and its GetImageUrl for image sources. StiMenu,
 * StiPreviewPanel and StiPreviewToolBar build child controls in CreateChildControls and wrap the
 * output of base.Render in a table of their own. The other controls write all of their markup
 * directly. Many elements get fixed ids and start with display: none, so they stay invisible until
 * script in the page changes their style.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.MobileDesign
{
    #region StiBigButton
    /// <summary>
    /// Renders a fixed 100px square table: an icon row on top and a caption row below. The touch
    /// and mouse handlers receive the element, the designer's ClientID and the event.
    /// </summary>
    internal class StiBigButton : System.Web.UI.WebControls.Table
    {
        #region Fields
        /// <summary>
        /// Render dereferences this for ClientID and GetImageUrl, so a null designer makes
        /// rendering throw.
        /// </summary>
        private StiMobileDesigner designer;

        /// <summary>
        /// Serves as both the element id and the image file's base name; for example "Save" gives
        /// id "Save" and the image "Save.png".
        /// </summary>
        private string buttonName = string.Empty;
		
        private string caption = string.Empty;
        #endregion
        
        #region Methods
        /// <summary>
        /// Writes every tag itself and never calls base.Render, so rows, attributes or styles added
        /// to this Table through the WebControls API do not appear in the output.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            //Button
			writer.Write(string.Format("<table width=\"100px\" height=\"100px\" style=\"border-width: 0px; cursor: default; \"" + 
                "cellpadding=\"0\"" +  
                "class=\"isNoPressedButton\" cellspacing=\"0\" id=\"{0}\" typeButton=\"Button\" " +
                "ontouchstart=\"StiTouchStartButton(this, '{1}', event)\" " +
                "ontouchend=\"StiTouchEndButton(this, '{1}', event)\"  " +
                "onmouseover=\"StiMouseOverButton(this)\" onmouseout=\"StiMouseOutButton(this)\"  " +
                "onmousedown=\"StiMouseDownButton(this, '{1}', event)\" onmouseup=\"StiMouseUpButton(this, '{1}', event)\" >", buttonName, designer.ClientID));                

            //Content
            //---------------
            writer.Write("<tr>");
            
            // The icon cell is bottom-aligned with 10px of bottom padding, so the image sits just
            // above the caption row.
            writer.Write("<td width=\"100%\" style=\"padding: 0 0 10px 0; text-align: center; vertical-align: bottom;\" >");
            writer.Write("<img src=\"" + designer.GetImageUrl(buttonName + ".png") + "\"/>");
            writer.Write("</td>");
            writer.Write("</tr>");

            writer.Write("<tr>");
            // The caption row has a fixed 30px height, so the icon row takes up whatever remains
            // of the 100px.
            writer.Write("<td class=\"StiBigButtonText\" style=\"padding: 0px 5px 5px 5px; width: 100%; height: 30px; font-family: Arial; font-size: 12px; text-align: center; vertical-align: top;\">");
            writer.Write(caption);
            writer.Write("</td>");
            writer.Write("</tr>");

            writer.Write("</table>");
            //---------------
        }
        #endregion

        #region Methods
        public StiBigButton(StiMobileDesigner designer, string buttonName, string caption)
		{
            this.designer = designer;
			this.buttonName = buttonName;
			this.caption = caption;            
		}
        #endregion
    }
    #endregion

    #region StiMenu
    /// <summary>
    /// Builds a table with one StiButton row per menu item and renders it inside an absolutely
    /// positioned table that starts hidden and has the id nameMenu.
    /// </summary>
    internal class StiMenu : System.Web.UI.WebControls.TableCell
    {
        #region Fields
        private StiMobileDesigner designer;
        private string nameMenu = string.Empty;
        /// <summary>
        /// Expects exactly three columns per row. Column 0 is the item name and becomes the row ID.
        /// All three columns are passed to StiButton. This must be set before CreateChildControls
        /// runs.
        /// </summary>
        private string[,] itemsMenu = null;
        #endregion

        #region Methods
        private void CreateControls()
		{                        
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 1;

            var items = itemsMenu;

            // Length of a two-dimensional array counts every element, so dividing by 3 gives the
            // row count only when there are three columns; a 5x3 array has Length 15, which gives
            // 5 items.
            for (int index = 0; index < items.Length / 3; index++)
            {
                //Cell                
                StiButton button = new StiButton(designer, items[index, 0], items[index, 1], items[index, 2], "");
                string itemName = items[index, 0];

                TableRow row = new TableRow();
                TableCell cell = new TableCell();

                table.Rows.Add(row);
                row.Cells.Add(cell);
                // The row id comes from the item name, so each menu item's row can be addressed
                // individually in the page.
                row.ID = itemName;

                // The row has already been added to the table, so this hidden separator, with id
                // name plus "Separator", lands directly after the SaveReport or PreviewAsHtml row.
                if (itemName == "SaveReport" || itemName == "PreviewAsHtml")
                {
                    TableRow rowSeparator = new SeparatorMenu();
                    rowSeparator.ID = itemName + "Separator";                    
                    rowSeparator.Style.Add("display", "none");

                    table.Controls.Add(rowSeparator);
                }

                // Only NewReport and names containing "Page" start visible; for example "NewPage"
                // stays shown, while "OpenReport" gets display: none.
                if (itemName != "NewReport" && itemName.IndexOf("Page") == -1)
        	    {
        	        row.Style.Add("display", "none");
        	    }
                cell.Controls.Add(button);
            }
                                                           
            this.Style.Add("vertical-align", "top");                                                
            this.Controls.Add(table);
		}

        /// <summary>
        /// The base call comes first, then the table is built and appended to this cell.
        /// </summary>
        protected override void CreateChildControls()
        {            
            base.CreateChildControls();
            this.CreateControls();
        }

        /// <summary>
        /// base.Render emits this cell and its child table, and those are wrapped here in a one-row
        /// table, so the menu markup is a table, then a row, then this cell.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(string.Format("<table class=\"StiMenu\" cellpadding=\"0\" cellspacing=\"0\" id=\"{0}\" style=\"position: absolute; display: none;\">", nameMenu));            
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr></table>");            
        }
        #endregion

        #region Methods
        public StiMenu(StiMobileDesigner designer, string nameMenu, string[,] itemsMenu)
		{
            this.designer = designer;
			this.nameMenu = nameMenu;
			this.itemsMenu = itemsMenu;           
		}
        #endregion
    }
    #endregion

    #region StiMiniButton
    /// <summary>
    /// Renders only a single img tag. buttonName supplies its id, its CSS class and its image file
    /// name.
    /// </summary>
    internal class StiMiniButton : System.Web.UI.WebControls.Table
    {
        #region Fields
        private StiMobileDesigner designer;

        private string buttonName = string.Empty;

        private bool visibility = false;
        #endregion
        
        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            // The top offset is 10px for every name except "ShowToolBarButton", which gets 0px.
            // When visibility is false, display is "none"; otherwise display is left empty. For
            // example, ("ShowToolBarButton", true) gives "top: 0px; display: ".
            writer.Write(string.Format("<img id=\"{0}\" class=\"{0}\" style=\"top: {2}px; display: {3}\" ontouchstart=\"StiTouchStartMiniButton(this, event)\" onmouseup=\"StiMouseUpMiniButton(this, event)\" src=\"{4}\">", buttonName, designer.ClientID, buttonName != "ShowToolBarButton" ? "10" : "0", this.visibility ? "" : "none", designer.GetImageUrl(buttonName + ".png")));            
        	writer.Write("</img>");
        }
        #endregion

        #region Methods
        public StiMiniButton(StiMobileDesigner designer, string buttonName, bool visibility)
		{
            this.designer = designer;
			this.buttonName = buttonName;
            this.visibility = visibility;
		}
        #endregion
    }
    #endregion

    #region StiLoadingPanel
    /// <summary>
    /// Writes one hidden img with id LoadingPanel that shows Loading.gif. The Designer property can
    /// replace the designer after construction, and Render reads whichever designer is current.
    /// </summary>
    internal class StiLoadingPanel : System.Web.UI.WebControls.Panel
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            // Does not call base.Render, so the Panel's own div and any children are never
            // written.
            writer.Write("<img id=\"LoadingPanel\"  src=\"" + designer.GetImageUrl("Loading.gif") + "\" class=\"LoadingPanel\" style=\"display: none;\" ></img>");            
        }
        #endregion

        #region Methods
        public StiLoadingPanel(StiMobileDesigner designer)
		{
            this.designer = designer;
		}
        #endregion
    }
    #endregion

    #region StiDisabledPanel
    /// <summary>
    /// Writes a single empty div with id DisabledPanel and display: none. Its output does not
    /// depend on the designer.
    /// </summary>
    internal class StiDisabledPanel : System.Web.UI.WebControls.Panel
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div id=\"DisabledPanel\"  class=\"DisabledPanel\" style=\"display: none;\" ></div>");
        }
        #endregion

        #region Methods
        public StiDisabledPanel(StiMobileDesigner designer)
		{
            this.designer = designer;
		}
        #endregion
    }
    #endregion

    #region StiShadows
    /// <summary>
    /// Draws a shadow as six 1px cells of gray at graded opacity. The id chooses between a vertical
    /// stack of rows and a horizontal run of cells, and also sets the fade direction.
    /// </summary>
    internal class StiShadows : System.Web.UI.WebControls.Panel
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// This is separate from the control's ID property. The rendered table id and every layout
        /// decision in Render come from this field.
        /// </summary>
        private string id = string.Empty;
        #endregion
        
        #region Methods
        private void CreateControls()
        {
            
        }

        /// <summary>
        /// Clears existing children first, so repeated calls do not add controls twice.
        /// </summary>
        protected override void CreateChildControls()
        {            
            this.Controls.Clear();
            this.CreateControls();
            base.CreateChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Opacity levels are in tenths: 1 becomes "Opacity=10" and "0.1", and 8 becomes
            // "Opacity=80" and "0.8". Each value must be a single digit for "0.{1}" to form a
            // fraction.
            var shadowsValues = new int [] { 1, 2, 3, 5, 7, 8 };
            
            writer.Write("<table id=\"" + id + "\" cellPadding=\"0\" cellSpacing=\"0\" style=\" position:absolute; top: 0px; {1} \"");
            // For ToolBarShadow, every cell goes in its own row, giving stacked 1px-high bands.
            // For any other id, all six cells share one row as 1px-wide columns.
            if (id != "ToolBarShadow")
            {
                writer.Write("<tr>");
            }            
                        
            for (int index = 0; index < shadowsValues.Length; index++)
            {
                if(id == "ToolBarShadow")
                {
                    writer.Write("<tr>");
                }
                // ZoomPanelShadow reads the values in order: 1, 2, 3, 5, 7, 8. Every other id
                // reads them reversed, so at index 0 it takes shadowsValues[5] = 8 and the
                // sequence runs 8, 7, 5, 3, 2, 1.
                writer.Write(string.Format("<td style=\"{0} filter: alpha(Opacity={1}0); opacity: 0.{1}; -moz-opacity: 0.{1}; -khtml-opacity: 0.{1}; background-color: Gray;\"></td>", 
                    id == "ToolBarShadow" ? " height: 1px; width: 100%;" : "width: 1px; height: 100%; ", 
                    id != "ZoomPanelShadow" ? shadowsValues[shadowsValues.Length - index - 1] : shadowsValues[index]));
                if(id == "ToolBarShadow")
                {
                    writer.Write("</tr>");
                }
            }

            if (id != "ToolBarShadow")
            {
                writer.Write("</tr>");
            }

            writer.Write("</table>");
        }
        #endregion

        #region Methods
        public StiShadows(StiMobileDesigner designer, string id)
		{
            this.designer = designer;
			this.id = id;            
		}
        #endregion
    }
    #endregion

    #region StiPreviewPanel
    /// <summary>
    /// A cell that holds StiPreviewToolBar. Render places it in the first row of a hidden table
    /// with id Preview, and the second row holds the preview container.
    /// </summary>
    internal class StiPreviewPanel : System.Web.UI.WebControls.TableCell
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion
        
        #region Methods
        private void CreateControls()
        {
            StiPreviewToolBar previewToolBar = new StiPreviewToolBar(this.designer);
            
            // The padding is set during child creation, so it is in place on this cell before
            // base.Render writes the td.
            this.Style.Add("padding", "4px");
            
            this.Controls.Add(previewToolBar);
        }

        /// <summary>
        /// Clearing before rebuilding keeps a second call from adding another toolbar.
        /// </summary>
        protected override void CreateChildControls()
        {            
            this.Controls.Clear();
            this.CreateControls();
            base.CreateChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table ontouchstart=\"StiTouchStartPanel(this, event)\" onmousedown=\"StiTouchStartPanel(this, event)\" cellPadding =\"0\" cellspacing=\"0\" id=\"Preview\" style=\"display: none; height: 100%; width: 100%;\">");            
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr>");
            // PreviewContainer is written empty. Its overflow: auto lets content wider or taller
            // than the cell scroll inside it.
            writer.Write("<tr><td><div style=\"text-align: center; overflow: auto;\" id=\"PreviewContainer\"></div></td></tr>");
            writer.Write("</table>");            
        }
        #endregion

        #region Methods
        public StiPreviewPanel(StiMobileDesigner designer)
		{
            this.designer = designer;
		}
        #endregion
    }
    #endregion

    #region StiPreviewToolBar
    /// <summary>
    /// Builds a one-row toolbar with three cells: a 54px cell for the open-toolbar button, a
    /// centered cell for page navigation, and an empty 54px cell on the right.
    /// </summary>
    internal sealed class StiPreviewToolBar : System.Web.UI.WebControls.TableCell
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion
        
        #region Methods
        private void CreateControls()
        {
            Table toolBar = new Table();
            toolBar.CellPadding = 0;
            toolBar.CellSpacing = 0;
            toolBar.Style.Add("width", "100%");

            TableRow row = new TableRow();
            toolBar.Rows.Add(row);
           
            #region Open ToolBar
            StiButton openToolBarButton = new StiButton(designer, "OpenToolBarButton", "OpenToolBarButton.png", "", "");
            
            TableCell cellOpenToolBarButton = new TableCell();
            row.Cells.Add(cellOpenToolBarButton);
            cellOpenToolBarButton.ID = "OpenToolBarButtonCell";
            // visibility: hidden keeps the 54px width reserved, unlike display: none, so the
            // center cell stays centered between two equal side cells.
            cellOpenToolBarButton.Style.Add("visibility", "hidden");            
            cellOpenToolBarButton.Style.Add("padding", "2px 0px 2px 2px");
            cellOpenToolBarButton.Style.Add("width", "54px");
            cellOpenToolBarButton.Controls.Add(openToolBarButton);
            cellOpenToolBarButton.CssClass = "ToolBarChild";
            #endregion

            #region Center
            TableCell cellCenter = new TableCell();
            row.Cells.Add(cellCenter);                        
            cellCenter.Attributes.Add("align", "center");
			cellCenter.CssClass = "ToolBarChild";
            #endregion

            #region CloseToolBarButton
            // Despite its name, this is an empty cell. Its 54px width balances the left cell.
            TableCell closeToolBarButton = new TableCell();
            row.Cells.Add(closeToolBarButton);            
            closeToolBarButton.Style.Add("width", "54px");
            closeToolBarButton.CssClass = "ToolBarChild";
            #endregion

            #region Navigation
            Table tablePageNavigation = new Table();
            tablePageNavigation.CellPadding = 0;
            tablePageNavigation.CellSpacing = 0;

            TableRow tablePageNavigationRow = new TableRow();
            tablePageNavigation.Rows.Add(tablePageNavigationRow);

            // Button labels come from the localization table under the "A_WebViewer" group. The
            // first two arguments follow the same name-plus-image pattern as the open-toolbar
            // button.
            var firstPageButton = new StiButton(designer, "FirstPage", "FirstPage.png", "", Base.Localization.StiLocalization.Get("A_WebViewer", "FirstPage"));
            TableCell firstPageButtonCell = new TableCell();
            tablePageNavigationRow.Cells.Add(firstPageButtonCell);
            firstPageButtonCell.Controls.Add(firstPageButton);
            firstPageButtonCell.Style.Add("padding", "2px 10px 2px 5px");

            var previousPageButton = new StiButton(designer, "PrevPage", "PrevPage.png", "", Base.Localization.StiLocalization.Get("A_WebViewer", "PreviousPage"));
            TableCell previousPageButtonCell = new TableCell();
            tablePageNavigationRow.Cells.Add(previousPageButtonCell);
            previousPageButtonCell.Controls.Add(previousPageButton);
            previousPageButtonCell.Style.Add("padding", "2px 10px 2px 5px");

            // This cell holds a nested table of four cells: the localized "Page" label, the
            // PreviewNumberPage text box, the "PageOf" label, and the CountPagesLabel cell.
            TableCell pageNavigationTextCell = new TableCell();
            tablePageNavigationRow.Cells.Add(pageNavigationTextCell);
            Table tablePageNavigationText = new Table();
            tablePageNavigationText.Style.Add("font-size", "12pt");
            tablePageNavigationText.Style.Add("font-family", "Arial");
            tablePageNavigationText.CellPadding = 0;
            tablePageNavigationText.CellSpacing = 0;

            TableRow tablePageNavigationTextRow = new TableRow();
            tablePageNavigationText.Rows.Add(tablePageNavigationTextRow);

            TableCell tablePageNavigationTextPageCell = new TableCell();
            tablePageNavigationTextRow.Cells.Add(tablePageNavigationTextPageCell);
            tablePageNavigationTextPageCell.Style.Add("padding", "2px 5px 2px 5px");
            tablePageNavigationTextPageCell.Text = Base.Localization.StiLocalization.Get("A_WebViewer", "Page");

            TableCell tablePageNavigationEditPageCell = new TableCell();
            tablePageNavigationTextRow.Cells.Add(tablePageNavigationEditPageCell);
            StiTextBox pageNavigationPreviewNumberPage = new StiTextBox(designer, "PreviewNumberPage", 70);
            tablePageNavigationEditPageCell.Controls.Add(pageNavigationPreviewNumberPage);
            tablePageNavigationEditPageCell.Style.Add("padding", "2px 2px 2px 2px");

            TableCell tablePageNavigationTextPageOfCell = new TableCell();
            tablePageNavigationTextRow.Cells.Add(tablePageNavigationTextPageOfCell);
            tablePageNavigationTextPageOfCell.Style.Add("padding", "2px 5px 2px 5px");
            tablePageNavigationTextPageOfCell.Text = Base.Localization.StiLocalization.Get("A_WebViewer", "PageOf");

            TableCell tablePageNavigationTextPageCountCell = new TableCell();
            tablePageNavigationTextRow.Cells.Add(tablePageNavigationTextPageCountCell);
            tablePageNavigationTextPageCountCell.Style.Add("padding", "2px 5px 2px 5px");
            // CountPagesLabel gets an id but no text, so it renders empty.
            tablePageNavigationTextPageCountCell.ID = "CountPagesLabel";            

            pageNavigationTextCell.Controls.Add(tablePageNavigationText);

            // The text cell was added to the row before this point, so the final cell order is
            // First, Prev, page text, Next, Last.
            var nextPageButton = new StiButton(designer, "NextPage", "NextPage.png", "", Base.Localization.StiLocalization.Get("A_WebViewer", "NextPage"));
            TableCell nextPageButtonCell = new TableCell();
            tablePageNavigationRow.Cells.Add(nextPageButtonCell);
            nextPageButtonCell.Controls.Add(nextPageButton);
            nextPageButtonCell.Style.Add("padding", "2px 10px 2px 5px");

            var lastPageButton = new StiButton(designer, "LastPage", "LastPage.png", "", Base.Localization.StiLocalization.Get("A_WebViewer", "LastPage"));
            TableCell lastPageButtonCell = new TableCell();
            tablePageNavigationRow.Cells.Add(lastPageButtonCell);
            lastPageButtonCell.Controls.Add(lastPageButton);
            lastPageButtonCell.Style.Add("padding", "2px 10px 2px 5px");
            #endregion

            // The navigation table is attached only after it is fully built. Since the cell holds
            // a reference, the order of these steps does not affect the output.
            cellCenter.Controls.Add(tablePageNavigation);

            this.Controls.Add(toolBar);
        }

        /// <summary>
        /// The existing children are cleared and rebuilt, so the toolbar table is never added
        /// twice.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            this.CreateControls();
            base.CreateChildControls();
        }

        /// <summary>
        /// base.Render writes this cell and its toolbar table, and those are wrapped here in an
        /// outer table with id PreviewToolBar.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table ontouchstart=\"StiTouchStartPanel(this, event)\" onmousedown=\"StiTouchStartPanel(this, event)\" class=\"StiPreviewToolBar\" cellpadding=\"0\" cellspacing=\"0\" id=\"PreviewToolBar\" width=\"100%\">");
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr>");
            writer.Write("</table>");
        }
        #endregion

        #region Methods
        public StiPreviewToolBar(StiMobileDesigner designer)
		{
            this.designer = designer;   
		}
        #endregion
    }
    #endregion

    #region StiPageNavigatorPanel
    /// <summary>
    /// Writes a hidden table with id PageNavigatorPanel: a 60px spacer cell, then a left-aligned
    /// cell containing an empty row with id PageNavigator.
    /// </summary>
    internal sealed class StiPageNavigatorPanel : System.Web.UI.WebControls.Table
    {
        #region Properties
        private StiMobileDesigner designer;
        public StiMobileDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }
        #endregion

        #region Methods
        protected override void Render(HtmlTextWriter writer)
        {
            // Writes all markup directly without calling base.Render, so the Table's own rows and
            // attributes are not included.
            writer.Write("<table ontouchstart=\"StiTouchStartPanel(this, event)\" onmouseup=\"StiTouchStartPanel(this, event)\" class=\"StiPageNavigator\"id=\"PageNavigatorPanel\" style=\"display: none;\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\">");

            writer.Write("<tr><td>");
            writer.Write("<table cellpadding=\"0\" cellspacing=\"0\" style=\"width: 100%\"><tr>");
            writer.Write("<td class=\"StiChildPageNavigatorPanel\" width=\"60px\"></td>");
            writer.Write("<td class=\"StiChildPageNavigatorPanel\" style=\"text-align: left;\">");
            writer.Write("<table cellpadding=\"0\" cellspacing=\"0\"><tr id=\"PageNavigator\"></tr></table>");
            writer.Write("</td>");
            writer.Write("</tr></table>");
            writer.Write("</td></tr>");
            writer.Write("</table>");            
        }
        #endregion

        #region Methods
        public StiPageNavigatorPanel(StiMobileDesigner designer)
        {
            this.designer = designer;
        }
        #endregion
    }
    #endregion
}
