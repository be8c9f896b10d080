namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the kind of a Bar: a toolbar, a menu bar or a status bar.
	/// </summary>
	public enum eBarType
	{
		Toolbar,
		MenuBar,
		StatusBar,
		/// <summary>Another name of Toolbar (the older designers' files).</summary>
		ToolBar = Toolbar
	}
}
