using System;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Tells that a control scrolled its content by one of its scroll bars.
	/// </summary>
	public class ScrollValueChangedEventArgs: EventArgs
	{
	}
}
