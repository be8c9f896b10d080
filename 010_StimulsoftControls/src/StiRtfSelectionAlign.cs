/*
 * The values start at 1, so a default value of zero matches no member.
 */
namespace Stimulsoft.Controls
{
	public enum StiRtfSelectionAlign
	{
		Left = 1,
		Right = 2,
		Center = 3,
		Justify = 4
	}
}
