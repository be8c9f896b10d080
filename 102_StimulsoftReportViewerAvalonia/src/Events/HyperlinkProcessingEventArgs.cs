/*
 * Event data with a hyperlink string and a Processed flag, both of which handlers can set.
 */
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
	public sealed class HyperlinkProcessingEventArgs : EventArgs
	{
		public bool Processed { get; set; }
		public string Hyperlink { get; set; }
		
		public HyperlinkProcessingEventArgs(
			string hyperlink)
		{
			Hyperlink = hyperlink;
		}
	}
}
