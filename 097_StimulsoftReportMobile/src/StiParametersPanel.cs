#if MVC
using System.ComponentModel.DataAnnotations;
#endif
using System.Drawing;
using System.Web;
#if !MONO
using System.Web.Script.Serialization;
#endif
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Mobile
{
    internal class StiParametersPanel : Panel
    {
        #region Properties
        protected StiMobileViewer viewer;
        #endregion

        #region Methods.Controls
        private Panel InnerContent()
        {
            var innerContent = new Panel();
            innerContent.CssClass = "stiInnerContainerParametersPanel";
            innerContent.ID = "ParametersPanelContainer";
            return innerContent;
        }

        private Table MainButtons()
        {
            var table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.BorderWidth = 0;
            table.Attributes.Add("align", "right");
            table.Style.Add("margin", "5px 0 10px 0");
            table.ID = "ParametersPanelMainButtons";

            var row = new TableRow();
            table.Rows.Add(row);

            var cell1 = new TableCell();
            cell1.Style.Add("padding", "0px");

            var cell2 = new TableCell();
            cell2.Style.Add("padding", "0px");
            cell2.Style.Add("width", "10px");

            var cell3 = new TableCell();
            cell3.Style.Add("padding", "0px");

            row.Cells.Add(cell1);
            row.Cells.Add(cell2);
            row.Cells.Add(cell3);

            var resetButton = new StiButton(viewer, "Reset", StiLocalization.Get("Gui", "cust_pm_reset"));
            var submitButton = new StiButton(viewer, "Submit", StiLocalization.Get("Buttons", "Submit"));
            
            cell1.Controls.Add(resetButton);
            cell3.Controls.Add(submitButton);

            return table;
        }
        #endregion

        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.CssClass = "stiParametersPanel";
            this.ID = "ParametersPanel";
            this.Style.Add("display", "none");
            this.Font.Name = viewer.ToolbarFontFamily;
            this.ForeColor = viewer.ToolbarFontColor;
            this.Attributes.Add("Word_RemoveAll", StiLocalization.Get("Buttons", "RemoveAll"));
            this.Attributes.Add("Word_NewItem", StiLocalization.Get("FormDictionaryDesigner", "NewItem"));
            this.Attributes.Add("Word_Close", StiLocalization.Get("Buttons", "Close"));

            var paddingPanel = new Panel();
            this.Controls.Add(paddingPanel);
            paddingPanel.Style.Add("padding", "0 5px 5px 5px");

            paddingPanel.Controls.Add(InnerContent());
            this.Controls.Add(MainButtons());
        }
        #endregion

        #region Constructor
        public StiParametersPanel(StiMobileViewer viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
