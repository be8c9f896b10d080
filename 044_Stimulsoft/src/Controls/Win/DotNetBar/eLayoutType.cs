namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a Bar lays out its items: as a toolbar or as a dock container of panels.
	/// </summary>
	public enum eLayoutType
	{
		Toolbar,
		DockContainer,
		TaskList
	}
}
