/*
 * Executes server commands for schedulers, signals and software information, one nested executor
 * class per command. Each RunCommand casts the context's command to its own type and runs a chain
 * of guard checks. A guard that reports a problem makes the method return before MakeFine, and any
 * thrown exception is routed to MakeWrong instead. Scheduler executors load the item from
 * StiItems.Table, check workspace access and the plan's AllowSchedulers flag, and only then act on
 * the scheduler. Signal executors read or push signals through StiSignalWorker, and the software
 * executors report license, plan and about data.
 */
namespace Stimulsoft.Server {
    using System;
    using System.IO;
    using Newtonsoft.Json;
    using Stimulsoft.Base;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Stimulsoft.Base.Data;
    using Stimulsoft.Base.Helpers;
    using Stimulsoft.Base.Licenses;
    using Stimulsoft.Base.Plans;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Report;
    using Stimulsoft.Server.Helpers;
    using Stimulsoft.Server.Objects;
    using Stimulsoft.Server.Connect;
    
    
    #pragma warning disable  

    internal static class StiSchedulerCommandExecutors {
        
        /// <summary>
        /// Reads the current status of one scheduler item; it only reads, so nothing is saved and
        /// no signal is sent.
        /// </summary>
        internal class GetStatus : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSchedulerCommands.GetStatus command = context.Command as StiSchedulerCommands.GetStatus;
                try {
                    // The key is first checked for a valid form and then for being non-empty, so a
                    // malformed key and a missing key give different errors.
                    if (command.MakeWrong().IsNotCorrectKey(command.SchedulerItemKey).IsNotCorrect("SchedulerItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.SchedulerItemKey).IsNotSpecified("SchedulerItemKey")) return;
                    var item = StiItems.Table.Get(command.SchedulerItemKey);
                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    // The workspace check runs before the type check, so a caller outside the
                    // workspace learns nothing about what kind of item the key points to.
                    if (command.IsDenied(item, context.IsCore, "You can get status of the scheduler only from your workspace!")) return;
                    var schedulerItem = item as StiSchedulerItem;
                    if (command.MakeWrong().IsNull(schedulerItem).SpecifiedItemIsNot("SchedulerItem")) return;
                    if (command.MakeWrong().IsNull(schedulerItem.Scheduler).IsNotSpecified("SchedulerItem.Scheduler")) return;
                    // The plan comes from the item's workspace, not the caller's, so it is the
                    // owning workspace's plan that must allow schedulers.
                    var plan = StiPlanHelper.GetPlan(schedulerItem.WorkspaceKey);
                    if (command.MakeWrong().IsFalse(plan.AllowSchedulers).AccessDenied("Schedulers is not allowed")) return;
                    command.ResultStatus = schedulerItem.Scheduler.GetStatus();
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Starts a scheduler run on demand through the task center and, if requested, creates a
        /// locked notification that tracks it.
        /// </summary>
        internal class Run : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSchedulerCommands.Run command = context.Command as StiSchedulerCommands.Run;
                // Declared outside the try so the item name gathered inside it can be passed to
                // MakeFine afterwards.
                string itemName = null;
                try {
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.SchedulerItemKey).IsNotCorrect("SchedulerItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.SchedulerItemKey).IsNotSpecified("SchedulerItemKey")) return;
                    var item = StiItems.Table.Get(command.SchedulerItemKey);
                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (command.IsDenied(item, context.IsCore, "You can run scheduler only from your workspace!")) return;
                    var schedulerItem = item as StiSchedulerItem;
                    if (command.MakeWrong().IsNull(schedulerItem).SpecifiedItemIsNot("SchedulerItem")) return;
                    var scheduler = schedulerItem.Scheduler;
                    if (command.MakeWrong().IsNull(scheduler).IsNotSpecified("SchedulerItem.Scheduler")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    // A notification key that is already in use is rejected, so the notification
                    // saved below cannot overwrite an existing one.
                    if (command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;
                    var plan = StiPlanHelper.GetPlan(schedulerItem.WorkspaceKey);
                    if (command.MakeWrong().IsFalse(plan.AllowSchedulers).AccessDenied("Schedulers is not allowed")) return;

                    itemName = schedulerItem.Name;
                    var title = StiNotice.NotificationTitleSchedulerRunning(schedulerItem.Name);
                    // An empty UserKey falls back to the session's user, so the task and the
                    // notification always carry a user.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    // The same key becomes both the task key and the result, so the caller can
                    // track the task it started; an empty key gets a new one.
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);
                    // Type Run marks a manual start, unlike the Schedule type that SetStatus
                    // queues, and the item's current StateKey travels with the task.
                    StiTaskCenter.Run(context, new StiSchedulerTasks.Run {
                        AllowNotifications = command.AllowNotifications,
                        AllowSignals = command.AllowSignals,
                        Key = command.TaskKey,
                        NotificationKey = command.NotificationKey,
                        SchedulerItemKey = command.SchedulerItemKey,
                        StateKey = schedulerItem.StateKey,
                        Type = StiSchedulerJobType.Run,
                        UserKey = command.UserKey
                    }, null);
                    // The notification is saved only after the task has been handed to the task
                    // center, and only when AllowNotifications is set; Locked is set to true on
                    // it.
                    if (command.AllowNotifications) {
                        command.SessionKey.Save(new StiNotification(command.NotificationKey, command.UserKey) {
                            Message = StiNotice.NotificationSchedulerWaitingProcessing(schedulerItem.Name),
                            Title = title,
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Scheduler
                        });
                    }
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                // On success the scheduler item's name is passed to MakeFine.
                command.MakeFine(itemName, true);
            }
        }

        /// <summary>
        /// Starts or stops a scheduler, saves the item and tells its workspace about the change.
        /// </summary>
        internal class SetStatus : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSchedulerCommands.SetStatus command = context.Command as StiSchedulerCommands.SetStatus;
                string itemName = null;
                try {
                    if (command.MakeWrong().IsNotCorrectKey(command.SchedulerItemKey).IsNotCorrect("SchedulerItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.SchedulerItemKey).IsNotSpecified("SchedulerItemKey")) return;
                    // Status is a nullable value, so a missing status is rejected here before the
                    // Value reads below.
                    if (command.MakeWrong().IsNull(command.Status).IsNotSpecified("Status")) return;
                    var item = StiItems.Table.Get(command.SchedulerItemKey);
                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (command.IsDenied(item, context.IsCore, "You can set status to the scheduler only from your workspace!")) return;
                    var schedulerItem = item as StiSchedulerItem;
                    if (command.MakeWrong().IsNull(schedulerItem).SpecifiedItemIsNot("SchedulerItem")) return;
                    if (command.MakeWrong().IsNull(schedulerItem.Scheduler).IsNotSpecified("SchedulerItem.Scheduler")) return;
                    var plan = StiPlanHelper.GetPlan(schedulerItem.WorkspaceKey);
                    if (command.MakeWrong().IsFalse(plan.AllowSchedulers).AccessDenied("Schedulers is not allowed")) return;
                    
                    // The status text, not the item name, is what this executor passes to MakeFine
                    // on success.
                    itemName = command.Status.ToString();
                    schedulerItem.Scheduler.SetStatus(command.Status.Value);
                    // A new state key is made before any task is queued, so the Schedule task
                    // below carries the new key, not the one held by tasks queued earlier.
                    schedulerItem.GenerateNewStateKey();
                    // Starting clears the last error, resets a time-range scheduler's Iteration to
                    // 0, drops this item's queued scheduler tasks and queues one new Schedule
                    // task. Any other status only clears NextTime.
                    if (command.Status.Value == StiSchedulerStatus.Started) {
                        schedulerItem.Scheduler.ErrorNotice = null;
                        schedulerItem.Scheduler.ErrorTime = null;
                        var timeRangeScheduler = schedulerItem.Scheduler as StiTimeRangeScheduler;
                        if (timeRangeScheduler != null) timeRangeScheduler.Iteration = 0;
                        StiTaskManifestExt.RemoveAllSchedulerQueueTask(command.SchedulerItemKey);
                        StiTaskManifestExt.NewQueueTask(new StiSchedulerTasks.Run {
                            StateKey = schedulerItem.StateKey,
                            SchedulerItemKey = command.SchedulerItemKey,
                            Type = StiSchedulerJobType.Schedule
                        }, null);
                    } else schedulerItem.Scheduler.NextTime = null;
                    // Saved after all changes to the scheduler, so the status, the state key and
                    // the cleared fields are stored together.
                    StiItems.Table.Save(schedulerItem);

                    var userKey = SessionKey.Do(command).UserKey;
                    // The session user is sent as both the owner and the user of the update
                    // signal.
                    StiSignalWorker.SendToWorkspace(schedulerItem.WorkspaceKey, new StiItemSignals.Update {
                        Items = schedulerItem.ToItems(),
                        OwnerUserKey = userKey,
                        UserKey = userKey
                    });
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(itemName, true);
            }
        }
    }

    internal static class StiSignalCommandExecutors {
        
        /// <summary>
        /// Returns the pending signals for a session and the trial flag.
        /// </summary>
        internal class FetchAll : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSignalCommands.FetchAll command = context.Command as StiSignalCommands.FetchAll;
                try {
                    // Only emptiness is checked here, unlike other executors that also check the
                    // key's form.
                    if (command.MakeWrong().IsEmptyKey(command.SessionKey).IsNotCorrect("SessionKey")) return;

                    command.ResultSignals = StiSignalWorker.FetchAndProcessAll(command.SessionKey);
                    // The flag is written both to the result and to the static StiVersionX.IsSvr,
                    // so each fetch updates that shared value for the whole process.
                    command.ResultSvr = StiVersionX.IsSvr = GetSvr(command);
                }
                catch (Exception exception) {
                    // Unlike the other executors, this one passes false to MakeWrong and MakeFine.
                    command.MakeWrong(exception, false);
                    return;
                }
                command.MakeFine(false);
            }

            /// <summary>
            /// Guests always get false; any other session gets whether the server runs a trial
            /// plan.
            /// </summary>
            private static bool GetSvr(StiSignalCommands.FetchAll command) {
                if (SessionKey.Do(command).IsGuest) return false;
                else return StiPlanHelper.IsTrialPlan();
            }
        }

        /// <summary>
        /// Sends one signal to a workspace or to a single user.
        /// </summary>
        internal class Send : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSignalCommands.Send command = context.Command as StiSignalCommands.Send;
                try {
                    if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNull(command.Signal).IsNotSpecified("Signal")) return;
                    // At least one target is needed; a request with neither key is rejected.
                    if (command.MakeWrong().IsTrue(command.UserKey.IsEmptyKey() && command.WorkspaceKey.IsEmptyKey()).IsNotSpecified("UserKey or WorkspaceKey")) return;

                    // The workspace wins when both keys are given, so with both set only the
                    // workspace receives the signal and the user key is ignored.
                    if (command.WorkspaceKey.IsKey()) StiSignalWorker.SendToWorkspace(command.WorkspaceKey, command.Signal);
                    else if (command.UserKey.IsKey()) StiSignalWorker.SendToUser(command.UserKey, command.Signal);
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(true);
            }
        }
    }

