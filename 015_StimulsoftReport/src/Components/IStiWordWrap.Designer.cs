namespace Stimulsoft.Report.Components
{
    public interface IStiWordWrap
    {
		bool WordWrap { get; set; }
	}
}
