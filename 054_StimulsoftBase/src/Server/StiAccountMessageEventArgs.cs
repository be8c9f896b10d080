/*
 * Event data for an account message; Title and Message are public, while Icon and Button can be
 * read and set only inside this assembly.
 */
using System;

namespace Stimulsoft.Base.Server
{
	public class StiAccountMessageEventArgs : EventArgs
	{
		#region Properties
		public string Title { get; set; }
		public string Message { get; set; }
		internal StiAccountMessageIcon Icon { get; set; }
		internal StiAccountMessageButton Button { get; set; }
		#endregion
	}
}
