/*
 * Provides a Windows Forms parent control designer whose design surface never draws the background
 * grid, because DrawGrid always returns false.
 */
#region Using directives
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
#endregion

namespace Stimulsoft.Report.Design
{	
	internal class StiDesignerControlDesigner : ParentControlDesigner
	{	
		#region Properties.Appearance
		protected override bool DrawGrid
		{
			get
			{
				return false;
			}
		}
		#endregion
	}
}
