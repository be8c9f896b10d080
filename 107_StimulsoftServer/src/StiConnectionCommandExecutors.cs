/*
 * Executes connection-related server commands: each nested executor casts context.Command to its
 * own command type, validates inputs through chained MakeWrong checks, does its work and, when
 * nothing stops it, ends with MakeFine(true). Authorize and RetrieveFiles resolve a remote storage
 * helper from ConnectionIdent and ConnectionString, while RetrieveSchema, RunQuery and Test
 * resolve a connection helper and delegate to it. Download and Upload check keys, workspace access
 * and permissions on two items, then optionally save a locked loader notification for the
 * transfer. Refresh validates one item and hands a cloned command to StiTaskCenter.Run, whose task
 * saves the item and builds a data snapshot. Every executor catches exceptions and reports them
 * through MakeWrong(ex, true).
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds one StiCommandExecutor subclass per connection command and no fields of its own.
    /// </summary>
    internal static class StiConnectionCommandExecutors
    {
        /// <summary>
        /// Obtains authorization info from a remote storage helper for the given connection and
        /// puts it in command.ResultInfo.
        /// </summary>
        internal class Authorize : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.Authorize;
                try
                {
                    // Each chained check ends in a bool, and || stops at the first one that is
                    // true, after which the method returns, so later checks never run. A blank
                    // ConnectionString, a null ConnectionIdent or an empty session user key stops
                    // the command here.
                    if (command.MakeWrong().IsNullOrWhiteSpace(command.ConnectionString).IsNotSpecified("ConnectionString") ||
                        command.MakeWrong().IsNull(command.ConnectionIdent).IsNotSpecified("ConnectionIdent") ||
                        command.MakeWrong().IsEmptyKey(SessionKey.Do(command).UserKey).IsNotRecognized("UserKey")) return;

                    // ConnectionIdent.Value is read only after the null check above has passed.
                    var helper = StiRemoteStorageConnectionHelper.GetRemoteStorageHelper(command.ConnectionIdent.Value, command.ConnectionString);
                    if (command.MakeWrong().IsNull(helper).Get(StiNotice.Create("Remote Storage Helper is not found!"))) return;

                    command.ResultInfo = helper.GetAuthorizationInfo(command.InputInfo);
                    // A null result from the helper is treated as a failure rather than an empty
                    // success, so MakeFine is not reached.
                    if (command.ResultInfo == null)
                    {
                        command.MakeWrong(StiNotice.Create("Authorization process cannot be complete now!"), true);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Validates a transfer from a storage item into an item and optionally saves a loader
        /// notification for it; no transfer code runs in this method.
        /// </summary>
        internal class Download : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.Download;

                try
                {
                    // All five keys are checked for format first; only ItemKey and StorageItemKey
                    // are additionally required to be non-empty.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.StorageItemKey).IsNotCorrect("StorageItemKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey") ||

                        command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey") ||
                        command.MakeWrong().IsEmptyKey(command.StorageItemKey).IsNotSpecified("StorageItemKey")) return;

                    // Both items come from the same StiItems table; each must exist and pass
                    // IsDenied, which takes context.IsCore and the message used when the item lies
                    // outside the caller's workspace.
                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item") ||
                        command.MakeWrong().IsDenied(item, context.IsCore, "You can download data only to the item in your workspace!")) return;

                    var storageItem = StiItems.Table.Get(command.StorageItemKey);
                    if (command.MakeWrong().IsNull(storageItem).IsNotFound("StorageItem") ||
                        command.MakeWrong().IsDenied(storageItem, context.IsCore, "You can download data only from the storage item in your workspace!")) return;

                    // The source storage item is checked for View and the destination item for
                    // Modify; a true result from Check ends the method before any notification is
                    // saved.
                    if (context.Permissions.Check(storageItem, StiPermissions.View, command)) return;

                    if (context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    // A notification key already present in StiNotifications is rejected rather
                    // than reused.
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    // The notification is Locked and of Loader type; its title names the
                    // destination item and its message passes the storage item first, then the
                    // item, matching the transfer direction.
                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Title = StiNotice.NotificationTitleItemTransferring(item.Name),
                            Message = StiNotice.NotificationTransferring(storageItem.Name, item.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Loader
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Refreshes a data table item by building a new snapshot in a task run through
        /// StiTaskCenter, then saves a loader notification for the refresh when that succeeds.
        /// </summary>
        internal class Refresh : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.Refresh;

                try
                {
                    // Keys are format-checked as in Download; only ItemKey must be non-empty here,
                    // since TaskKey and NotificationKey are filled in below.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey") ||

                        command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotFound("Item") ||
                        command.MakeWrong().IsDenied(item, context.IsCore, "You can refresh only item in your workspace!")) return;

                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    // An empty UserKey falls back to the session's user, so the notification below
                    // gets an owner even when the caller sent none.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;

                    // The same task key goes into TaskKey and ResultTaskKey, so the caller gets
                    // back the key that RefreshDataTableItem later marks finished.
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // The clone is taken after the keys are settled, so the task works with the
                    // final TaskKey, NotificationKey and UserKey, while the original command
                    // receives the outcome through Make.
                    var refreshCommand = command.Clone() as StiConnectionCommands.Refresh;
                    StiTaskCenter.Run(context, () =>
                    {
                        var result = this.RefreshItem(context, refreshCommand, item);
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });

                    // command.ResultSuccess, which the task body sets through Make, decides
                    // whether the notification is saved and MakeFine is reached.
                    if (!command.ResultSuccess) return;

                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Title = StiNotice.NotificationTitleItemRefreshing(item.Name),
                            Message = StiNotice.NotificationItemWaitingProcessing(item.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Loader
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }

            /// <summary>
            /// Dispatches by runtime item type: StiDataTableItem gets a snapshot, StiCloudFileItem
            /// goes to a method that throws, and any other type throws StiNotSupportedException
            /// naming the item.
            /// </summary>
            private StiTaskResult RefreshItem(StiCommandContext context, StiConnectionCommands.Refresh command, StiItem item)
            {
                if (item is StiDataTableItem)
                    return RefreshDataTableItem(context, command, item);
                else if (item is StiCloudFileItem)
                    return RefreshCloudFileItem(context, command, item);

                throw new StiNotSupportedException("Specified item " + item.Name + " is not support refresh operation!");
            }


            /// <summary>
            /// Saves the item under the command's session key first, then creates the snapshot from
            /// it for the session user; the snapshot's success and notice are copied both to the
            /// task key, marking the task finished, and to the returned StiTaskResult.
            /// </summary>
            private static StiTaskResult RefreshDataTableItem(StiCommandContext context, StiConnectionCommands.Refresh command, StiItem item)
            {
                context.Items.SaveByCommand(item, command.SessionKey);
                var snapshotResult = StiDataWorker.Snapshot.CreateNewFromItem(null, item, null, null, SessionKey.Do(command).UserKey, null);

                command.TaskKey.MakeFinished(snapshotResult.ResultSuccess, snapshotResult.ResultNotice);

                return StiTaskResult.Make(snapshotResult.ResultSuccess, snapshotResult.ResultNotice);
            }

            /// <summary>
            /// Refreshing cloud file items is not supported; every call throws.
            /// </summary>
            private static StiTaskResult RefreshCloudFileItem(StiCommandContext context, StiConnectionCommands.Refresh command, StiItem item)
            {
                throw new StiNotSupportedException();
            }
        }

        /// <summary>
        /// Lists the files in command.Folder through a remote storage helper and stores the list in
        /// ResultFiles; a null list counts as failure.
        /// </summary>
        internal class RetrieveFiles : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.RetrieveFiles;
                try
                {
                    // Same connection and user checks as Authorize, in the same order.
                    if (command.MakeWrong().IsNullOrWhiteSpace(command.ConnectionString).IsNotSpecified("ConnectionString") ||
                        command.MakeWrong().IsNull(command.ConnectionIdent).IsNotSpecified("ConnectionIdent") ||
                        command.MakeWrong().IsEmptyKey(SessionKey.Do(command).UserKey).IsNotRecognized("UserKey")) return;

                    var helper = StiRemoteStorageConnectionHelper.GetRemoteStorageHelper(command.ConnectionIdent.Value, command.ConnectionString);
                    if (command.MakeWrong().IsNull(helper).Get(StiNotice.Create("Remote Storage Helper is not found!"))) return;

                    command.ResultFiles = helper.RetrieveFiles(command.Folder);
                    if (command.ResultFiles == null)
                    {
                        command.MakeWrong("Retrieve Files Failed!", true);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Asks a data source connection helper for the schema under RootElement; a helper of
        /// another type becomes null through the as-cast and is reported as not found.
        /// </summary>
        internal class RetrieveSchema : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.RetrieveSchema;
                try
                {
                    if (command.MakeWrong().IsNullOrWhiteSpace(command.ConnectionString).IsNotSpecified("ConnectionString") ||
                        command.MakeWrong().IsNull(command.ConnectionIdent).IsNotSpecified("ConnectionIdent") ||
                        command.MakeWrong().IsEmptyKey(SessionKey.Do(command).UserKey).IsNotRecognized("UserKey")) return;

                    var helper = StiConnectionHelper.GetHelper(command.ConnectionIdent.Value, command.ConnectionString) as StiDataSourceConnectionHelper;
                    if (command.MakeWrong().IsNull(helper).IsNotFound(command.ConnectionIdent + "Data Source Connection Helper")) return;

                    command.ResultSchema = helper.RetrieveSchema(command.RootElement);
                    // Returns without MakeFine when the command's success flag is not set after
                    // the retrieval.
                    if (!command.ResultSuccess) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Runs a paged query through an SQL connection helper and serializes the first result
        /// table into ResultData.
        /// </summary>
        internal class RunQuery : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.RunQuery;
                try
                {
                    // Count must lie in 0..5000 inclusive and Index must be 0 or more; for example
                    // Count 5000 passes while 5001 is rejected as out of range. QueryActionType
                    // and Type must both be set.
                    if (command.MakeWrong().IsNullOrWhiteSpace(command.ConnectionString).IsNotSpecified("ConnectionString") ||
                        command.MakeWrong().IsNull(command.ConnectionIdent).IsNotSpecified("ConnectionIdent") ||

                        command.MakeWrong().IsTrue(command.Count < 0).OutOfRange("Count < 0") ||
                        command.MakeWrong().IsTrue(command.Count > 5000).OutOfRange("Count > " + 5000) ||
                        command.MakeWrong().IsTrue(command.Index < 0).OutOfRange("Index < 0") ||
                        command.MakeWrong().IsNull(command.QueryActionType).IsNotSpecified("QueryActionType") ||
                        command.MakeWrong().IsNull(command.Type).IsNotSpecified("QueryType")) return;

                    var workspaceKey = SessionKey.Do(command).WorkspaceKey;
                    var userKey = SessionKey.Do(command).UserKey;

                    // The user key is taken from the session, not from the command, and must not
                    // be empty.
                    if (command.MakeWrong().IsEmptyKey(userKey).IsNotRecognized("UserKey")) return;

                    // Two casts narrow the helper, first to StiDataSourceConnectionHelper and then
                    // to StiSqlConnectionHelper; a data source connection that is not SQL fails at
                    // the second check.
                    var helper = StiConnectionHelper.GetHelper(command.ConnectionIdent.Value, command.ConnectionString) as StiDataSourceConnectionHelper;
                    if (command.MakeWrong().IsNull(helper).IsNotFound(command.ConnectionIdent + "Data Source Connection Helper")) return;

                    var sqlConnectionHelper = helper as StiSqlConnectionHelper;
                    if (command.MakeWrong().IsNull(sqlConnectionHelper).IsNotEqual("SQL Query cannot be run for this ConnectionIdent!")) return;

                    // QueryText, Parameters, Index, Count, QueryActionType and Type go to the
                    // helper unchanged; a failed result's notice becomes the command's failure.
                    var result = sqlConnectionHelper.RunQuery(command.QueryText, command.Parameters, command.Index, command.Count, command.QueryActionType, command.Type);
                    if (!result.ResultSuccess)
                    {
                        command.MakeWrong(result.ResultNotice, true);
                        return;
                    }

                    // Only the first table is serialized, in the format given by DataFormatType; a
                    // null data set or one with no tables leaves ResultData untouched while the
                    // command is still marked fine.
                    if (result.ResultDataSet != null && result.ResultDataSet.Tables.Count > 0)
                    {
                        command.ResultData = result.ResultDataSet.Tables[0].WriteToString(command.DataFormatType);
                    }

                    command.MakeFine(true);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Tests a connection after checking that the user may modify the matching item category.
        /// </summary>
        internal class Test : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.Test;
                try
                {
                    if (command.MakeWrong().IsNullOrWhiteSpace(command.ConnectionString).IsNotSpecified("ConnectionString") ||
                        command.MakeWrong().IsNull(command.ConnectionIdent).IsNotSpecified("ConnectionIdent")) return;

                    var helper = StiConnectionHelper.GetHelper(command.ConnectionIdent.Value, command.ConnectionString);
                    if (command.MakeWrong().IsNull(helper).Get("Connection Helper is not found!")) return;

                    // The user check runs after the helper lookup here, unlike Authorize, so an
                    // unknown connection is reported before a missing user.
                    if (command.MakeWrong().IsEmptyKey(SessionKey.Do(command).UserKey).IsNotRecognized("UserKey")) return;

                    // A remote storage helper requires Modify on cloud storage items; any other
                    // helper requires Modify on data source items.
                    var permissions = helper is StiRemoteStorageConnectionHelper
                        ? new StiCommandPermissions
                          {
                              ItemCloudStorages = StiPermissions.Modify
                          }
                        : new StiCommandPermissions
                          {
                              ItemDataSources = StiPermissions.Modify
                          };

                    // Permissions are checked before TestConnection, so a caller lacking them
                    // causes no connection attempt.
                    if (!context.Permissions.Check(permissions, command).ResultSuccess) return;

                    var testResult = helper.TestConnection();
                    // A failed test reports the helper's own notice as the command's error.
                    if (command.MakeWrong().IsFalse(testResult.Success).Get(testResult.Notice)) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }

        /// <summary>
        /// Mirrors Download with the direction reversed: data goes from an item to a cloud storage
        /// item, so the item needs View and the storage item Modify.
        /// </summary>
        internal class Upload : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiConnectionCommands.Upload;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.StorageItemKey).IsNotCorrect("StorageItemKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey") ||
                        command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey") ||

                        command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey") ||
                        command.MakeWrong().IsEmptyKey(command.StorageItemKey).IsNotSpecified("StorageItemKey")) return;

                    var item = StiItems.Table.Get(command.ItemKey);
                    if (command.MakeWrong().IsNull(item).IsNotRecognized("Item") ||
                        command.MakeWrong().IsDenied(item, context.IsCore, "You can upload data only from the item in your workspace!")) return;

                    var storageItem = StiItems.Table.Get(command.StorageItemKey);
                    if (command.MakeWrong().IsNull(storageItem).IsNotSpecified("StorageItem") ||
                        command.MakeWrong().IsDenied(storageItem, context.IsCore, "You can upload data only to the cloud storage item in your workspace!")) return;

                    // Here the notification key is checked before permissions, the reverse of
                    // Download's order, so a duplicate key is reported even to a caller lacking
                    // permission.
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey") ||
                        command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    if (context.Permissions.Check(item, StiPermissions.View, command)) return;

                    if (context.Permissions.Check(storageItem, StiPermissions.Modify, command)) return;

                    // The message passes the item first and the storage item second, matching the
                    // upload direction.
                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Title = StiNotice.NotificationTitleItemTransferring(item.Name),
                            Message = StiNotice.NotificationTransferring(item.Name, storageItem.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Loader
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
                return;
            }
        }
    }
}
