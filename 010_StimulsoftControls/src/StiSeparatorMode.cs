/*
 * Selects the orientation; Horizontal is zero and therefore the default.
 */
namespace Stimulsoft.Controls
{
	public enum StiSeparatorMode
	{
		Horizontal = 0,
		Vertical = 1
    }
}
