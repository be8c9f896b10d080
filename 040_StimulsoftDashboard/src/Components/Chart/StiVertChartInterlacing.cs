/*
 * Vertical interlacing that adds only constructors to StiChartInterlacing. The two-argument
 * constructor is tagged InterlacingVert and forwards colour and visibility to the base.
 */
using Stimulsoft.Base;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.Chart
{
	#region Enums
	#endregion

	public class StiVertChartInterlacing : StiChartInterlacing
	{
		#region Methods
		public StiVertChartInterlacing()
		{
		}

        [StiUniversalConstructor("InterlacingVert")]
        public StiVertChartInterlacing(Color color, bool visible) : base(color, visible)
		{
		}
        #endregion
    }
}
