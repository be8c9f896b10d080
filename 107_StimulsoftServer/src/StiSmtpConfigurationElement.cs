using System.Configuration;

namespace Stimulsoft.Server
{
	/// <summary>
	/// Config section element for outgoing mail. Each property reads and writes the base indexer
	/// under its attribute name, so a key renamed in the attribute must be renamed in the indexer
	/// too.
	/// </summary>
	public class StiSmtpConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Smtp server name
		/// </summary>
		[ConfigurationProperty("host", DefaultValue = "")]
		public string Host
		{
			get => (string) this["host"];
            set => this["host"] = value;
        }
		/// <summary>
		/// Smtp server port
		/// </summary>
		[ConfigurationProperty("port", DefaultValue = 0)]
		public int Port
		{
			// The default of 0 is kept as the value when the attribute is missing.
			get => (int) this["port"];
            set => this["port"] = value;
        }

		/// <summary>
		/// Smtp user name
		/// </summary>
		[ConfigurationProperty("userName", DefaultValue = "")]
		public string UserName
		{
			get => (string) this["userName"];
            set => this["userName"] = value;
        }
		/// <summary>
		/// Smtp user password
		/// </summary>
		[ConfigurationProperty("password", DefaultValue = "")]
		public string Password
		{
			get => (string) this["password"];
            set => this["password"] = value;
        }
		/// <summary>
		/// Smtp sender email
		/// </summary>
		[ConfigurationProperty("senderEmail", DefaultValue = "")]
		public string SenderEmail
		{
			get => (string) this["senderEmail"];
            set => this["senderEmail"] = value;
        }
		/// <summary>
		/// Value indicating whether enable ssl
		/// </summary>
		[ConfigurationProperty("enableSsl", DefaultValue = false)]
		public bool EnableSsl
		{
			get => (bool) this["enableSsl"];
            set => this["enableSsl"] = value;
        }
		/// <summary>
		/// Smtp email send timeout
		/// </summary>
		[ConfigurationProperty("timeout", DefaultValue = 10000)]
		public int Timeout
		{
			// The default is 10000, a number with no unit given here.
			get => (int) this["timeout"];
            set => this["timeout"] = value;
        }
		/// <summary>
		/// Size of attachment in bytes
		/// </summary>
		[ConfigurationProperty("maxAttachmentSize", DefaultValue = "5000000")]
		public long MaxAttachmentSize
		{
			// The attribute default is the string "5000000" while the property is long, so the
			// cast here relies on the configuration system converting that default to the property
			// type.
			get => (long) this["maxAttachmentSize"];
            set => this["maxAttachmentSize"] = value;
        }
		/// <summary>
		/// Value indicating whether allow auto sharing
		/// </summary>
		[ConfigurationProperty("allowAutoSharing", DefaultValue = false)]
		public bool AllowAutoSharing
		{
			get => (bool) this["allowAutoSharing"];
            set => this["allowAutoSharing"] = value;
        }
	}
}
