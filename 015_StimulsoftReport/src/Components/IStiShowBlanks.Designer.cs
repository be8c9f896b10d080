namespace Stimulsoft.Report.Components
{
	public interface IStiShowBlanks
	{
		bool ShowBlanks { get; set; }
	}
}
