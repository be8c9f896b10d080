namespace Stimulsoft.Report.Components
{
    public interface IStiNumberFormat
    {
		Components.TextFormats.StiFormatService ValueFormat { get; set; }
	}
}
