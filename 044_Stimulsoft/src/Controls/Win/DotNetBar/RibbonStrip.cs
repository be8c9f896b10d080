using System;
using System.ComponentModel;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The strip of a RibbonControl that shows its tabs, with an optional search box.
	/// </summary>
	public class RibbonStrip
	{
		/// <summary>
		/// Occurs when the search box of the strip is clicked.
		/// </summary>
		public event EventHandler SearchClick;

		/// <summary>
		/// Gets or sets whether the strip shows a search box.
		/// </summary>
		[DefaultValue(false)]
		public bool AllowSearch { get; set; }

		/// <summary>
		/// Gets or sets the hint the empty search box shows.
		/// </summary>
		[DefaultValue("")]
		public string SearchHint { get; set; } = "";

		/// <summary>
		/// Gets or sets the space between the quick access toolbar and the tabs of the strip.
		/// </summary>
		public static int OffsetCaptionContainer { get; set; } = 8;

		/// <summary>
		/// Raises SearchClick.
		/// </summary>
		public void InvokeSearchClick(object sender)
		{
			SearchClick?.Invoke(sender, EventArgs.Empty);
		}
	}
}
