/*
 * Selects normal or owner drawing; Normal is zero and therefore the default.
 */
namespace Stimulsoft.Controls
{
	public enum StiTreeViewDrawMode
	{
		Normal = 0,
		OwnerDraw = 1,
	}
}
