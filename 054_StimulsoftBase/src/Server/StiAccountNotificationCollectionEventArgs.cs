/*
 * Event data that groups several notification event arguments in one list, which is null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.Server
{
	public class StiAccountNotificationCollectionEventArgs : EventArgs
	{
		#region Properties
		public List<StiAccountNotificationEventArgs> Messages { get; set; }
		#endregion
	}
}
