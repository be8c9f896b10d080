/*
 * Sends live monitoring updates. When monitor writing is enabled in the config, each method
 * fetches the receivers registered for one source (command, log, processor or task). It then sends
 * each receiver's user a signal that holds a single element. All methods share LockObject, so one
 * notification is assembled and handed off at a time, while StiSignalWorker delivers it on a
 * background task. Every method except ProcessorUpdate logs its exceptions instead of throwing
 * them.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiMonitorSignals;

namespace Stimulsoft.Server
{
    public static class StiMonitorWorker
	{
		internal static object LockObject = new object();

		/// <summary>
		/// Only this method checks the receiver list for null or empty; the others call ForEach on
		/// it directly.
		/// </summary>
		internal static void CommandNew(StiCommand commandIn, StiCommand commandOut)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

			try
			{
				lock (LockObject)
				{
					var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Command);
					if (receivers == null || receivers.Count == 0)
						return;

					var commandInStr = ((StiObject)commandIn).SaveToString();
					var commandOutStr = ((StiObject)commandOut).SaveToString();

					// Both texts are cut to at most 5000 characters. For example, a
					// 12000-character reply keeps its first 5000, while a 300-character one is
					// kept whole.
					commandInStr = commandInStr.Substring(0, Math.Min(5000, commandInStr.Length));
					commandOutStr = commandOutStr.Substring(0, Math.Min(5000, commandOutStr.Length));

					// A single element instance is built once and placed in every receiver's
					// signal.
					var element = new StiCommandElement
					{
						Ident = commandIn.Ident,
						In = commandInStr,
						Out = commandOutStr
					};

					receivers.ForEach(receiver =>
					{
						StiSignalWorker.SendToUser(receiver.UserKey, new NewCommand
						{
							Elements = new List<StiCommandElement> { element }
						});
					});
				}
			}
			catch (Exception e)
			{
				StiLog.Core.WriteError(e);
			}
		}
		
		internal static void LogNew(StiLogElement element)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

			try
			{
				if (element == null)
					return;

				lock (LockObject)
				{
					var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Log);
					receivers.ForEach(receiver =>
					{
						StiSignalWorker.SendToUser(receiver.UserKey, new NewLog
						{
							Elements = new List<StiLogElement> { element }
						});
					});
				}
			}
			catch (Exception e)
			{
				StiLog.Core.WriteError(e);
			}
		}

		/// <summary>
		/// This has no try/catch, so failures while fetching receivers or sending reach the caller.
		/// GetProcessorInfo is called again for each receiver.
		/// </summary>
		internal static void ProcessorUpdate(IStiProcessor processor)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

            if (processor == null)
				return;

			lock(LockObject)
			{
				var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Processor);
				receivers.ForEach(receiver =>
				{
					StiSignalWorker.SendToUser(receiver.UserKey, new UpdateProcessor
					{
						Processors = new List<StiProcessorInfo> { processor.GetProcessorInfo() }
					});
				});
			}
		}
		
		/// <summary>
		/// Deletion sends only the task key, while TaskNew and TaskUpdate send the whole manifest.
		/// </summary>
		internal static void TaskDelete(StiTaskManifest task)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

			try
			{
				if (task == null)
					return;

				lock (LockObject)
				{
					var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Task);
					receivers.ForEach(receiver =>
					{
						StiSignalWorker.SendToUser(receiver.UserKey, new DeleteTask
						{
							TaskKeys = new List<string> { task.Key }
						});
					});
				}
			}
			catch (Exception e)
			{
				StiLog.Core.WriteError(e);
			}
		}
		
		internal static void TaskNew(StiTaskManifest task)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

			try
			{
				if (task == null)
					return;

				lock (LockObject)
				{
					var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Task);
					receivers.ForEach(receiver =>
					{
						StiSignalWorker.SendToUser(receiver.UserKey, new NewTask
						{
							Tasks = new List<StiTaskManifest> { task }
						});
					});
				}
			}
			catch (Exception e)
			{
				StiLog.Core.WriteError(e);
			}
		}
		
		internal static void TaskUpdate(StiTaskManifest task)
		{
			if (!StiServerConfig.Log.AllowWriteToMonitor)
				return;

			try
			{
				if (task == null)
					return;

				lock (LockObject)
				{
					var receivers = StiMonitorReceivers.Table.FetchAll(StiMonitorSource.Task);
					receivers.ForEach(receiver =>
					{
						StiSignalWorker.SendToUser(receiver.UserKey, new UpdateTask
						{
							Tasks = new List<StiTaskManifest> { task }
						});
					});
				}
			}
			catch (Exception e)
			{
				StiLog.Core.WriteError(e);
			}
		}
	}
}
