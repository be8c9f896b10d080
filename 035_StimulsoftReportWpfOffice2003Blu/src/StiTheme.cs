/*
 * Declares a public, non-partial class with no members and no behavior.
 */
namespace Stimulsoft.Report.Wpf.Office2003BlueTheme
{
	public class StiTheme
	{
    }

}
