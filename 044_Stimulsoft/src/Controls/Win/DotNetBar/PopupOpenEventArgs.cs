using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Provides data for the PopupOpen event of an item. Setting Cancel keeps the popup closed.
	/// </summary>
	public class PopupOpenEventArgs: EventArgs
	{
		/// <summary>
		/// Set to true to keep the popup closed.
		/// </summary>
		public bool Cancel=false;
	}
}
