/*
 * Builds the designer's top toolbar as a table cell that holds a two-row table. In the first row,
 * a nested row of controls sits next to an About button. The nested row holds a hide button, a
 * report menu button, the properties panel, and a Delete button that starts hidden along with its
 * separator. The second row holds the page navigator. CreateChildControls rebuilds the children
 * from scratch, and Render wraps the cell in a hidden table whose DesignerId attribute carries the
 * designer's ClientID.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.MobileDesign
{
    internal sealed class StiToolBar : TableCell
    {
        #region Properties
        private StiMobileDesigner designer;

        /// <summary>
        /// Buttons and panels keep the designer they were given in CreateControls, so setting this
        /// afterwards only changes the ClientID that Render writes.
        /// </summary>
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
        /// <summary>
        /// Returns a new Panel on each call because a control can have only one parent. It is
        /// called three times, once for each separator.
        /// </summary>
        private Panel Separator()
        {
            Panel panel = new Panel();
            panel.CssClass = "StiToolBarSeparator";
            return panel;
        }

        private void CreateControls()
        {
            Table table1 = new Table();
            table1.CellPadding = 0;
            table1.CellSpacing = 0;
            table1.Style.Add("width", "100%");

            TableRow row1 = new TableRow();
            table1.Rows.Add(row1);

            TableCell celll1_2 = new TableCell();
            row1.Cells.Add(celll1_2);
            celll1_2.CssClass = "ToolBarChild";

            TableCell cell1 = new TableCell();
            row1.Cells.Add(cell1);
            cell1.CssClass = "ToolBarChild";

            // Icon-only About button; its tooltip is the localized text with every "&" removed.
            StiButton bAbout = new StiButton(designer, "AboutButton", "AboutIcon.png", "", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", ""));
            cell1.Controls.Add(bAbout);

            // The fixed 54px width keeps the About cell narrow, so the cell holding the nested
            // toolbar takes the rest of the 100% width.
            cell1.Style.Add("width", "54px");
            cell1.Style.Add("padding", "0px 2px 0px 2px");
            
            Table table = new Table();

            TableRow row = new TableRow();
            table.Rows.Add(row);
            
            table.CellPadding = 0;
            table.CellSpacing = 0;

            //toolBar cell1
            #region Cell1
            StiButton bHide = new StiButton(designer, "HideToolBarButton", "HideToolBarButton.png", "", "");
            TableCell celll1_1 = new TableCell();
            row.Cells.Add(celll1_1);
            celll1_1.Controls.Add(bHide);
            celll1_1.Style.Add("padding", "2px 10px 2px 5px");
            #endregion

            //toolBar cell2
            #region Cell2
            TableCell cell2 = new TableCell();
            row.Cells.Add(cell2);
            cell2.Controls.Add(Separator());
            #endregion

            //toolBar cell3
            #region Cell3
            StiButton bFile = new StiButton(designer, "File", "", StiLocalization.Get("Components", "StiReport"), "");
            TableCell cell3 = new TableCell();
            row.Cells.Add(cell3);
            cell3.Controls.Add(bFile);
            cell3.Style.Add("padding", "2px 1px 2px 1px");
            #endregion

            //toolBar cell4
            #region Cell4
            TableCell cell4 = new TableCell();
            row.Cells.Add(cell4);
            cell4.Style.Add("padding", "0px 4px 0px 0px");
            cell4.Controls.Add(Separator());
            #endregion

            //toolBar cell5
            #region Cell5
            TableCell cell5 = new TableCell();
            row.Cells.Add(cell5);
            StiPropertiesPanel propPanel = new StiPropertiesPanel(designer);
            cell5.Controls.Add(propPanel);
            #endregion

            //toolBar cell6
            #region Cell6
            TableCell cell6 = new TableCell();
            cell6.ID = "SeparatorRemoveButton";
            cell4.Style.Add("padding", "0px 0px 0px 4px");
            // This separator and the Delete cell below start with display: none, so they take no
            // space until their style is changed.
            cell6.Style.Add("display", "none");
            row.Cells.Add(cell6);
            cell6.Controls.Add(Separator());
            #endregion

            //toolBar cell7
            #region Cell7
            StiButton bRemove = new StiButton(designer, "RemoveComponent", "RemoveItem.png",
                StiLocalization.Get("Buttons", "Delete"), "");
            TableCell cell7 = new TableCell();
            cell7.ID = "CellRemoveButton";
            cell7.Style.Add("display", "none");
            row.Cells.Add(cell7);
            cell7.Controls.Add(bRemove);
            cell7.Style.Add("padding", "2px 1px 2px 1px");
            #endregion

            // The filled button row goes into the first outer cell, to the left of the About cell.
            celll1_2.Controls.Add(table);

            TableRow row2 = new TableRow();
            table1.Rows.Add(row2);
            
            TableCell cell1_2_2 = new TableCell();
            row2.Cells.Add(cell1_2_2);
            // The navigator sits in the second outer row, below the buttons.
            StiPageNavigatorPanel navigator = new StiPageNavigatorPanel(designer);
            cell1_2_2.Controls.Add(navigator);

            this.Controls.Add(table1);
        }

        protected override void CreateChildControls()
        {
            // Clearing first means a repeated call replaces the toolbar instead of adding a second
            // copy.
            this.Controls.Clear();
            this.CreateControls();

            base.CreateChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The outer table starts hidden with id "ToolBar". base.Render emits this cell as a td
            // with its children, which is why it sits inside the tr written here.
            writer.Write(
                "<table ontouchstart=\"StiTouchStartPanel(this, event)\" onmouseup=\"StiTouchStartPanel(this, event)\"" +
                " class=\"StiToolBar\" DesignerId=\"" + designer.ClientID + "\"" + 
                " cellpadding=\"0\" cellspacing=\"0\" id=\"ToolBar\" width=\"100%\" style=\"display: none;\">");
            writer.Write("<tr>");
            base.Render(writer);
            writer.Write("</tr>");
            writer.Write("</table>");
        }
        #endregion

        #region Constructor
        public StiToolBar(StiMobileDesigner designer)
        {
            // Only stores the designer; the controls are built later in CreateChildControls.
            this.designer = designer;
        }
        #endregion
    }
}
