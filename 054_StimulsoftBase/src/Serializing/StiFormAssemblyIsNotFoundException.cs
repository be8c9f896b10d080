/*
 * Exception with no message, derived from StiFormNotSupportedException, so handlers for that base
 * catch it.
 */
namespace Stimulsoft.Base.Serializing
{
	public class StiFormAssemblyIsNotFoundException : StiFormNotSupportedException
	{
		public StiFormAssemblyIsNotFoundException()
		{
		}
	}
}
