/*
 * Pushes signals to the active sessions of a user or a workspace. Single-signal overloads wrap the
 * signal in a list, then a thread-pool task looks up the active sessions so callers never wait for
 * delivery. For each signal, SendToSessions splits large item lists into batches and routes
 * monitor signals only to monitor-device sessions, and all others only to the remaining sessions.
 * SendSignals stamps each signal for its target session, passes it to StiSignalHub and logs it.
 * Errors on the background task are logged and never reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiNotificationSignals;

namespace Stimulsoft.Server
{
    internal class StiSignalWorker
	{
		public static void SendToUser(string userKey, StiSignal signal)
		{
            if (signal == null)
                return;

			SendToUser(userKey, signal.ToSignals());
        }

		/// <summary>
		/// Unlike SendToWorkspace, a null or empty list is not rejected here. A null list throws
		/// inside the task and is only logged.
		/// </summary>
		public static void SendToUser(string userKey, List<StiSignal> signals)
		{
            Task.Run(() =>
			{
				try
				{
					if (StiKeyHelper.IsEmptyKey(userKey))
						return;

					var sessions = StiSessions.Table.FetchAllActiveForUser(userKey);
					if (sessions == null || sessions.Count == 0)
						return;

					signals.ForEach(signal => SendToSessions(sessions, signal));
				}
				catch (Exception e)
				{
					StiLog.WriteException(e);
				}
			});
		}

		public static void SendToWorkspace(string workspaceKey, StiSignal signal)
		{
            if (signal == null)
                return;

			SendToWorkspace(workspaceKey, signal.ToSignals());
        }

		public static void SendToWorkspace(string workspaceKey, List<StiSignal> signals)
		{
			if (signals == null || signals.Count == 0)
				return;

			Task.Run(() =>
			{
				try
				{
					if (StiKeyHelper.IsEmptyKey(workspaceKey))
						return;

					var sessions = StiSessions.Table.FetchAllActiveForWorkspace(workspaceKey);
					if (sessions == null || sessions.Count == 0)
						return;

					signals.ForEach(signal => SendToSessions(sessions, signal));
				}
				catch (Exception e)
				{
					StiLog.WriteException(e);
				}
			});
		}

		public static List<StiSignal> FetchAndProcessAll(string sessionKey)
		{
            return StiSignalHub.FetchAndProcessAll(sessionKey);
		}

		/// <summary>
		/// Batching applies only to item signals with more than 10 items. Clones with 10 items each
		/// are split off while more than 20 remain. Example: 45 items become clones of 10, 10 and
		/// 10, then the original signal with 15. With 15 items nothing is split. The removals are
		/// made on the list read from the original signal's Items, so the original is sent last to
		/// carry the remainder.
		/// </summary>
		private static void SendToSessions(List<StiSession> sessions, StiSignal signal)
		{
			var listOfSignals = new List<StiSignal>();

			var itemsSignal = signal as IStiItemsSignal;
            if (itemsSignal != null && itemsSignal.Items.Count > 10)
			{
				var items = itemsSignal.Items;
				while (items.Count > 20)
				{
					// ReSharper disable once PossibleNullReferenceException
					var newSignal = signal.Clone() as StiSignal;
					((IStiItemsSignal) newSignal).Items = items.Take(10).ToList();
					items.RemoveRange(0, 10);

					listOfSignals.Add(newSignal);
				}

				listOfSignals.Add(signal);
			}
			else
			{
				listOfSignals.Add(signal);
			}

            if (signal is IStiMonitorSignal)
                SendSignals(sessions.Where(s => s.Device is StiMonitorDevice).ToList(), listOfSignals);
			else
                SendSignals(sessions.Where(s => !(s.Device is StiMonitorDevice)).ToList(), listOfSignals);
		}

		/// <summary>
		/// The same signal objects are reused for every session. Key, SessionKey and UserKey are
		/// overwritten for each session just before StiSignalHub.Send, so each send gets a fresh
		/// key.
		/// </summary>
		private static void SendSignals(List<StiSession> sessions, List<StiSignal> signals)
		{
            sessions.ForEach(session => signals.ForEach(signal =>
			{
				signal.Key = StiKeyHelper.GenerateKey();
                signal.SessionKey = session.Key;
				signal.UserKey = session.UserKey;

				StiSignalHub.Send(signal);
				WriteSignalLog(signal);
			}));
		}

		/// <summary>
		/// Monitor signals are not logged. For progress signals, a PageIndex of 0 leaves out the
		/// page part, and Progress 0.456 is logged as 45.6%. An Update logs one line per
		/// notification that has Progress set and nothing for the others.
		/// </summary>
		private static void WriteSignalLog(StiSignal signal)
        {
			if (signal is IStiMonitorSignal)
				return;

			var userName = UserKey.Do(signal.UserKey).UserName;

			switch (signal)
            {
                case StiProgressSignal progress:
                    {
                        var pages = progress.PageIndex == 0 ? string.Empty : $"{progress.PageIndex} pages, ";
                        StiLog.Signals.WriteInformation("Signals.{0}, Progress: {1:N1}%, {2}{3}",
                            signal.Ident,
                            progress.Progress * 100,
                            pages,
                            userName);
                        break;
                    }
                case Update update:
                    {
                        update.Notifications.ForEach(notification =>
                        {
                            if (notification.Progress != null)
                            {
                                StiLog.Signals.WriteInformation("Signals.{0}, Progress: {1:N1}%, {2}",
                                    signal.Ident,
                                    notification.Progress * 100,
                                    userName);
                            }
                        });
                        break;
                    }
                default:
                    {
                        StiLog.Signals.WriteInformation("Signals.{0}, {1}", signal.Ident, userName);
                        break;
                    }
            }
        }
	}
}
