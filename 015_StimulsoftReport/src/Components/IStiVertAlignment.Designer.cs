using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiVertAlignment
	{
        StiVertAlignment VertAlignment { get; set; }
	}
}
