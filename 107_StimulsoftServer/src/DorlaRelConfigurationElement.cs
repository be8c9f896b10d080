using System.Configuration;

namespace Stimulsoft.Server
{
	/// <summary>
	/// Config section element holding the web links. Its defaults repeat the values in the
	/// application config file, so changing one place alone makes the two disagree.
	/// </summary>
	public class DorlaRelConfigurationElement : ConfigurationElement
	{
	    /// <summary>
	    /// Core Url. It should contain Scheme, Host and Port of the Core Web Service. Like: http://localhost:40010.
	    /// </summary>
	    [ConfigurationProperty("coreUrl", DefaultValue = "http://localhost:40010")]
	    public string CoreUrl
	    {
	        get => (string)this["coreUrl"];
            set => this["coreUrl"] = value;
        }

	    /// <summary>
	    /// Share Url. It should contain Scheme, Host and Port of the Share Web Service. Like: http://localhost:40010.
	    /// </summary>
	    [ConfigurationProperty("shareUrl", DefaultValue = "http://localhost:40010")]
	    public string ShareUrl
	    {
            get => (string)this["shareUrl"];
            set => this["shareUrl"] = value;
        }

        /// <summary>
        /// If this web-site is used for version update then for detail page it's require Changes Site Url. It redirect users to the specified page for every version update, where '{0}' - placeholder for product build version, for example 2023.1.1.
        /// </summary>
        [ConfigurationProperty("detailsUrl", DefaultValue = "https://www.vendor.example/en/changes/reports-server?build={0}")]
	    public string DetailsUrl
	    {
            // The value is used as a format pattern. "{0}" is replaced with a build string, so a
            // build of 2023.1.1 gives "...?build=2023.1.1".
            get => (string)this["detailsUrl"];
            set => this["detailsUrl"] = value;
        }

		/// <summary>
		/// Service option Web-Site Link. If it is specified, access is provided to the site via the Support Button at the bottom of the Home window. If it is not specified, the Support Button is hidden.
		/// </summary>
		[ConfigurationProperty("homeUrl", DefaultValue = "https://www.vendor.example/")]
		public string HomeUrl
		{
            // Per the summary, an empty value hides the Support Button.
            get => (string)this["homeUrl"];
            set => this["homeUrl"] = value;
        }

        /// <summary>
        /// Service option Support-Site Link. If specified, a link to the site is displayed in the Support window.
        /// </summary>
        [ConfigurationProperty("supportUrl", DefaultValue = "https://www.vendor.example/support/")]
		public string SupportUrl
		{
            get => (string)this["supportUrl"];
            set => this["supportUrl"] = value;
        }

		/// <summary>
		/// Static Logo Link. If specified, displays a static logo (copyright logo) at on the Login page.
		/// </summary>
		[ConfigurationProperty("logoUrl", DefaultValue = "https://admin.vendor.example/logos/logo.png")]
		public string LogoUrl
		{
            get => (string)this["logoUrl"];
            set => this["logoUrl"] = value;
        }
    }
}
