/*
 * A table row that serves as a horizontal menu separator, drawn through CSS on one empty cell.
 */
#region Using directives

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal sealed class SeparatorMenu : TableRow
    {
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // The cell holds no content, so its look comes only from the stylesheet class.
            TableCell tableCellForImage = new TableCell();
            tableCellForImage.CssClass = "StiMenuHorSeparatorMobileViewer";
            this.Controls.Add(tableCellForImage);
        }
    }
}
