/*
 * Whether a style tool reads a style, GetStyle, or applies one, SetStyle.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiStyleToolAction
	{
		GetStyle,
		SetStyle
	}
}
