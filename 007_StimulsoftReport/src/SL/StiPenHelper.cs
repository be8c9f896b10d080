/*
 * Maps the report engine's pen styles onto the platform's predefined DashStyles for use when
 * building pens.
 */
#region Using
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Exceptions;
#endregion

namespace Stimulsoft.Report.SL
{
	public sealed class StiPenHelper
	{
		#region Methods
		public static DashStyle GetPenStyle(StiPenStyle penStyle)
		{
			switch (penStyle)
			{
				case StiPenStyle.Dash:
					return DashStyles.Dash;

				case StiPenStyle.DashDot:
					return DashStyles.DashDot;

				case StiPenStyle.DashDotDot:
					return DashStyles.DashDotDot;

				case StiPenStyle.Dot:
					return DashStyles.Dot;

				// Double is drawn as separate solid lines, so it shares Solid's pattern. Any
				// unlisted value, such as None, also falls through to Solid.
				case StiPenStyle.Double:
				case StiPenStyle.Solid:
					return DashStyles.Solid;			
			}
			return DashStyles.Solid;
		}
		#endregion
	}
}
