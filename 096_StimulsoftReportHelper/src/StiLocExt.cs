/*
 * Declares a sealed class whose only member is an empty static constructor.
 */
namespace Stimulsoft.Report.Helper
{
	public sealed class StiLocExt
	{
		static StiLocExt()
		{
		}
	}
}
