/*
 * Declares a disposable client for live table changes, named for SignalR. Callers connect with
 * ConnectAsync, subscribe or unsubscribe by table key, and handle one event for each kind of
 * record or column change, each event with its own argument type. An Error event carries a string.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Base.AppsDatabase.SignalR.Event;

namespace Stimulsoft.Base.AppsDatabase;

public interface IStiTableSyncSignalRClient : IDisposable
{
    string ConnectionId { get; }

    event Action<StiRecordMovedArg> RecordMoved;

    event Action<StiRecordsDeletedArg> RecordsDeleted;

    event Action<StiRecordCreatedArg> RecordCreated;

    event Action<StiRecordUpdatedArg> RecordUpdated;

    event Action<StiColumnDeletedArg> ColumnDeleted;

    event Action<StiColumnCreatedArg> ColumnCreated;

    event Action<StiColumnUpdatedArg> ColumnUpdated;

    event Action<string> Error;

    Task ConnectAsync();

    Task SubscribeToTableAsync(string tableKey);

    Task UnsubscribeFromTableAsync(string tableKey);
}
