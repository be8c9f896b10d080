/*
 * Two main menu styles: Standard, which is 0 and the default, and Enhanced.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiMainMenuType
	{
		Standard,
		Enhanced
	}
}
