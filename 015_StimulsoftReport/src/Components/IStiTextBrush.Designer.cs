using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiTextBrush
	{
		StiBrush TextBrush { get; set; }
	}
}
