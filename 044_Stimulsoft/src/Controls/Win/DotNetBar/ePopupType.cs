namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how the sub items of a button are shown when it opens.
	/// </summary>
	public enum ePopupType
	{
		Menu,
		ToolBar,
		Container,

		/// <summary>
		/// The sub items drop down as a list under the button.
		/// </summary>
		List
	}
}
