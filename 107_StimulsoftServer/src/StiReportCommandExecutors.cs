/*
 * Runs the server side of report commands, one nested executor per command. Each executor casts
 * the context's command to its own type and checks that the supplied keys are well formed. Most
 * then load the item from StiItems.Table and test workspace access, and some also test
 * permissions, before filling Result properties or handing the work to StiTaskCenter as a
 * background task. Success and failure both travel back on the command object: MakeWrong records a
 * failure, MakeFine marks success, and a catch in every executor turns any exception into
 * MakeWrong. View and GetPage poll StiReportHotPages for pages that a running task is still
 * producing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using System;
using Stimulsoft.Report.Import;
using ReportCommands = Stimulsoft.Server.Objects.StiReportCommands;
using ReportTasks = Stimulsoft.Server.Objects.StiReportTasks;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Each nested class overrides RunCommand and reports its outcome through the command object,
    /// not through a return value.
    /// </summary>
    internal static class StiReportCommandExecutors
    {
        /// <summary>
        /// This executor searches nothing. Its try block only records an access-denied notice on
        /// the command, and couldName is still null when it reaches MakeFine.
        /// </summary>
        internal class FindPublic : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.FindPublic command = context.Command as ReportCommands.FindPublic;

                string couldName = null;

                try
                {
                    command.MakeWrong(StiNotice.AccessDenied());
                }
                catch (Exception ex)
                {
                    // Only an exception thrown while recording the notice lands here, and the
                    // return skips the closing MakeFine.
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(couldName, true);
            }
        }

        /// <summary>
        /// Stores a client-supplied thumbnail image for a report item, keyed by the item and a
        /// thumbnail type.
        /// </summary>
        internal class SaveThumbnail : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.SaveThumbnail command = context.Command as ReportCommands.SaveThumbnail;

                try
                {
                    // Null content and zero-length content are both rejected as not specified, so
                    // SaveToResource never receives an empty image.
                    if (command.MakeWrong().IsTrue(command.Content == null || command.Content.Length == 0).IsNotSpecified("Content")) return;
                    // A malformed key is rejected before the table lookup. An empty but
                    // well-formed key is left to the lookup and to the null check after it.
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("Item")) return;
                    // Modify permission is required because the stored thumbnail changes. Check
                    // receives the command, and on false this method returns without a message of
                    // its own.
                    if (!context.Permissions.Check(item, StiPermissions.Modify, command)) return;

                    if (command.IsDenied(item, context.IsCore, "You can save the thumbnail only for the items in your workspace!")) return;

                    // The resource is addressed by ItemKey together with command.Type, so a save
                    // with a different Type writes to a different key pair.
                    StiReportThumbnailExt.SaveToResource(command.ItemKey, command.Type, new StiReportThumbnail(command.Content, false));
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                // This is reached only when every check passed and saving raised no exception.
                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Builds a report that the designer can open from a template version. The stored bytes are
        /// loaded, or a blank report is made, then attached data schemas are registered, item
        /// properties are copied in and the result is serialized into ResultReport.
        /// </summary>
        internal class Design : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.Design command = context.Command as ReportCommands.Design;

                try
                {
                    // Both keys must be well formed, but only the template key must be non-empty.
                    // An empty VersionKey goes on to GetContent unchanged.
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportTemplateItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (command.IsDenied(item, context.IsCore, "You can design only report template in your workspace!")) return;

                    // The type test comes after IsDenied, so a non-template item in another
                    // workspace is reported as denied rather than as the wrong type.
                    if (command.MakeWrong().IsFalse(item is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem")) return;
                    StiReportTemplateItem reportTemplate = item as StiReportTemplateItem;

                    byte[] content = StiItemVersionExt.GetContent(command.ReportTemplateItemKey, command.VersionKey);
                    // The using block disposes the report on every path out, including the early
                    // returns and the inner catch.
                    using (StiReport report = new StiReport())
                    {
                        try
                        {
                            // A missing or empty version gives a fresh report with the default
                            // calculation mode, so a template with no saved content still yields a
                            // usable report.
                            if (content != null && content.Length != 0)
                                report.Load(content);
                            else
                                StiReportHelper.SetDefaultCalculationMode(report);

                            // Schemas are registered only when the template has attached items.
                            // The registration uses the session user's key, and a failed result
                            // ends the method with the task's own notice and no ResultReport.
                            if (reportTemplate.AttachedItems != null && reportTemplate.AttachedItems.Count > 0)
                            {
                                StiTaskResult result = StiDataWorker.Report.RegisterSchema(report, reportTemplate.AttachedItems, SessionKey.Do(command).UserKey, null);
                                if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice)) return;
                            }

                            // Design passes false here, while Download passes true for the same
                            // call.
                            StiReportPropertiesHelper.SetMainProperties(report, item, false);

                            command.ResultReport = report.SaveToByteArray();
                        }
                        catch (Exception ex)
                        {
                            // The inner catch records only the exception message, not the
                            // exception, and returns before MakeFine.
                            command.MakeWrong(ex.Message, true);

                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The outer catch covers the validation and lookup steps that run before the
                    // report is created.
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the stored bytes of an item version. Non-empty content is passed through
        /// StiReport so that SetMainProperties can write the item's properties into it. Null or
        /// empty content is returned exactly as GetContent gave it.
        /// </summary>
        internal class Download : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.Download command = context.Command as ReportCommands.Download;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    // Format and emptiness are both checked first, so only a well-formed,
                    // non-empty key reaches the table.
                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotRecognized("Item")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get only report template in your workspace!")) return;
                    // View permission is checked after the workspace test, the reverse of the
                    // order in SaveThumbnail. Both must pass before any content is read.
                    if (!context.Permissions.Check(item, StiPermissions.View, command)) return;

                    byte[] content = StiItemVersionExt.GetContent(command.ItemKey, command.VersionKey);

                    // Loading and re-saving happen only for real content. An empty result skips
                    // them and is still reported as success.
                    if (content != null && content.Length != 0)
                    {
                        StiReport report = new StiReport();
                        report.Load(content);

                        StiReportPropertiesHelper.SetMainProperties(report, item, true);
                        content = report.SaveToByteArray();
                    }

                    command.ResultResource = content;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Validates an export request for a report snapshot and queues an ExportAndTransfer task
        /// that does the export. This method finishes once the task is handed to StiTaskCenter and,
        /// when notifications are enabled, a process notification has been saved.
        /// </summary>
        internal class Export : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.Export command = context.Command as ReportCommands.Export;

                string couldName = null;

                try
                {
                    // Stops with access denied unless the assembly-qualified name of this
                    // executor's type contains the expected public key token. FindBookmark,
                    // FindHyperlink, FindText, Run, RunMailing and View open with the same test.
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    // Every key is first checked for format only. Empty keys pass here and are
                    // handled one by one below.
                    if (command.MakeWrong().IsNotCorrectKey(command.DestinationItemKey).IsNotCorrect("DestinationItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.FileItemKey).IsNotCorrect("FileItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;

                    // Destination and file items are optional. An empty key gives null, and that
                    // null is passed straight to IsDenied.
                    StiItem destinationItem = StiKeyHelper.IsEmptyKey(command.DestinationItemKey) ? null : StiItems.Table.Get(command.DestinationItemKey);
                    if (command.IsDenied(destinationItem, context.IsCore, "You can export report snapshot only to item in your workspace!")) return;

                    StiItem fileItem = StiKeyHelper.IsEmptyKey(command.FileItemKey) ? null : StiItems.Table.Get(command.FileItemKey);
                    if (command.IsDenied(fileItem, context.IsCore, "You can export report snapshot only to file item in your workspace!")) return;

                    // The snapshot key is the only required key in this command.
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem reportSnapshot = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(reportSnapshot).WithSpecifiedKeyIsNotFound("ReportSnapshotItem")) return;
                    if (command.IsDenied(reportSnapshot, context.IsCore, "You can export report snapshot only in your workspace!")) return;
                    
                    // The name is captured before the type check so that the final MakeFine can
                    // carry it. Any later failure returns without using it.
                    couldName = reportSnapshot.Name;

                    if (command.MakeWrong().IsFalse(reportSnapshot is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;

                    // A destination must belong to the snapshot's workspace. For example, a
                    // snapshot in workspace A with a destination in workspace B fails with a
                    // Workspace Keys mismatch. With no destination the test is false and the check
                    // passes.
                    if (command.MakeWrong().IsTrue(destinationItem != null && destinationItem.WorkspaceKey != reportSnapshot.WorkspaceKey).IsNotEqual("Workspace Keys")) return;
                    // StiExportSetHelper decides whether the file type and export set fit
                    // together, and when they do not it supplies the failure text.
                    if (command.MakeWrong().IsFalse(StiExportSetHelper.Allow(command.FileType, command.ExportSet)).Get(StiExportSetHelper.DoesNotAllowNotice(command.FileType, command.ExportSet))) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    // The existence test uses the NotificationKey as supplied. An empty key is
                    // replaced by a generated one only afterwards, in the step below.
                    if (command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    // An empty UserKey falls back to the session's user, so the task runs for the
                    // caller when no user is named.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    // The chained assignment puts the same key into TaskKey and ResultTaskKey,
                    // which lets the caller follow the queued task. An empty key is replaced by a
                    // generated one.
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // The request fields are copied into the task, with VersionKey becoming
                    // ReportSnapshotVersionKey. The third argument is null here, while View passes
                    // the template item.
                    StiTaskCenter.Run(context, new ReportTasks.ExportAndTransfer
                    {
                        AllowNotifications = command.AllowNotifications,
                        AllowSignals = command.AllowSignals,
                        DestinationItemKey = command.DestinationItemKey,
                        Expires = command.Expires,
                        ExportSet = command.ExportSet,
                        FileItemKey = command.FileItemKey,
                        FileItemName = command.FileItemName,
                        FileType = command.FileType,
                        Key = command.TaskKey,
                        ItemVisibility = command.ItemVisibility,
                        NotificationKey = command.NotificationKey,
                        ReportSnapshotItemKey = command.ReportSnapshotItemKey,
                        ReportSnapshotVersionKey = command.VersionKey,
                        UserKey = command.UserKey
                    }, null);

                    // The notification uses the same NotificationKey that was handed to the task.
                    // It is marked Locked and of Process type, and its texts are built from the
                    // snapshot name.
                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Message = StiNotice.NotificationReportWaitingProcessing(reportSnapshot.Name),
                            Title = StiNotice.NotificationTitleReportExporting(reportSnapshot.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Process
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(couldName, true);
            }
        }

        /// <summary>
        /// Starts a bookmark search in a report snapshot through StiTaskCenter.RunFindTask. The
        /// search itself is done by StiFindWorker.Bookmark on a cloned command.
        /// </summary>
        internal class FindBookmark : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.FindBookmark command = context.Command as ReportCommands.FindBookmark;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    // Snapshot, task, user and version keys must be well formed, and only the
                    // snapshot key must be non-empty.
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can find bookmark only in the report snapshot in your workspace!")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;

                    // Options is required because the search worker reads it through the clone.
                    if (command.MakeWrong().IsNull(command.Options).IsNotSpecified("Options")) return;

                    // The user and task keys are finalized before cloning, so the clone carries
                    // the resolved values.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);

                    // The worker gets a clone cast to the shared Find type, while the delegate
                    // writes the outcome back onto the original command with Make.
                    var findCommand = command.Clone() as ReportCommands.Find;
                    StiTaskCenter.RunFindTask(context, () =>
                    {
                        StiFindResult result = new StiFindWorker.Bookmark(findCommand).Find();
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });
                    // ResultSuccess is read after RunFindTask returns. A false value ends the
                    // method without MakeFine, which keeps the notice set through Make.
                    if (!command.ResultSuccess) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Follows the same flow as FindBookmark, with StiFindWorker.Hyperlink doing the search.
        /// </summary>
        internal class FindHyperlink : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.FindHyperlink command = context.Command as ReportCommands.FindHyperlink;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can find hyperlink only in the report snapshot in your workspace!")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;

                    if (command.MakeWrong().IsNull(command.Options).IsNotSpecified("Options")) return;

                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);

                    // The clone isolates the worker's copy, and the result still lands on the
                    // original command through Make.
                    var findCommand = command.Clone() as ReportCommands.Find;
                    StiTaskCenter.RunFindTask(context, () =>
                    {
                        StiFindResult result = new StiFindWorker.Hyperlink(findCommand).Find();
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });
                    // A false ResultSuccess after the task ends the method without the closing
                    // MakeFine.
                    if (!command.ResultSuccess) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Follows the same flow as FindBookmark, with StiFindWorker.Text doing the search.
        /// </summary>
        internal class FindText : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.FindText command = context.Command as ReportCommands.FindText;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can find text only in the report snapshot in your workspace!")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;

                    if (command.MakeWrong().IsNull(command.Options).IsNotSpecified("Options")) return;

                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);

                    // The clone isolates the worker's copy, and the result still lands on the
                    // original command through Make.
                    var findCommand = command.Clone() as ReportCommands.Find;
                    StiTaskCenter.RunFindTask(context, () =>
                    {
                        StiFindResult result = new StiFindWorker.Text(findCommand).Find();
                        command.Make(result.ResultSuccess, result.ResultNotice);
                    });
                    // A false ResultSuccess after the task ends the method without the closing
                    // MakeFine.
                    if (!command.ResultSuccess) return;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }
        
        /// <summary>
        /// Returns the bookmark tree of a snapshot version. Paginated snapshots read a stored
        /// bookmark resource by version key; other snapshots are loaded whole and their Bookmark is
        /// wrapped.
        /// </summary>
        internal class GetBookmark : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetBookmark command = context.Command as ReportCommands.GetBookmark;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportSnapshotItem")) return;
                    // Here the type test comes before IsDenied, the reverse of the order in
                    // Design.
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get bookmark only from the report snapshot in your workspace!")) return;

                    // GetPagination decides, per item and version, how the snapshot is stored, and
                    // that decision picks the branch.
                    if (StiReportManifestHelper.GetPagination(item.Key, command.VersionKey))
                    {
                        StiItemVersion version = StiItemVersionExt.Get(command.ReportSnapshotItemKey, command.VersionKey);
                        // A missing version gives a null ResultBookmark, and the method still ends
                        // with MakeFine.
                        command.ResultBookmark = version != null ? StiReportBookmarks.Resource.GetReportBookmark(version.Key) : null;
                    }
                    else
                    {
                        StiReport report = StiReportCommandHelper.GetReport(command, command.ReportSnapshotItemKey, command.VersionKey);
                        // A null report ends the method with no MakeFine, so the outcome is
                        // whatever GetReport left on the command.
                        if (report == null) return;

                        // A report without bookmarks yields null rather than an empty
                        // StiReportBookmark.
                        command.ResultBookmark = report.Bookmark != null ? new StiReportBookmark(report.Bookmark) : null;
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the metric and the manifest of a snapshot version, putting default objects in
        /// place of any that are not stored.
        /// </summary>
        internal class GetInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetInfo command = context.Command as ReportCommands.GetInfo;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get metric only from the report snapshot in your workspace!")) return;

                    // The version must exist. Its Key, not the requested VersionKey, is used for
                    // every later lookup.
                    StiItemVersion version = StiItemVersionExt.Get(command.ReportSnapshotItemKey, command.VersionKey);
                    if (command.MakeWrong().IsNull(version).WithSpecifiedKeyIsNotFound("Metric")) return;

                    StiReportMetric metric = StiReportMetrics.Resource.GetReportMetric(version.Key);

                    // With no stored metric, an empty metric carrying the version key is returned.
                    if (metric == null)
                        metric = new StiReportMetric() { Key = version.Key };

                    StiReportManifest manifest = StiReportManifests.Table.Get(version.Key);
                    
                    // With no stored manifest, an empty one carrying the version key is built, and
                    // its two nullable fields are filled in below.
                    if (manifest == null)
                        manifest = new StiReportManifest() { Key = version.Key };

                    // Pagination and EngineType are computed only when missing, so stored values
                    // take precedence.
                    if (!manifest.Pagination.HasValue)
                        manifest.Pagination = StiReportManifestHelper.GetPagination(item.Key, version.Key);

                    if (!manifest.EngineType.HasValue)
                        manifest.EngineType = StiReportManifestHelper.GetEngineType(item.Key, version.Key);

                    command.ResultMetric = metric;
                    command.ResultManifest = manifest;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns one rendered page of a snapshot from one of three sources. While a render task
        /// is running it comes from the hot-page hub; for paginated snapshots it comes from stored
        /// page resources; otherwise the whole report is loaded.
        /// </summary>
        internal class GetPage : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetPage command = context.Command as ReportCommands.GetPage;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    // Negative indexes fail early. The upper bound is checked only in the
                    // whole-report branch below.
                    if (command.MakeWrong().IsTrue(command.PageIndex < 0).OutOfRange("PageIndex < 0")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get page only from the report snapshot in your workspace!")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;

                    // The hub is used only when TaskKey is a key and that task's manifest exists
                    // and is not yet processed. A finished or unknown task falls through to stored
                    // data.
                    bool isOnGoing = false;

                    if (StiKeyHelper.IsKey(command.TaskKey))
                    {
                        StiTaskManifest taskManifest = StiTaskManifests.Table.Get(command.TaskKey);
                        isOnGoing = taskManifest != null && !taskManifest.IsProcessed;
                    }

                    if (isOnGoing)
                    {
                        // The hub is addressed by task key and page index, not by snapshot key.
                        byte[] value = StiReportHotPages.Hub.Get(command.TaskKey, command.PageIndex);

                        if (value == null)
                        {
                            // A request record is created only for PageIndex above 1; indexes 0
                            // and 1 only wait. For example, PageIndex 3 of a running task with no
                            // hot page yet creates a request for that task and index 3, then
                            // polls.
                            if (command.PageIndex > 1)
                                StiReportHotPageRequests.Table.Create(new StiReportHotPageRequest { TaskKey = command.TaskKey, PageIndex = command.PageIndex });

                            // Polling checks the hub every 0.1 s for up to about 5 s, around fifty
                            // attempts, and stops as soon as a page appears.
                            DateTime start = DateTime.UtcNow;

                            do
                            {
                                System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.1)).Wait();

                                value = StiReportHotPages.Hub.Get(command.TaskKey, command.PageIndex);
                            } while (value == null && (DateTime.UtcNow - start) <= TimeSpan.FromSeconds(5));
                        }

                        // The page is built from whatever value the loop ended with. MakeFine and
                        // return here skip the stored-data branches below.
                        command.ResultPage = new StiReportPage(value);
                        command.MakeFine(true);
                        
                        return;
                    }

                    // The manifest may be null. GetPagination receives it together with the keys,
                    // and IsBlocks is read only when the manifest is not null.
                    StiReportManifest manifest = StiReportManifests.Table.Get(item.Key, command.VersionKey);
                    if (StiReportManifestHelper.GetPagination(manifest, item.Key, command.VersionKey))
                    {
                        // Block storage needs the manifest to locate the page, while iteration
                        // storage is addressed by item key, index and version alone.
                        StiReportPage page = manifest != null && manifest.IsBlocks
                            ? StiReportPageBlockExt.GetFromResourceAsReportPage(manifest, command.ReportSnapshotItemKey, command.PageIndex, command.VersionKey)
                            : StiReportPageIterationExt.GetFromResourceAsReportPage(command.ReportSnapshotItemKey, command.PageIndex, command.VersionKey);
                        command.ResultPage = page;
                    }
                    else
                    {
                        StiReport report = StiReportCommandHelper.GetReport(command, command.ReportSnapshotItemKey, command.VersionKey);
                        if (report == null) return;

                        // For example, a report with 4 rendered pages accepts indexes 0 to 3, and
                        // index 4 fails here as out of range.
                        if (command.MakeWrong().IsTrue(command.PageIndex >= report.RenderedPages.Count).OutOfRange("PageIndex > ReportSnapshot.Pages.Count")) return;
                        command.ResultPage = new StiReportPage(report.RenderedPages[command.PageIndex]);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the page count of a snapshot version, taken from stored page resources in block
        /// or iteration layout, or from the rendered pages of the loaded report.
        /// </summary>
        internal class GetPagesCount : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetPagesCount command = context.Command as ReportCommands.GetPagesCount;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportSnapshotItemKey).IsNotSpecified("ReportSnapshotItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportSnapshotItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportSnapshotItem")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportSnapshotItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get pages count only from the report snapshot in your workspace!")) return;

                    StiReportManifest manifest = StiReportManifests.Table.Get(item.Key, command.VersionKey);
                    // The same manifest-driven choice as GetPage decides between stored counts and
                    // loading the report.
                    if (StiReportManifestHelper.GetPagination(manifest, command.ReportSnapshotItemKey, command.VersionKey))
                        command.ResultCount = manifest != null && manifest.IsBlocks
                            ? StiReportPageBlockExt.GetCount(manifest, command.ReportSnapshotItemKey, command.VersionKey)
                            : StiReportPageIterationExt.GetCount(command.ReportSnapshotItemKey, command.VersionKey);
                    else
                    {
                        StiReport report = StiReportCommandHelper.GetReport(command, command.ReportSnapshotItemKey, command.VersionKey);
                        // A null report returns before MakeFine, leaving whatever GetReport set on
                        // the command.
                        if (report == null) return;

                        command.ResultCount = report.RenderedPages.Count;
                    }
                    // MakeFine sits inside the try, so the catch needs no return. Any early return
                    // above leaves it uncalled.
                    command.MakeFine(true);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                }
            }
        }

        /// <summary>
        /// Reports whether a template version contains ordinary report pages, dashboards or both.
        /// </summary>
        internal class GetReportInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetReportInfo command = context.Command as ReportCommands.GetReportInfo;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportTemplateItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportTemplateItem")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get report info only from the report template in your workspace!")) return;

                    bool containsReportPages;
                    bool containsDashboards;
                    // One helper call produces both flags through out parameters, and they are
                    // copied to the result unchanged.
                    StiReportContentHelper.RetrieveReportPagesInfo(command.ReportTemplateItemKey, command.VersionKey, out containsReportPages, out containsDashboards);
                    command.ResultContainsReportPages = containsReportPages;
                    command.ResultContainsDashboards = containsDashboards;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the parameters of a template version together with a flag saying whether they
        /// should be requested.
        /// </summary>
        internal class GetParameterInfos : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetParameterInfos command = context.Command as ReportCommands.GetParameterInfos;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportTemplateItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportTemplateItem")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get parameter info only from the report template in your workspace!")) return;

                    bool requestParameters;
                    // The parameter list and the request flag come from a single helper call on
                    // the given template version.
                    command.ResultParameters = StiReportParameterHelper.GetParametersFromReport(command.ReportTemplateItemKey, command.VersionKey, out requestParameters);
                    command.ResultRequestParameters = requestParameters;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Runs the same checks as GetParameterInfos but returns only the number of parameters,
        /// along with the same request flag.
        /// </summary>
        internal class GetParametersCount : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetParametersCount command = context.Command as ReportCommands.GetParametersCount;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ReportTemplateItemKey);

                    if (command.MakeWrong().IsNull(item).IsNotFound("ReportTemplateItem")) return;
                    if (command.MakeWrong().IsFalse(item is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get parameter info only from the report template in your workspace!")) return;

                    bool requestParameters;
                    // The count and the request flag come from one helper call, so the template
                    // version is read once.
                    command.ResultCount = StiReportParameterHelper.GetParametersCountFromReport(command.ReportTemplateItemKey, command.VersionKey, out requestParameters);
                    command.ResultRequestParameters = requestParameters;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the stored thumbnail of a report template or report snapshot, after the
        /// workspace and View permission checks.
        /// </summary>
        internal class GetThumbnail : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.GetThumbnail command = context.Command as ReportCommands.GetThumbnail;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

                    StiItem item = StiItems.Table.Get(command.ItemKey);

                    if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("Item")) return;
                    if (command.IsDenied(item, context.IsCore, "You can get thumbnail only from the report in your workspace!")) return;
                    // Templates and snapshots can both have thumbnails; any other item type is
                    // rejected.
                    if (command.MakeWrong().IsFalse(item is StiReportTemplateItem || item is StiReportSnapshotItem).SpecifiedItemIsNot("ReportTemplateItem or ReportSnapshotItem")) return;
                    if (!context.Permissions.Check(item, StiPermissions.View, command)) return;

                    // The lookup uses the item together with command.Type, the same pairing
                    // SaveThumbnail uses when writing.
                    command.ResultThumbnail = StiReportThumbnailExt.Get(item, command.Type);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }
                
                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Converts a report from another reporting format. Two formats are answered only with a
        /// result address. The rest go through ImportReport and come back as bytes in the requested
        /// saving format, together with any import messages.
        /// </summary>
        internal class Import : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.Import command = context.Command as ReportCommands.Import;

                string couldName = null;
                try
                {
                    // InputReport is required for every format, including the two that are not
                    // converted here.
                    if (command.MakeWrong().IsNull(command.InputReport).IsNotSpecified("InputReport")) return;

                    // For this format no conversion runs: ResultUrl is set and the command
                    // succeeds at once.
                    if (command.ReportFormat == StiReportFormat.CrystalReports)
                    {
                        command.ResultUrl = @"https://importing-tools.example/Import.CrystalReports";
                        command.MakeFine(true);

                        return;
                    }

                    // This format is treated like the one above: only ResultUrl is returned, with
                    // immediate success.
                    if (command.ReportFormat == StiReportFormat.DevExpressReports)
                    {
                        command.ResultUrl = @"https://importing-tools.example/Import.XtraReports";
                        command.MakeFine(true);

                        return;
                    }

                    // InputMemo is used only by the VisualFoxPro importer.
                    StiImportResult importResult = ImportReport(command.ReportFormat, command.InputReport, command.InputMemo);
                    // A null import result leaves ResultReport and ResultMessages unset, and the
                    // method still ends in MakeFine.
                    if (importResult != null)
                    {
                        command.ResultMessages = importResult.Errors;
                        // File saving returns the report's native bytes; any other saving format
                        // saves a JSON string and converts it to bytes.
                        command.ResultReport = command.ReportSavingFormat == StiReportSavingFormat.File
                            ? importResult.Report.SaveToByteArray()
                            : StiBytesToStringConverter.ConvertStringToBytes(importResult.Report.SaveToJsonString());
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                // couldName is never assigned in this executor, so it is null here.
                command.MakeFine(couldName, true);
            }

            /// <summary>
            /// Maps each supported source format to its import helper, and every helper except
            /// VisualFoxPro reads only the report bytes. The two formats answered earlier in
            /// RunCommand are not listed. Any unlisted format throws StiNotSupportedException,
            /// which RunCommand's catch records as a failure.
            /// </summary>
            private StiImportResult ImportReport(StiReportFormat format, byte[] report, byte[] memo)
            {
                switch (format)
                {
                    case StiReportFormat.ActiveReports:
                        return StiActiveReportsHelper.Import(report);
                    case StiReportFormat.ComponentOneReports:
                        return StiComponentOneReportsHelper.Import(report);
                    case StiReportFormat.FastReports:
                        return StiFastReportsHelper.Import(report);
                    case StiReportFormat.ReportingServices:
                        return StiReportingServicesHelper.Import(report);
                    case StiReportFormat.ReportSharpShooter:
                        return StiReportSharpShooterHelper.Import(report);
                    case StiReportFormat.RichText:
                        return StiRtfHelper.Import(report);
                    case StiReportFormat.TelerikReports:
                        return StiTelerikReportsHelper.Import(report);
                    case StiReportFormat.VisualFoxPro:
                        return StiVisualFoxProHelper.Import(report, memo);
                    default:
                        throw new StiNotSupportedException(format.ToString());
                }
            }
        }

        /// <summary>
        /// Validates a request to render a report template and queues a RunAndTransfer task that
        /// renders and delivers it. The checks follow Export, with the template in place of the
        /// snapshot, plus parameters and a contact list.
        /// </summary>
        internal class Run : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.Run command = context.Command as ReportCommands.Run;

                string couldName = null;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    if (command.MakeWrong().IsNotCorrectKey(command.DestinationItemKey).IsNotCorrect("DestinationItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.FileItemKey).IsNotCorrect("FileItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    // The template key is the only required key; the destination and file items
                    // stay optional.
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem destinationItem = StiKeyHelper.IsEmptyKey(command.DestinationItemKey) ? null : StiItems.Table.Get(command.DestinationItemKey);
                    if (command.IsDenied(destinationItem, context.IsCore, "You can run report template only to item in your workspace!")) return;

                    StiItem fileItem = StiKeyHelper.IsEmptyKey(command.FileItemKey) ? null : StiItems.Table.Get(command.FileItemKey);
                    if (command.IsDenied(fileItem, context.IsCore, "You can run report template only to file item in your workspace!")) return;

                    // Format and emptiness were checked above, so only a well-formed, non-empty
                    // key reaches this lookup.
                    StiItem reportTemplate = StiItems.Table.Get(command.ReportTemplateItemKey);

                    if (command.MakeWrong().IsNull(reportTemplate).WithSpecifiedKeyIsNotFound("ReportTemplateItem")) return;
                    if (command.IsDenied(reportTemplate, context.IsCore, "You can run report template only in your workspace!")) return;
                    
                    // The name is taken before the type test so that the final MakeFine can carry
                    // it.
                    couldName = reportTemplate.Name;

                    if (command.MakeWrong().IsFalse(reportTemplate is StiReportTemplateItem).SpecifiedItemIsNot("ReportTemplateItem")) return;

                    // A destination in another workspace than the template's is rejected. For
                    // example, a template in A with a destination in B fails, and no destination
                    // passes.
                    if (command.MakeWrong().IsTrue(destinationItem != null && destinationItem.WorkspaceKey != reportTemplate.WorkspaceKey).IsNotEqual("Workspace Keys")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    // Reusing the key of an existing notification is refused before any key is
                    // generated.
                    if (command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    // An empty user falls back to the session user, and TaskKey, ResultTaskKey and
                    // NotificationKey are filled or generated before the task is built.
                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // VersionKey travels as ReportTemplateVersionKey. Parameters and
                    // ContactListEmailSet are passed through unchanged.
                    StiTaskCenter.Run(context, new ReportTasks.RunAndTransfer
                    {
                        AllowNotifications = command.AllowNotifications,
                        AllowSignals = command.AllowSignals,
                        ContactListEmailSet = command.ContactListEmailSet,
                        DestinationItemKey = command.DestinationItemKey,
                        Expires = command.Expires,
                        ExportSet = command.ExportSet,
                        FileItemKey = command.FileItemKey,
                        FileItemName = command.FileItemName,
                        FileType = command.FileType,
                        Key = command.TaskKey,
                        ItemVisibility = command.ItemVisibility,
                        NotificationKey = command.NotificationKey,
                        Parameters = command.Parameters,
                        ReportTemplateItemKey = command.ReportTemplateItemKey,
                        ReportTemplateVersionKey = command.VersionKey,
                        UserKey = command.UserKey
                    }, null);

                    // The notification shares the task's NotificationKey, is Locked and of Process
                    // type, and uses the rendering title built from the template name.
                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Message = StiNotice.NotificationReportWaitingProcessing(reportTemplate.Name),
                            Title = StiNotice.NotificationTitleReportRendering(reportTemplate.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Process
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(couldName, true);
            }
        }

        /// <summary>
        /// Validates a mailing item and queues a RunMailing task for it, with the same key defaults
        /// and optional notification as Run.
        /// </summary>
        internal class RunMailing : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.RunMailing command = context.Command as ReportCommands.RunMailing;

                string couldName = null;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    if (command.MakeWrong().IsNotCorrectKey(command.MailingItemKey).IsNotCorrect("DestinationItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    // The mailing key is the only required key.
                    if (command.MakeWrong().IsEmptyKey(command.MailingItemKey).IsNotSpecified("MailingItemKey")) return;

                    // IsDenied receives the raw lookup result, which may be null, before any type
                    // test.
                    StiItem mailingItem = StiItems.Table.Get(command.MailingItemKey);
                    if (command.IsDenied(mailingItem, context.IsCore, "You can run mailing only in your workspace!")) return;

                    // The as cast turns both a missing item and an item of another type into null,
                    // and both are then reported as not found.
                    StiMailingItem mailing = mailingItem as StiMailingItem;

                    if (command.MakeWrong().IsNull(mailing).WithSpecifiedKeyIsNotFound("MailingItem")) return;
                    
                    couldName = mailingItem.Name;

                    if (command.MakeWrong().IsNotCorrectKey(command.NotificationKey).IsNotCorrect("NotificationKey")) return;
                    // An existing notification under the supplied key is refused, while an empty
                    // key is generated below.
                    if (command.MakeWrong().IsTrue(StiNotifications.Table.Exists(command.NotificationKey)).Get("Cannot create notification with specified key because notification already exists!")) return;

                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);
                    command.NotificationKey = StiKeyHelper.GetOrGeneratedKey(command.NotificationKey);

                    // Only the mailing key, the user, the task and notification keys and the two
                    // flags go to the task; the command carries no report or export settings.
                    StiTaskCenter.Run(context, new ReportTasks.RunMailing
                    {
                        AllowNotifications = command.AllowNotifications,
                        AllowSignals = command.AllowSignals,
                        Key = command.TaskKey,
                        NotificationKey = command.NotificationKey,
                        MailingItemKey = command.MailingItemKey,
                        UserKey = command.UserKey
                    }, null);

                    // The notification texts come from the mailing item's name, and the
                    // notification is Locked and of Process type like the others.
                    if (command.AllowNotifications)
                        StiNotificationCommandExt.Save(command.SessionKey, new StiNotification(command.NotificationKey, command.UserKey)
                        {
                            Message = StiNotice.NotificationMailingWaitingProcessing(mailingItem.Name),
                            Title = StiNotice.NotificationTitleMailing(mailingItem.Name),
                            Visible = command.NotificationVisibility,
                            Locked = true,
                            Type = StiNotificationType.Process
                        });
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);

                    return;
                }

                command.MakeFine(couldName, true);
            }
        }

        /// <summary>
        /// Starts an interactive view of a report template. When a cached snapshot fits, its key is
        /// returned. Otherwise a hidden, expiring snapshot item is created, a render task is queued
        /// for it, and the method waits up to about 2 s for the first page.
        /// </summary>
        internal class View : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                ReportCommands.View command = context.Command as ReportCommands.View;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(Base.StiNotice.AccessDenied());
                        return;
                    }

                    // could holds the template name for the final MakeFine, which is used when no
                    // first page arrives in time.
                    string could = null;

                    if (command.MakeWrong().IsNotCorrectKey(command.ReportTemplateItemKey).IsNotCorrect("ReportTemplateItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.ReportSnapshotItemKey).IsNotCorrect("ReportSnapshotItemKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.TaskKey).IsNotCorrect("TaskKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.VersionKey).IsNotCorrect("VersionKey")) return;
                    // The template key is required, while the snapshot, task, user and version
                    // keys may be empty.
                    if (command.MakeWrong().IsEmptyKey(command.ReportTemplateItemKey).IsNotSpecified("ReportTemplateItemKey")) return;

                    StiItem reportItem = StiItems.Table.Get(command.ReportTemplateItemKey);
                    if (command.MakeWrong().IsNull(reportItem).WithSpecifiedKeyIsNotFound("ReportTemplateItem")) return;
                    if (command.IsDenied(reportItem, context.IsCore, "You can view report template only in your workspace!")) return;

                    StiReportTemplateItem reportTemplate = reportItem as StiReportTemplateItem;
                    // The cast result is tested, so an item that exists but is not a template
                    // fails here as the wrong kind.
                    if (command.MakeWrong().IsNull(reportTemplate).SpecifiedItemIsNot("ReportTemplateItem")) return;
                    
                    could = ((StiItem)reportTemplate).Name;

                    // An item already stored under the requested snapshot key is accepted only if
                    // it is a snapshot in the template's workspace. Any other item, or a snapshot
                    // in another workspace, fails with the already-exists message.
                    StiItem existingSnapshot = StiKeyHelper.IsEmptyKey(command.ReportSnapshotItemKey) ? null : StiItems.Table.Get(command.ReportSnapshotItemKey);
                    if (command.MakeWrong().IsTrue(existingSnapshot != null && (!(existingSnapshot is StiReportSnapshotItem) || existingSnapshot.WorkspaceKey != reportTemplate.WorkspaceKey)).Get("Cannot create report snapshot with specified key because item already exists!")) return;
                    
                    // The snapshot version key is always newly generated, while the snapshot item
                    // key is taken from the request when one is given.
                    string itemVersionKey = StiKeyHelper.GenerateKey();
                    string reportSnapshotItemKey = StiKeyHelper.GetOrGeneratedKey(command.ReportSnapshotItemKey);

                    command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
                    command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);

                    // The cache is consulted unless the template refreshes Always. A match is
                    // judged by StiReportCacheWorker.Find from the template key, the template's
                    // StateKey and the parameters.
                    StiReportSnapshotItem cache = AllowUseCache(reportTemplate) ? StiReportCacheWorker.Find(command.ReportTemplateItemKey, reportTemplate.StateKey, command.Parameters) : null;
                    if (cache != null)
                    {
                        // On a cache hit only the cached snapshot key is returned: no snapshot
                        // item is saved and no task is started, although TaskKey and ResultTaskKey
                        // are already set.
                        command.ResultCachedSnapshotKey = cache.Key;
                        command.MakeFine(true);
                        return;
                    }
                    // The new snapshot is hidden and filed under the template key as its folder.
                    // It takes the template's share level and workspace and expires
                    // ReportUserViewLifeTime from now; for example, template Sales.mrt produces a
                    // snapshot named Sales.
                    StiItems.Table.Save(new StiReportSnapshotItem
                    {
                        Expires = DateTime.UtcNow + StiServerConfig.Reports.ReportUserViewLifeTime,
                        FolderKey = reportTemplate.Key,
                        Key = reportSnapshotItemKey,
                        Name = GetReportSnapshotName(reportTemplate.Name),
                        ShareLevel = reportTemplate.ShareLevel,
                        Visible = false,
                        WorkspaceKey = reportTemplate.WorkspaceKey
                    });

                    // ResultItemVersionKey is set before the task starts, so the caller gets it
                    // even when the first page is not ready.
                    command.ResultItemVersionKey = itemVersionKey;

                    // AllowFirstPage, AllowSignals and SkipRequestParameters are fixed to true.
                    // The template item is passed as the third argument, unlike Run and Export.
                    StiTaskCenter.Run(context, new ReportTasks.Run
                    {
                        AllowFirstPage = true,
                        AllowSignals = true,
                        Key = command.TaskKey,
                        ReportSnapshotVersionKey = itemVersionKey,
                        ReportTemplateVersionKey = command.VersionKey,
                        Parameters = command.Parameters,
                        ReportSnapshotItemKey = reportSnapshotItemKey,
                        ReportTemplateItemKey = reportTemplate.Key,
                        SkipRequestParameters = true,
                        UserKey = command.UserKey
                    }, reportTemplate);

                    // Polls the hub for page 0 every 0.1 s for up to about 2 s, roughly twenty
                    // attempts. A page that appears is returned in ResultFirstPage with MakeFine.
                    DateTime start = DateTime.UtcNow;

                    do
                    {
                        System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(0.1)).Wait();

                        command.ResultFirstPage = StiReportHotPages.Hub.Get(command.TaskKey, 0);
                        if (command.ResultFirstPage != null)
                        {
                            command.MakeFine(true);
                            return;
                        }
                    }
                    while ((DateTime.UtcNow - start) <= TimeSpan.FromSeconds(2));

                    // When no first page arrives in time the command still succeeds, with
                    // ResultFirstPage null and the template name passed. Later pages can be
                    // fetched through GetPage using the task key.
                    command.MakeFine(could, true);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                }
            }

            /// <summary>
            /// Null, empty or whitespace gives Report. A name ending in .mrt in any letter case
            /// loses those four characters, so Q1.MRT becomes Q1, and other names are kept
            /// unchanged.
            /// </summary>
            private string GetReportSnapshotName(string reportTemplateName)
            {
                if (string.IsNullOrWhiteSpace(reportTemplateName))
                    return "Report";

                return reportTemplateName.ToLowerInvariant().EndsWith(".mrt")
                    ? reportTemplateName.Substring(0, reportTemplateName.Length - 4)
                    : reportTemplateName;
            }

            /// <summary>
            /// Caching is allowed for every refresh frequency except Always.
            /// </summary>
            private static bool AllowUseCache(StiReportTemplateItem item)
            {
                return item.RefreshFrequency != StiRefreshFrequency.Always;
            }
        }
    }
}
