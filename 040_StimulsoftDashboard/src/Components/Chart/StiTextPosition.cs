namespace Stimulsoft.Dashboard.Components.Chart
{
	// Represents the position of the title.
	public enum StiTextPosition
	{
		// Specifies a title at the top left of the visible area.
		LeftTop,

		// Specifies a title at the bottom left of the visible area.
		LeftBottom,

		// Specifies a title at the center top of the visible area.
		CenterTop,

		// Specifies a title at the center bottom of the visible area.
		CenterBottom,

		// Specifies a title at the top right of the visible area.
		RightTop,

		// Specifies a title at the bottom right of the visible area.
		RightBottom
	}
}
