using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiHorAlignment
	{
		StiHorAlignment HorAlignment { get; set; }
	}
}
