/*
 * Pairs a settable advanced watermark with a method that returns an IStiApp.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.App
{
	public interface IStiWatermarkUI
	{
		StiAdvancedWatermark WatermarkUI { get; set; }
        IStiApp GetApp();
    }
}
