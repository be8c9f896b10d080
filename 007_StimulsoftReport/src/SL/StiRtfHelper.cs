/*
 * Declares a public class StiRtfHelper that has no members.
 */
#region Using
#endregion

namespace Stimulsoft.Report.SL
{
	public class StiRtfHelper
    {
    }
}
