/*
 * Two process-wide static account slots, both null until something assigns them.
 */
namespace Stimulsoft.Base.Server
{
	public static class StiAccountSettings
	{
		#region Properties
		public static IStiAccount CurrentAccount { get; set; }
		public static IStiAccount ServerAccount { get; set; }
		#endregion
	}
}
