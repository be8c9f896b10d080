/*
 * Declares the notification signals. Delete and Refresh carry notification keys, while New and
 * Update carry full StiNotification objects. All four derive directly from StiSignal and differ
 * only in their fixed Ident and payload.
 */
using System.Collections.Generic;
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiNotificationSignals
namespace Stimulsoft.Server.Objects
{
	internal static class StiNotificationSignals
	{
		internal class Delete : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.NotificationDelete;
				}
			}

			public List<string> NotificationKeys { get; set; }
        }

		internal class New : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.NotificationNew;
				}
			}

			public List<StiNotification> Notifications { get; set; }
		}

		/// <summary>
		/// Refresh has the same key-list shape as Delete, so when the signal is handled only Ident
		/// and the runtime type separate a refresh from a deletion.
		/// </summary>
		internal class Refresh : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.NotificationRefresh;
				}
			}

			public List<string> NotificationKeys { get; set; }
		}

		internal class Update : StiSignal
		{
			public override StiSignalIdent Ident
			{
				get
				{
					return StiSignalIdent.NotificationUpdate;
				}
			}

			public List<StiNotification> Notifications { get; set; }
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiNotificationSignals
