/*
 * Builds the server-side markup for a report viewer's parameters panel. The outer panel is hidden,
 * styled from the viewer options and carries localized captions as attributes. Inside it are a
 * bordered content area holding an empty container, a right-aligned row with Reset and Submit
 * buttons, and a script line that registers the panel with the viewer's client object. The
 * constructor stores the options before building the children, because the build reads them for
 * IDs, fonts and colours.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Mvc.Controls
{
    internal class StiParametersPanel : Panel
    {
        #region Properties
        /// <summary>
        /// Viewer settings given to the constructor; the child buttons and the base panel receive
        /// the same object.
        /// </summary>
        protected StiMvcViewerOptions options;
        #endregion

        #region Methods
        /// <summary>
        /// Relies on this.ID having been set first, which CreateChildControls does before calling
        /// it; called earlier, the container ID would use the unset panel ID as its prefix.
        /// </summary>
        private Panel InnerContent()
        {
            Panel mainPanel = new Panel();
            mainPanel.CssClass = "stiInnerContainerParametersPanel";
            mainPanel.ID = this.ID + "Container";
            return mainPanel;
        }

        /// <summary>
        /// One table row with three cells: Reset on the left, a 10px spacer cell, Submit on the
        /// right. Like InnerContent, the table ID is derived from this.ID, so the same ordering
        /// rule applies.
        /// </summary>
        private Table MainButtons()
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Attributes.Add("align", "right");
            table.Style.Add("margin", "5px 0 0 0");
            table.ID = this.ID + "MainButtons";

            TableRow tableRow = new TableRow();
            table.Rows.Add(tableRow);
            TableCell tableCellLeft = new TableCell();
            TableCell tableCellSplitter = new TableCell();
            tableCellSplitter.Style.Add("width", "10px");
            TableCell tableCellRight = new TableCell();
            tableRow.Cells.Add(tableCellLeft);
            tableRow.Cells.Add(tableCellSplitter);
            tableRow.Cells.Add(tableCellRight);

            tableCellLeft.Controls.Add(new StiToolButton(options, "Reset", StiLocalization.Get("Gui", "cust_pm_reset"), 70, ""));
            tableCellRight.Controls.Add(new StiToolButton(options, "Submit", StiLocalization.Get("Buttons", "Submit"), 70, ""));

            return table;
        }
        #endregion

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CssClass = "stiParametersPanel";
            // The panel ID must be set here, before InnerContent and MainButtons run, because both
            // prefix their own IDs with it.
            this.ID = options.ViewerID + "ParametersPanel";
            // The panel is rendered hidden, and nothing in this class makes it visible.
            this.Style.Add("display", "none");

            this.Font.Name = options.ToolbarFontFamily;
            this.Style[HtmlTextWriterStyle.Color] = StiMvcHelper.GetHtmlColor(options.ToolbarFontColor);

            // Localized captions are stored as Word_* attributes on the panel element, so
            // client-side code can read them from the markup.
            this.Attributes.Add("Word_RemoveAll", StiLocalization.Get("Buttons", "RemoveAll"));
            this.Attributes.Add("Word_NewItem", StiLocalization.Get("FormDictionaryDesigner", "NewItem"));
            this.Attributes.Add("Word_Close", StiLocalization.Get("Buttons", "Close"));

            Panel mainPanel = new Panel();
            this.Controls.Add(mainPanel);
            mainPanel.Style.Add("padding", "0 0 3px 0");

            StiBasePanel contentPanel = new StiBasePanel(options);
            contentPanel.InnerContainer.Controls.Add(InnerContent());
            mainPanel.Controls.Add(contentPanel);

            this.Controls.Add(MainButtons());

            StiJavascript control = new StiJavascript();
            // For a viewer ID "V1", this emits jsV1.AddControl('V1ParametersPanel',
            // 'ParametersPanel'), which registers the panel with the viewer's script object.
            control.Text = "js" + options.ViewerID + ".AddControl('" + this.ID + "', 'ParametersPanel')";
            this.Controls.Add(control);
        }

        public StiParametersPanel(StiMvcViewerOptions options)
            : base()
        {
            this.options = options;
            // CreateChildControls is called directly, after options is assigned, because the build
            // dereferences options.
            CreateChildControls();
        }
    }
}
