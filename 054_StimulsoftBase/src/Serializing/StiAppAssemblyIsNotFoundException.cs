/*
 * Exception with no message, derived from StiAppNotSupportedException, so handlers for that base
 * catch it.
 */
namespace Stimulsoft.Base.Serializing
{
	public class StiAppAssemblyIsNotFoundException : StiAppNotSupportedException
	{
		public StiAppAssemblyIsNotFoundException()
		{
		}
	}
}
