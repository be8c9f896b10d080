/*
 * Kinds of button in a database list: favorite, toggle and recent.
 */
namespace Stimulsoft.Report.Design
{
	public enum StiDbButtonType
	{
		FavoriteButton,
		ToggleButton,
		RecentButton
	}
}
