using System;

namespace Stimulsoft.Controls.Win.DotNetBar.Controls
{
	/// <summary>
	/// A control hosted in a ScrollbarControl that tells the host when its scroll bars change: when
	/// its non-client area (where its scroll bars stand) changes size and when it scrolls.
	/// </summary>
	public interface IScrollBarOverrideSupport
	{
		event EventHandler NonClientSizeChanged;

		event EventHandler<ScrollValueChangedEventArgs> ScrollBarValueChanged;
	}
}
