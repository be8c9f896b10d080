namespace Stimulsoft.Report.Components
{
	public interface IStiColor
	{
        System.Drawing.Color Color { get; set; }
	}
}
