using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiTextHorAlignment
	{
		StiTextHorAlignment HorAlignment { get; set; }
	}
}
