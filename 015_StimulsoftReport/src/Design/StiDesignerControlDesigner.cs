/*
 * A parent-control designer that turns off the design-time grid on the control's surface.
 */
#region Using directives

using System.Windows.Forms;		
using System.Windows.Forms.Design;
using System.Design;		
using System.Drawing.Design;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design
{
	internal class StiDesignerControlDesigner : ParentControlDesigner
	{
		protected override bool DrawGrid
		{
			get {return false;}
		}
	}
}
