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
    internal class StiPageControl : Table
    {
        #region Properties
        protected StiMobileViewer viewer;
        #endregion
        
        #region Methods
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.Style[HtmlTextWriterStyle.WhiteSpace] = "nowrap";
            this.Style[HtmlTextWriterStyle.FontSize] = "12pt";
            this.Font.Name = viewer.ToolbarFontFamily;

            this.CellPadding = 0;
            this.CellSpacing = 0;
            this.CssClass = "stiPageControl";

            var row = new TableRow();
            this.Rows.Add(row);
                                    
            var caption = new TableCell();
            row.Cells.Add(caption);
            caption.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "Page") + "&nbsp;";
                        
            var numericUpDownCell = new TableCell();
            row.Cells.Add(numericUpDownCell);

            var numericUpDownPanel = new Panel();
            numericUpDownPanel.Style.Add("width", "70px");
            numericUpDownPanel.CssClass = "stiTextBoxParent";

            var numericUpDown = new TextBox();
            numericUpDown.ID = "PageControlText";
            numericUpDown.CssClass = "stiTextBox";
            numericUpDown.Font.Name = viewer.ToolbarFontFamily;
            numericUpDown.Style.Add("width", "65px");
            numericUpDown.Style.Add("height", "38px");
            numericUpDown.Style[HtmlTextWriterStyle.TextAlign] = "right";
            numericUpDown.Text = "1";

            numericUpDownPanel.Controls.Add(numericUpDown);
            numericUpDownCell.Controls.Add(numericUpDownPanel);

            var maximumCaption = new TableCell();
            maximumCaption.Text = "&nbsp;" + StiLocalization.Get("A_WebViewer", "PageOf") + "&nbsp;";
            row.Cells.Add(maximumCaption);

            var maximumPageCount = new TableCell();
            maximumPageCount.ID = "PageControlCountLabel";
            maximumPageCount.Text = "?";
            row.Cells.Add(maximumPageCount);
        }
        #endregion

        #region Constructor
        public StiPageControl(StiMobileViewer viewer)
        {
            this.viewer = viewer;
            this.ID = "PageControl";
        }
        #endregion
    }
}
