/*
 * Carries a loaded item's name and raw bytes.
 */
namespace Stimulsoft.Base.Server
{
	public class StiLoadResult
	{
		/// <summary>
		/// Name starts as an empty string rather than null, while Content stays null until set.
		/// </summary>
		public string Name { get; set; } = "";

		public byte[] Content { get; set; }
	}
}
