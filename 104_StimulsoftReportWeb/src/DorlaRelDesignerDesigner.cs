/*
 * Makes the visual designer show a web control as the standard placeholder box rather than its
 * real output.
 */
#region Using
using System.Web;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Web.UI;
#endregion

namespace Stimulsoft.Report.Web
{
	public class DorlaRelDesignerDesigner : ControlDesigner
	{
		public override string GetDesignTimeHtml()
		{
			// The base placeholder shows the control's type name and ID.
			return this.CreatePlaceHolderDesignTimeHtml();
		}
	}
}
