/*
 * Exception with no message, derived from StiDashboardNotSupportedException, so handlers for that
 * base catch it.
 */
namespace Stimulsoft.Base.Serializing
{
	public class StiDashboardAssemblyIsNotFoundException : StiDashboardNotSupportedException
	{
		public StiDashboardAssemblyIsNotFoundException()
		{
		}
	}
}
