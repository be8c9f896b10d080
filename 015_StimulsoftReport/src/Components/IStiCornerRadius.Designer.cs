using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    public interface IStiCornerRadius
    {
        StiCornerRadius CornerRadius { get; set; }
	}
}
