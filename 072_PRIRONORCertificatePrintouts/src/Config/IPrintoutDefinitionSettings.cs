using System;
using Castle.Components.DictionaryAdapter;

namespace PRIRONOR.CertificatePrintouts.Config
{
	/// <summary>
	/// Settings related to certificate printout definition configuration and settings.
	/// </summary>
	[KeyPrefix("printoutDef:")]
	public interface IPrintoutDefinitionSettings
	{
		/// <summary>
		/// Determines whether the loaded definitions of printouts should be cached internally.
		/// If this settings is true, CacheDuration will be ignored and considered as infinite.
		/// Setting affects only (but at least included) PrintoutBridge handling.
		/// </summary>
		bool? CacheEnabled { get; }

		/// <summary>
		/// The duration of the printout definition cache.
		/// </summary>
		TimeSpan? CacheDuration { get; }
	}
}
