using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines the object that supports simple (no shading through nearest displacement) bevel.
	/// </summary>
    public interface IStiSimpleBorder
	{
        StiSimpleBorder Border { get; set; }
	}
}
