using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiTextOptions
	{
		StiTextOptions TextOptions { get; set; }
	}
}
