using System.Configuration;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Config section element for server-wide switches and limits.
    /// </summary>
    public class StiSystemConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Private key on the Server API
		/// </summary>
		[ConfigurationProperty("guestKey", DefaultValue = null)]
		public string GuestKey
		{
			// This property has a null default, unlike the string properties in the other
			// sections, so callers can get null here when the attribute is absent.
			get => (string) this["guestKey"];
            set => this["guestKey"] = value;
        }
		/// <summary>
		/// Value indicating, whether the server should work in a multithreading mode
		/// </summary>
		[ConfigurationProperty("allowThread", DefaultValue = false)]
		public bool AllowThread
		{
			get => (bool) this["allowThread"];
            set => this["allowThread"] = value;
        }
		/// <summary>
		/// Value indicating, whether the server should use a compression
		/// </summary>
		[ConfigurationProperty("allowPacking", DefaultValue = false)]
		public bool AllowPacking
		{
			get => (bool) this["allowPacking"];
            set => this["allowPacking"] = value;
        }
		/// <summary>
		/// Maximum size of the container file
		/// </summary>
		[ConfigurationProperty("maxSolidFileSize", DefaultValue = 100000000L)]
		public long MaxSolidFileSize
		{
			// The default is 100000000, written with an L suffix so that the default matches the
			// long property type.
			get => (long) this["maxSolidFileSize"];
            set => this["maxSolidFileSize"] = value;
        }
		/// <summary>
		/// The time-out value, in seconds, for request the report in the viewer
		/// </summary>
		[ConfigurationProperty("requestTimeoutViewer", DefaultValue = 30)]
		public int RequestTimeoutViewer
		{
			// The value is in seconds, per the summary, with a default of 30. The designer timeout
			// below has the same default.
			get => (int) this["requestTimeoutViewer"];
            set => this["requestTimeoutViewer"] = value;
        }
		/// <summary>
		/// The time-out value, in seconds, for request the report in the designer
		/// </summary>
		[ConfigurationProperty("requestTimeoutDesigner", DefaultValue = 30)]
		public int RequestTimeoutDesigner
		{
			get => (int) this["requestTimeoutDesigner"];
            set => this["requestTimeoutDesigner"] = value;
        }
	}
}
