namespace Stimulsoft.Report.Components
{
    public interface IStiTextFormat
    {
		Components.TextFormats.StiFormatService TextFormat { get; set; }
	}
}
