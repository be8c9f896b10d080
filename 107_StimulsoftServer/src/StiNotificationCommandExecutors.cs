/*
 * Nested executors carry out notification commands, each one taking its typed command from the
 * context. Each validates the command's keys and fields with MakeWrong chains, reads or changes
 * the shared StiNotifications.Table, and pushes signals through StiSignalWorker so that clients of
 * the affected users see the change. A failing check returns at once and skips MakeFine. Any
 * exception is recorded with MakeWrong(ex), and MakeFine is reached only when the whole body runs
 * through. Where a user key may be left empty, the executor uses the session's user from
 * SessionKey instead.
 */
#warning Internal developer's classes

using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiNotificationCommandExecutors
    {
        internal class Delete : StiCommandExecutor
        {
            /// <summary>
            /// Removes the listed notifications, then sends each affected owner one Delete signal
            /// with that owner's keys.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Delete;
                try
                {
                    // A chain yields true when its check fails, so the method returns with the
                    // command marked wrong and never reaches MakeFine. A null or empty key list is
                    // rejected here.
                    if (command.MakeWrong().IsTrue(command.NotificationKeys == null || command.NotificationKeys.Count == 0).IsNotSpecified("NotificationKeys")) return;
                    // Any stops at the first key that fails the format check, so at most one error
                    // is recorded for the list.
                    if (command.NotificationKeys.Any(notificationKey => command.MakeWrong().IsNotCorrectKey(notificationKey).IsNotCorrect("NotificationKey"))) return;

                    var notificationsForDelete = new List<StiNotification>();

                    foreach (var notificationKey in command.NotificationKeys)
                    {
                        // Keys with no stored notification are skipped without error. Each found
                        // object is kept before its row is deleted, so its UserKey and Visible
                        // flag are still known for the signal.
                        var notification = StiNotifications.Table.Get(notificationKey);
                        if (notification == null)
                            continue;

                        notificationsForDelete.Add(notification);
                        StiNotifications.Table.Delete(notificationKey);
                    }

                    // Only visible notifications are reported, grouped by owner. For example, keys
                    // A and B of user U1 and key C of user U2 produce two signals: [A,B] to U1 and
                    // [C] to U2.
                    foreach (var groupedPair in notificationsForDelete.Where(e => e.Visible).GroupBy(e => e.UserKey))
                    {
                        var userKey = groupedPair.Key;
                        var keys = groupedPair.Select(e => e.Key).ToList();

                        if (keys.Count > 0)
                            StiSignalWorker.SendToUser(userKey, new StiNotificationSignals.Delete { UserKey = userKey, OwnerUserKey = userKey, NotificationKeys = keys });
                    }
                }
                catch (Exception ex)
                {
                    // The error is recorded on the command instead of being rethrown, and the
                    // early return skips MakeFine.
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class DeleteAll : StiCommandExecutor
        {
            /// <summary>
            /// Deletes one user's notifications that are not locked and are visible, then tells
            /// that user which keys went away.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.DeleteAll;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;

                    // An empty UserKey stands for the session's own user.
                    var userKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;

                    // The fetch has to run before the delete, or the removed rows could not be
                    // read afterwards. It returns locked-free rows whether visible or not, so
                    // hidden ones are filtered out before the signal is built.
                    var notificationsForDelete = StiNotifications.Table.FetchAllNotLocked(userKey);

                    StiNotifications.Table.DeleteAllNotLockedAndVisible(userKey);

                    var keys = notificationsForDelete.Where(e => e.Visible).Select(e => e.Key).ToList();

                    if (keys.Count > 0)
                        StiSignalWorker.SendToUser(userKey, new StiNotificationSignals.Delete { UserKey = userKey, OwnerUserKey = userKey, NotificationKeys = keys });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class FetchAll : StiCommandExecutor
        {
            /// <summary>
            /// Returns a user's notifications in ResultNotifications, either all of them or one
            /// page.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.FetchAll;
                try
                {
                    // The format check runs on the raw key. The emptiness check after the session
                    // fallback catches a session that has no user either.
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;

                    var workingUserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;

                    if (command.MakeWrong().IsEmptyKey(workingUserKey).IsNotSpecified("UserKey")) return;
                    if (command.MakeWrong().IsTrue(command.Index != null && command.Index < 0).IsNotCorrect("Index less zero")) return;
                    if (command.MakeWrong().IsTrue(command.Count != null && command.Count < 0).IsNotCorrect("Count less zero")) return;

                    // Paging applies only when both values are given. For example, Index 20 with
                    // Count 10 calls FetchAll(key, 20, 10). If only one of the two is set, it is
                    // ignored and the full list is returned.
                    if (command.Index != null && command.Count != null)
                        command.ResultNotifications = StiNotifications.Table.FetchAll(workingUserKey, (int)command.Index, (int)command.Count);
                    else
                        command.ResultNotifications = StiNotifications.Table.FetchAll(workingUserKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class Get : StiCommandExecutor
        {
            /// <summary>
            /// Loads one notification by key into ResultNotification.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Get;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.NotificationKey).IsNotSpecified("NotificationKey")) return;
                    
                    // A key that matches no row still ends in MakeFine. ResultNotification then
                    // holds whatever Get returned for the missing row.
                    command.ResultNotification = StiNotifications.Table.Get(command.NotificationKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class GetCount : StiCommandExecutor
        {
            /// <summary>
            /// Puts the number of notifications stored for a user into ResultCount.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.GetCount;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;

                    var workingUserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;

                    if (command.MakeWrong().IsEmptyKey(workingUserKey).IsNotSpecified("UserKey")) return;

                    command.ResultCount = StiNotifications.Table.Count(workingUserKey);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class Save : StiCommandExecutor
        {
            /// <summary>
            /// Creates or updates a notification as a whole object.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Save;
                try
                {
                    if (command.MakeWrong().IsNull(command.Notification).IsNotSpecified("Notification")) return;
                    // UserKey is required. Key may be empty for a new notification.
                    if (command.MakeWrong().IsEmptyKey(command.Notification.UserKey).IsNotSpecified("Notification.UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.Notification.Key).IsNotCorrect("Notification.Key")) return;

                    // The call counts as an update only when the key is non-empty and a row with
                    // that key exists. A non-empty key with no row is treated as a create and must
                    // then pass the Title and Message checks.
                    var isUpdate = !StiKeyHelper.IsEmptyKey(command.Notification.Key) && StiNotifications.Table.Exists(command.Notification.Key);
                    if (!isUpdate)
                    {
                        if (command.MakeWrong().IsNull(command.Notification.Title).IsNotSpecified("Notification.Title")) return;
                        if (command.MakeWrong().IsNull(command.Notification.Message).IsNotSpecified("Notification.Message")) return;
                    }

                    // The key is written back before saving, so the stored row and the signal both
                    // carry the key that is actually used.
                    command.Notification.Key = StiKeyHelper.GetOrGeneratedKey(command.Notification.Key);

                    StiNotifications.Table.Save(command.Notification);

                    if (!StiKeyHelper.IsEmptyKey(command.Notification.UserKey) && command.Notification.Visible)
                    {
                        // Existing rows produce an Update signal and new ones a New signal.
                        // Notifications that are not visible are saved without any signal.
                        if (isUpdate)
                            StiSignalWorker.SendToUser(command.Notification.UserKey, new StiNotificationSignals.Update { Notifications = command.Notification.ToNotifications(), OwnerUserKey = command.Notification.UserKey });
                        else
                            StiSignalWorker.SendToUser(command.Notification.UserKey, new StiNotificationSignals.New { Notifications = new List<StiNotification> { command.Notification }, OwnerUserKey = command.Notification.UserKey });
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class Send : StiCommandExecutor
        {
            /// <summary>
            /// Creates a new notification for one user or for every user of a workspace, and
            /// signals each one as it is made.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Send;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) return;
                    // At least one of the two keys must be non-empty.
                    if (command.MakeWrong().IsTrue(StiKeyHelper.IsEmptyKey(command.UserKey) && StiKeyHelper.IsEmptyKey(command.WorkspaceKey)).IsNotSpecified("UserKey or WorkspaceKey")) return;

                    if (command.MakeWrong().IsNull(command.Title).IsNotSpecified("Title")) return;
                    if (command.MakeWrong().IsNull(command.Message).IsNotSpecified("Message")) return;

                    var userKeys = new List<string>();
                    // A WorkspaceKey takes precedence. When it is set, the recipients are the
                    // users FetchAll returns for the workspace, and UserKey does not add a
                    // recipient.
                    if (!StiKeyHelper.IsEmptyKey(command.WorkspaceKey))
                    {
                        StiUsers.Table.FetchAll(command.WorkspaceKey, false, false).ForEach(e => userKeys.Add(e.Key));
                    }
                    else
                    {
                        userKeys.Add(command.UserKey);
                    }

                    foreach (var userKey in userKeys)
                    {
                        var notification = new StiNotification
                        {
                            Message = command.Message,
                            Title = command.Title,
                            UserKey = userKey
                        };

                        // Optional fields are copied only when present, so an absent Locked,
                        // Progress or Type keeps whatever value the new StiNotification already
                        // holds.
                        if (command.Locked != null)
                            notification.Locked = (bool)command.Locked;

                        if (command.Progress != null)
                            notification.Progress = command.Progress;

                        if (command.Type != null)
                            notification.Type = (StiNotificationType)command.Type;

                        StiNotifications.Table.Create(notification);

                        // The signal goes to the command's UserKey and to its WorkspaceKey,
                        // whichever are non-empty, not to the loop's userKey. With a workspace of
                        // three users, the workspace therefore receives three New signals, one per
                        // created notification.
                        if (notification.Visible)
                        {
                            var signal = new StiNotificationSignals.New { Notifications = new List<StiNotification> { notification }, UserKey = userKey, OwnerUserKey = userKey };

                            if (!StiKeyHelper.IsEmptyKey(command.UserKey))
                                StiSignalWorker.SendToUser(command.UserKey, signal);

                            if (!StiKeyHelper.IsEmptyKey(command.WorkspaceKey))
                                StiSignalWorker.SendToWorkspace(command.WorkspaceKey, signal);
                        }
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class Show : StiCommandExecutor
        {
            /// <summary>
            /// Makes hidden notifications visible and announces them to their owners as new.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Show;
                try
                {
                    if (command.MakeWrong().IsTrue(command.NotificationKeys == null || command.NotificationKeys.Count == 0).IsNotSpecified("NotificationKeys")) return;
                    if (command.NotificationKeys.Any(notificationKey => command.MakeWrong().IsNotCorrectKey(notificationKey).IsNotCorrect("NotificationKey"))) return;

                    var notificationsForShow = new List<StiNotification>();

                    foreach (var notificationKey in command.NotificationKeys)
                    {
                        var notification = StiNotifications.Table.Get(notificationKey);
                        if (notification == null)
                            continue;

                        // Notifications that are already visible are left unchanged and are not
                        // announced again.
                        if (notification.Visible)
                            continue;

                        notificationsForShow.Add(notification);

                        // Created is reset to the current UTC time, so the notification is dated
                        // from when it was shown, not from when it was stored.
                        notification.Created = DateTime.UtcNow;
                        notification.Visible = true;

                        StiNotifications.Table.Save(notification);
                    }

                    // One New signal per owner carries the full notification objects, not only
                    // their keys.
                    foreach (var groupedPair in notificationsForShow.GroupBy(e => e.UserKey))
                    {
                        var userKey = groupedPair.Key;
                        var keys = groupedPair.Select(e => e.Key).ToList();

                        if (keys.Count > 0)
                            StiSignalWorker.SendToUser(userKey, new StiNotificationSignals.New { Notifications = groupedPair.ToList(), UserKey = userKey, OwnerUserKey = userKey });
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }

        internal class Update : StiCommandExecutor
        {
            /// <summary>
            /// Applies a partial change to one notification. A null command field means that field
            /// is left as stored.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiNotificationCommands.Update;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.NotificationKey).IsNotSpecified("NotificationKey")) return;

                    var notification = StiNotifications.Table.Get(command.NotificationKey);
                    // A key that matches no row is reported as not found and ends the command.
                    if (command.MakeWrong().IsNull(notification).WithSpecifiedKeyIsNotFound("Notification")) return;

                    if (command.Title != null)
                        notification.Title = command.Title;

                    if (command.Message != null)
                        notification.Message = command.Message;

                    if (command.Locked != null)
                        notification.Locked = (bool)command.Locked;

                    if (command.Type != null)
                    {
                        notification.Type = (StiNotificationType)command.Type;

                        // Changing the type to anything other than Progress clears Progress. The
                        // Progress step runs after this, so a command that sets both a
                        // non-Progress type and a Progress value still ends with that value
                        // stored.
                        if (notification.Type != StiNotificationType.Progress)
                            notification.Progress = null;
                    }

                    if (command.Progress != null)
                        notification.Progress = command.Progress;

                    StiNotifications.Table.Save(notification);

                    // Only visible notifications that have an owner are signalled. The change
                    // itself is saved either way.
                    if (notification.Visible)
                    {
                        var signal = new StiNotificationSignals.Update { Notifications = notification.ToNotifications(), OwnerUserKey = notification.UserKey };

                        if (!StiKeyHelper.IsEmptyKey(notification.UserKey))
                            StiSignalWorker.SendToUser(notification.UserKey, signal);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }
                command.MakeFine();
            }
        }
    }
}
