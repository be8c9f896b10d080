using System.Collections.Generic;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Describes the bars a DockSite holds, in their order.
	/// </summary>
	public class DocumentDockContainer
	{
		/// <summary>
		/// Gets the bars of the dock site, in their order.
		/// </summary>
		public List<Bar> Documents { get; } = new List<Bar>();
	}
}
