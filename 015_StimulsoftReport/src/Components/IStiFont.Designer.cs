using System.Drawing;

namespace Stimulsoft.Report.Components
{
	public interface IStiFont
	{
        System.Drawing.Font Font { get; set; }
	}
}
