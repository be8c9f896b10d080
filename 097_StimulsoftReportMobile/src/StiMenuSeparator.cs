/*
 * Renders an empty Panel styled as a horizontal rule between menu items.
 */
#region Using
using System.Web.UI.WebControls;
#endregion

namespace Stimulsoft.Report.Mobile
{
    internal sealed class StiMenuSeparator : Panel
    {
        public StiMenuSeparator()
        {
            this.CssClass = "stiMenuHorSeparator";
        }
    }
}
