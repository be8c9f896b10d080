namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How a web component builds the URLs of its requests and sends its answers.
    /// </summary>
    public class StiServerParams
    {
        public bool UseRelativeUrls { get; set; }

        public bool UseCompression { get; set; }

        public bool PassQueryParametersForResources { get; set; } = true;
    }
}
