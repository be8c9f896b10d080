/*
 * Builds the vertical zoom panel: a six-row table with a hide button, a separator, a text cell
 * showing 100%, a zoom-in button, a draggable scale area and a zoom-out button.
 * CreateChildControls runs the base step and then CreateControls, which passes the designer stored
 * by the constructor to the three buttons. Render wraps this cell's output in a hidden 60px outer
 * table with an empty header row. The touch and mouse attributes on the scale area call client
 * script.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Stimulsoft.Report.MobileDesign
{
	internal class StiZoomPanel : TableCell
	{
		#region Fields
		private StiMobileDesigner designer;
		#endregion

		#region Methods
        /// <summary>
        /// Returns a new div with the StiZoomPanelSeparator class on each call, so the cell gets
        /// its own instance.
        /// </summary>
        private Panel Separator()
        {
            Panel panel = new Panel();
            panel.CssClass = "StiZoomPanelSeparator";

            return panel;
        }

        /// <summary>
        /// Builds a 60 by 212 pixel absolutely positioned overlay that carries the drag handlers,
        /// with the knob div inside it. Its height matches the 212px scale table added after it in
        /// the same cell.
        /// </summary>
        private Panel CreateZoomScaleButton()
        {
            Panel panel = new Panel();
            panel.Style["position"] = "absolute";
            panel.Style["width"] = "60px";
            panel.Style["height"] = "212px";
            panel.Attributes["ontouchstart"] = "StiTouchStartZoomScaleButton(event)";
            panel.Attributes["ontouchend"] = "StiTouchEndZoomScaleButton(event)";
            panel.Attributes["ontouchmove"] = "StiTouchMoveZoomScaleButton(event)";
            panel.Attributes["onmousedown"] = "StiMouseDownZoomScaleButton(event)";
            panel.Attributes["onmousemove"] = "StiMouseMoveZoomScaleButton(event)";

            Panel buttonPanel = new Panel();

            buttonPanel.CssClass = "StiZoomScaleButton";
            // The margin places the knob at 22 to 42 px horizontally, over the 22px scale column
            // that starts after the 20px first column. Vertically it sits at 101 to 131 px of the
            // 212px height.
            buttonPanel.Style["margin"] = "101px 0px 0px 22px";
            buttonPanel.Style["width"] = "20px";
            buttonPanel.Style["height"] = "30px";

            buttonPanel.ID = "ZoomScaleButton";

            panel.Controls.Add(buttonPanel);

            return panel;
        }

		private void CreateControls()
		{
            Table tableMain = new Table();
            tableMain.CellPadding = 0;
            tableMain.CellSpacing = 0;

            TableRow row1 = new TableRow();
            TableCell cell1_1 = new TableCell();            

            tableMain.Rows.Add(row1);
            row1.Cells.Add(cell1_1);

            #region Button HideZoomPanelButton

            StiButton buttonHideZoomPanelButton = new StiButton(this.designer, "HideZoomPanelButton", "HideZoomPanelButton.png", "", "");
            cell1_1.Controls.Add(buttonHideZoomPanelButton);
            cell1_1.Style["padding"] = "2px 2px 0px 7px";
            #endregion

            TableRow row2 = new TableRow();
            TableCell cell2_1 = new TableCell();

            tableMain.Rows.Add(row2);
            row2.Cells.Add(cell2_1);

            cell2_1.Controls.Add(this.Separator());

            TableRow row3 = new TableRow();
            TableCell cell3_1 = new TableCell();

            tableMain.Rows.Add(row3);
            row3.Cells.Add(cell3_1);

            cell3_1.Style["padding"] = "10px 0px 0px 7px";
            cell3_1.Style["font-family"] = "Arial";
            cell3_1.Style["font-size"] = "12";
            cell3_1.CssClass = "StiZoomInfo";
            cell3_1.Style["text-align"] = "center";
            // The text starts at 100%. The cell gets ID ZoomInfoCell and a 60px width, matching
            // the outer table written in Render.
            cell3_1.Text = "100%";
            cell3_1.ID = "ZoomInfoCell";
            cell3_1.Attributes["width"] = "60px";

            TableRow row4 = new TableRow();
            TableCell cell4 = new TableCell();
            cell4.Style["padding"] = "10px 2px 2px 7px";

            tableMain.Rows.Add(row4);
            row4.Cells.Add(cell4);

            #region Button ZoomIn
            StiButton buttonZoomIn = new StiButton(this.designer, "ZoomIn", "ZoomIn.png", "", "");
            cell4.Controls.Add(buttonZoomIn);
            #endregion


            TableRow row5 = new TableRow();
            TableCell cell5_1 = new TableCell();
            // The scale table's three columns are 20, 22 and 16 px wide, 58 px in all, and each is
            // 212 px tall; only the middle one gets the StiZoomScale class.
            Table tableZoomScale = new Table();
            tableZoomScale.CellPadding = 0;
            tableZoomScale.CellSpacing = 0;

            TableRow row5_1 = new TableRow();
            tableZoomScale.Rows.Add(row5_1);

            TableCell cell5_1_1 = new TableCell();
            cell5_1_1.Attributes["width"] = "20px";            
            cell5_1_1.Attributes["height"] = "212px";
            row5_1.Cells.Add(cell5_1_1);

            TableCell cell5_1_2 = new TableCell();
            row5_1.Cells.Add(cell5_1_2);
            cell5_1_2.Attributes["width"] = "22px";
            cell5_1_2.Attributes["height"] = "212px";
            cell5_1_2.CssClass = "StiZoomScale";

            TableCell cell5_1_3 = new TableCell();
            row5_1.Cells.Add(cell5_1_3);
            cell5_1_3.Attributes["width"] = "16px";
            cell5_1_3.Attributes["height"] = "212px";

            tableMain.Rows.Add(row5);
            row5.Cells.Add(cell5_1);
            cell5_1.Style["vertical-align"] = "top";
            // The overlay is added before the scale table. Being absolutely positioned, it takes
            // no space in the flow, so the table lays out in the same place beneath it.
            cell5_1.Controls.Add(CreateZoomScaleButton());
            cell5_1.Controls.Add(tableZoomScale);


            TableRow row6 = new TableRow();
            TableCell cell6 = new TableCell();
            cell6.Style["padding"] = "2px 2px 2px 7px";

            tableMain.Rows.Add(row6);
            row6.Cells.Add(cell6);

            #region Button ZoomOut
            StiButton buttonZoomOut = new StiButton(this.designer, "ZoomOut", "ZoomOut.png", "", "");
            cell6.Controls.Add(buttonZoomOut);
            #endregion

            // These styles go on this cell itself, so base.Render emits them on the td that Render
            // places inside the outer row.
            this.Style["vertical-align"] = "top";
            this.CssClass = "StiZoomPanel";
			this.Controls.Add(tableMain);
		}

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CreateControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Hidden at first through display none; the fixed 60px width equals the overlay and
            // info cell widths.
            writer.Write("<table ontouchstart=\"StiTouchStartPanel(this, event)\"  onmouseup=\"StiTouchStartPanel(this, event)\" cellpadding=\"0\" cellspacing=\"0\" id=\"ZoomPanel\" style=\"display: none; width: 60px;\">");
            // An empty StiToolBoxHeader cell forms its own first row above the row that holds this
            // cell.
            writer.Write("<tr><td class=\"StiToolBoxHeader\">");
            writer.Write("</td></tr>");
            writer.Write("<tr>");

            base.Render(writer);

            writer.Write("</tr></table>");
        }
		#endregion

		/// <summary>
		/// Only stores the designer; the table is built later in CreateChildControls.
		/// </summary>
		public StiZoomPanel(StiMobileDesigner designer)
		{
			this.designer = designer;
		}
	}
}