    internal static class StiSoftwareCommandExecutors {

        /// <summary>
        /// Reports the license key together with the plan's user limit and the current user and
        /// creator counts.
        /// </summary>
        internal class Current : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSoftwareCommands.Current command = context.Command as StiSoftwareCommands.Current;
                try {
                    // Access depends on the executor's own assembly-qualified type name holding
                    // this exact public key token text; if it does not, the method stops before
                    // any license data is read.
                    if (!this.GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")) {
                        command.MakeWrong(StiNotice.AccessDenied("You do not have permissions to get license information!"), true);
                        return;
                    }

                    command.ResultLicenseKey = StiServerLicenseKey.GetLicenseKey();
                    // The cast picks the string overload of GetPlan; a null workspace key asks for
                    // the plan without a workspace.
                    var plan = StiPlanHelper.GetPlan((string)null);
                    command.ResultMaxUsersCount = plan.MaxUsers;
                    command.ResultUsedUsersCount = StiUsers.Table.CountAll(null, false, true);
                    command.ResultUsedCreatorsCount = StiUsers.Table.CountAllCreators(null, false);
                    command.ResultPlanIdent = plan.Ident;
                    command.ResultPlanName = plan.Name;
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the about data from StiAboutHelper, with no input checks.
        /// </summary>
        internal class About : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSoftwareCommands.About command = context.Command as StiSoftwareCommands.About;
                try {
                    command.ResultSoftware = StiAboutHelper.About();
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns a license text loaded from an embedded resource, as RTF bytes or converted to
        /// HTML.
        /// </summary>
        internal class GetLicense : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                StiSoftwareCommands.GetLicense command = context.Command as StiSoftwareCommands.GetLicense;
                try {
                    // Only a Basic revision honors the requested Type; every other revision gets
                    // the Cloud license.
                    command.ResultLicense = command.Revision == StiCommandRevision.Basic ? Get(command.Type) : Get(StiLicenseType.Cloud);
                    if (command.ResultLicense == null) {
                        command.MakeWrong(StiNotice.IsNotFound("license"), true);
                        return;
                    }
                    // For HTML, the RTF bytes go to a string, the string to HTML, and the HTML
                    // back to bytes, so the result is a byte array in either format.
                    if (command.Format == StiLicenseFormat.Html) {
                        var rtf = StiBytesToStringConverter.ConvertBytesToString(command.ResultLicense);
                        string html = new RtfToHtmlConverter().ConvertRtfToHtml(rtf);
                        command.ResultLicense = StiBytesToStringConverter.ConvertStringToBytes(html);
                    }
                }
                catch (Exception exception) {
                    command.MakeWrong(exception, true);
                    return;
                }
                command.MakeFine(true);
            }

            /// <summary>
            /// Reads the embedded RTF resource for the license type and returns its text as bytes.
            /// </summary>
            private byte[] Get(StiLicenseType licenseType) {
                var assemlby = typeof(ResourceAccess).Assembly;
                var name = GetLicenseType(licenseType);
                // For example, Developer yields the resource name
                // Stimulsoft.Server.Objects.Resources.Licenses.Developer-License.rtf.
                var resourceName = $"Stimulsoft.Server.Objects.Resources.Licenses.{name}-License.rtf";
                using (var stream = assemlby.GetManifestResourceStream(resourceName))
                using (var textReader = new StreamReader(stream)) {
                    return StiBytesToStringConverter.ConvertStringToBytes(textReader.ReadToEnd());
                }
            }

            /// <summary>
            /// Maps a license type to the name part of its resource; Server and Developer map to
            /// themselves, and every other value, Cloud included, maps to Cloud.
            /// </summary>
            private static string GetLicenseType(StiLicenseType licenseType) {
                switch (licenseType) {
                    case StiLicenseType.Server: return "Server";
                    case StiLicenseType.Developer: return "Developer";
                    default: return "Cloud";
                }
            }
        }
    }

    #pragma warning restore

}
