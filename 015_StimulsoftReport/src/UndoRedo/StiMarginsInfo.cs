/*
 * Keeps four margin values as plain fields and rebuilds a new StiMargins from them in left, right,
 * top, bottom order.
 */
#region Using directives
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.UndoRedo
{
	public class StiMarginsInfo
	{				
		public double Left;
		public double Right;
		public double Top;
		public double Bottom;
		
		public StiMargins ConvertFrom()
		{
			return new StiMargins(this.Left, this.Right, this.Top, this.Bottom);
		}
	}
}
