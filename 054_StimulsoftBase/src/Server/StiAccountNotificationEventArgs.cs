/*
 * Event data for one account notification; outside this assembly only Message is visible. The
 * title, pre-message text, icon, button, untyped build object and renew URL are internal, and
 * every property is null or default until set.
 */
using System;

namespace Stimulsoft.Base.Server
{
	public class StiAccountNotificationEventArgs : EventArgs
	{
		#region Properties
		internal StiNotice Title { get; set; }

		internal string BeforeTextMessage { get; set; }

		public StiNotice Message { get; set; }

		internal StiAccountMessageIcon Icon { get; set; }

		internal StiAccountMessageButton Button { get; set; }

		internal object Build { get; set; }

		internal string ActionRenewUrl { get; set; }

		#endregion
	}
}
