namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Holds the delegates that the items of the bars share.
	/// </summary>
	public partial class DotNetBarManager
	{
		/// <summary>
		/// Represents the method that handles the PopupOpen event of an item.
		/// </summary>
		public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);
	}
}
