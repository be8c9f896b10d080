/*
 * Runs the workspace commands: each nested executor casts context.Command to its own command type,
 * checks it through MakeWrong() guard chains that end the run early when a guard returns true,
 * reads and writes the StiWorkspaces, StiUsers, StiItems, StiOrders and StiDeveloperProducts
 * tables, and ends with MakeFine only if no guard stopped it and nothing threw. Any exception is
 * handed to MakeWrong(ex), and MakeFine is then skipped. Session data from SessionKey.Do(command)
 * (workspace key, workspace, supervisor and administrator flags) drives the access rules in Get,
 * GetByName, Delete, Restore and Save. Current does no lookup itself and runs a Get command
 * through context.Commands. Delete and Restore work on Deleted timestamps on both the workspace
 * and its users, and Merge marks a workspace deleted once its last user has left.
 */
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SqlClient;
using System.Dynamic;
using System.Net.Http;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Server
{
    using Cloud = Stimulsoft.Base.Plans.StiCloudPlanIdent;
    internal static class StiWorkspaceCommandExecutors
    {
        /// <summary>
        /// Moves one user, found by name, into the workspace given by key. If that leaves the
        /// user's old workspace with no users, the old workspace's items, orders and products go to
        /// the target and the old workspace is marked deleted.
        /// </summary>
        internal class Merge : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Merge;

                try
                {
                    // The key is checked for format first; an empty key passes this guard and then
                    // fails the null check on the workspace lookup below.
                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.WorkspaceKey)
                        .IsNotCorrect(nameof(command.WorkspaceKey)))
                        return;

                    if (command
                        .MakeWrong()
                        .IsTrue(string.IsNullOrWhiteSpace(command.UserName))
                        .IsNotSpecified(nameof(command.UserName)))
                        return;

                    // The email-shape check runs on a copy with spaces removed, but the user
                    // lookup below still uses UserName exactly as given.
                    var userName = command.UserName.Replace(" ", "");
                    if (command.MakeWrong().IsFalse(StiEmailValidator.IsValid(userName)).Get(Stimulsoft.Base.StiNotice.AuthUserNameShouldLookLikeAnEmailAddress()))
                        return;

                    Objects.StiUser user = null;
                    if (!string.IsNullOrWhiteSpace(command.UserName))
                        user = StiUsers.Table.GetByName(command.UserName);

                    if (command
                        .MakeWrong()
                        .IsNull(user)
                        .IsNotFound("User"))
                        return;

                    var workspace = StiWorkspaces.Table.Get(command.WorkspaceKey);

                    if (command
                        .MakeWrong()
                        .IsNull(workspace)
                        .WithSpecifiedKeyIsNotFound("Workspace"))
                        return;

                    // The user's current workspace must also exist, because its key is needed both
                    // for the same-workspace check and for the emptiness count after the move.
                    var workspaceOld = StiWorkspaces.Table.Get(user.WorkspaceKey);

                    if (command
                        .MakeWrong()
                        .IsNull(workspaceOld)
                        .WithSpecifiedKeyIsNotFound("Workspace"))
                        return;

                    // Merging a user into the workspace they already belong to is rejected, so
                    // nothing is saved and no data is moved.
                    if (command
                        .MakeWrong()
                        .IsTrue(workspace.Key == workspaceOld.Key)
                        .Get($"User {command.UserName} is already in this Workspace"))
                        return;

                    user.WorkspaceKey = workspace.Key;
                    // The moved user always arrives as a plain User, whatever role they held in
                    // the old workspace.
                    user.DeveloperRole = StiDeveloperRole.User;

                    StiUsers.Table.Save(user);

                    // The user is saved before this count, so the count already leaves them out.
                    // For example, if the user was the only member of the old workspace, the count
                    // is 0 and the workspace's contents are merged; if one other member remains,
                    // the count is 1 and the old workspace keeps its data.
                    var workspaceUsersCount = StiUsers.Table.FetchAll(workspaceOld.Key).Count;
                    if (workspaceUsersCount == 0)
                    {
                        MoveItems(workspaceOld, workspace.Key);
                        MoveOrders(workspaceOld.Key, workspace.Key);
                        MoveProducts(workspaceOld.Key, workspace.Key);

                        // The old workspace is only soft-deleted with a timestamp, so it can later
                        // be found with deleted records included and put back through Restore.
                        workspaceOld.Deleted = DateTime.UtcNow;
                        StiWorkspaces.Table.Save(workspaceOld);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }

            /// <summary>
            /// Moves every item of the source workspace into the target and gathers them under a
            /// new root folder named after the source workspace, so they do not mix with the
            /// target's own root items.
            /// </summary>
            private static void MoveItems(StiWorkspace fromWorkspace, string toWorkspaceKey)
            {
                var fromItems = StiItems.Table.FetchAllInWorkspace(fromWorkspace.Key);
                // The folder is created only when there is something to move, so an empty
                // workspace leaves no empty folder behind.
                if (fromItems.Count > 0)
                {
                    var topFolder = new Objects.StiFolderItem { FolderKey = null, Name = fromWorkspace.Name, WorkspaceKey = toWorkspaceKey };
                    // The folder is saved before the loop, and its Key is then used as the parent
                    // of every item that sat at the root of the old workspace.
                    StiItems.Table.Save(topFolder);

                    foreach (var fromItem in fromItems)
                    {
                        // Only root-level items are re-parented. Items already inside a folder
                        // keep their FolderKey, so the folder tree below the root stays as it was.
                        if (fromItem.FolderKey.IsEmptyKey())
                            fromItem.FolderKey = topFolder.Key;
                        fromItem.WorkspaceKey = toWorkspaceKey;
                        fromItem.Modified = DateTime.UtcNow;

                        StiItems.Table.Save(fromItem);
                    }
                }
            }

            /// <summary>
            /// Reassigns every order of the source workspace to the target and saves each order on
            /// its own; there is no batch update.
            /// </summary>
            private static void MoveOrders(string fromWorkspaceKey, string toWorkspaceKey)
            {
                var orders = StiOrders.Table.FetchAll(fromWorkspaceKey);
                foreach (var order in orders)
                {
                    order.WorkspaceKey = toWorkspaceKey;
                    StiOrders.Table.Save(order);
                }
            }

            /// <summary>
            /// Reassigns every developer product of the source workspace to the target, one save
            /// per product.
            /// </summary>
            private static void MoveProducts(string fromWorkspaceKey, string toWorkspaceKey)
            {
                var products = StiDeveloperProducts.Table.FetchAll(fromWorkspaceKey);
                foreach (var product in products)
                {
                    product.WorkspaceKey = toWorkspaceKey;
                    StiDeveloperProducts.Table.Save(product);
                }
            }
        }

        /// <summary>
        /// Returns the workspace and quota of the caller's own session by building a Get command
        /// and running it through the command pipeline.
        /// </summary>
        internal class Current : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Current;

                try
                {
                    // No UserKey is set, so Get falls back to this WorkspaceKey and runs its own
                    // access and plan logic for the session workspace.
                    var get = new Objects.StiWorkspaceCommands.Get
                    {
                        SessionKey = command.SessionKey,
                        WorkspaceKey = SessionKey.Do(command).WorkspaceKey
                    };

                    context.Commands.Run(get);

                    // A failed Get passes its notice on unchanged, so the caller sees the same
                    // message a direct Get would have given.
                    if (!get.ResultSuccess)
                    {
                        command.MakeWrong(get.ResultNotice);
                        return;
                    }
                    else
                    {
                        command.ResultWorkspace = get.ResultWorkspace;
                        command.ResultQuota = get.ResultQuota;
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

        /// <summary>
        /// Removes a workspace by key, either for good or by moving it to the recycle bin, and
        /// reports the workspace name through MakeFine.
        /// </summary>
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Delete;
                string workspaceName = null;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.WorkspaceKey)
                        .IsNotCorrect(nameof(command.WorkspaceKey)))
                        return;

                    // An empty key passes the format check above but is rejected here as not
                    // specified.
                    if (command
                        .MakeWrong()
                        .IsEmptyKey(command.WorkspaceKey)
                        .IsNotSpecified(nameof(command.WorkspaceKey)))
                        return;

                    var workspace = StiWorkspaces.Table.Get(command.WorkspaceKey);

                    if (command
                        .MakeWrong()
                        .IsNull(workspace)
                        .WithSpecifiedKeyIsNotFound("Workspace"))
                        return;

                    // Deleting the workspace of the current session is refused, so a caller cannot
                    // remove the workspace they are working in.
                    if (command
                        .MakeWrong()
                        .IsTrue(workspace.Key == SessionKey.Do(command).WorkspaceKey)
                        .AccessDenied("You cannot delete your workspace!"))
                        return;

                    workspaceName = workspace.Name;
                    // The Deleted timestamp is saved on both paths, even when the record is
                    // removed outright just after.
                    workspace.Deleted = DateTime.UtcNow;
                    StiWorkspaces.Table.Save(workspace);

                    // Without recycle-bin permission the row is removed through Table.Delete. With
                    // it, the workspace stays with its timestamp, its users are also stamped
                    // deleted, and the deletion is logged; Restore undoes exactly that state.
                    if (!command.AllowMoveToRecycleBin)
                    {
                        StiWorkspaces.Table.Delete(workspace);
                    }
                    else
                    {
                        StiUsers.Table.FetchAll(workspace.Key).ForEach(u =>
                        {
                            u.Deleted = DateTime.UtcNow;
                            StiUsers.Table.Save(u);
                        });

                        StiWorkspaceLogHelper.Workspace.Delete(workspace);
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine(workspaceName);
            }
        }

        /// <summary>
        /// Reports whether a workspace with the given name exists; AllowDeleted decides, through
        /// Status(), whether deleted workspaces count.
        /// </summary>
        internal class Exists : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Exists;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsTrue(string.IsNullOrWhiteSpace(command.WorkspaceName))
                        .IsNotSpecified(nameof(command.WorkspaceName)))
                        return;

                    command.ResultExists = StiWorkspaces.Table.ExistsByName(command.WorkspaceName, command.AllowDeleted.Status());
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        /// <summary>
        /// Returns one page of workspaces with the total count for the same filter, and optionally
        /// a status for each returned workspace.
        /// </summary>
        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.FetchAll;

                try
                {
                    // Negative paging values are rejected; zero is let through and passed to the
                    // table as given.
                    if (command
                        .MakeWrong()
                        .IsTrue(command.Index < 0)
                        .IsNotCorrect($"Index less zero"))
                        return;

                    if (command
                        .MakeWrong()
                        .IsTrue(command.Count < 0)
                        .IsNotCorrect($"Count less zero"))
                        return;

                    var deleteStatus = GetDeletedStatus(command);

                    command.ResultWorkspaces = StiWorkspaces.Table.FetchAll(command.OrderBy, deleteStatus, command.OnlyRegistered, command.Index, command.Count);
                    // The total uses the same deleted and registered filters but no paging, so a
                    // caller can work out how many pages there are.
                    command.ResultTotalCount = StiWorkspaces.Table.Count(deleteStatus, command.OnlyRegistered);

                    // Statuses are built only on request and only for the workspaces on this page,
                    // each one matched back by Key.
                    if (command.AllowFetchStatuses && command.ResultWorkspaces != null)
                    {
                        command.ResultStatuses = new List<StiWorkspaceStatus>();

                        command.ResultWorkspaces.ForEach(w =>
                        {
                            command.ResultStatuses.Add(new StiWorkspaceStatus
                            {
                                Key = w.Key,
                                Type = GetWorkspaceStatus(w)
                            });
                        });
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }

            /// <summary>
            /// OnlyDeleted wins over AllowDeleted: with both set the result is Deleted, with only
            /// AllowDeleted it is All, and with neither it is NotDeleted.
            /// </summary>
            private static StiDeletedStatus GetDeletedStatus(Objects.StiWorkspaceCommands.FetchAll command)
            {
                if (command.OnlyDeleted)
                    return StiDeletedStatus.Deleted;
                else if (command.AllowDeleted)
                    return StiDeletedStatus.All;
                else
                    return StiDeletedStatus.NotDeleted;
            }

            /// <summary>
            /// The checks run in a fixed order and the first match wins. A trial workspace
            /// therefore reports a trial status even when disabled, and a product status is read
            /// from the products table only for an enabled, non-trial workspace.
            /// </summary>
            private static StiWorkspaceStatusType GetWorkspaceStatus(StiWorkspace workspace)
            {
                if (workspace.IsTrial && workspace.IsNewsletters)
                    return StiWorkspaceStatusType.Trial;

                if (workspace.IsTrial)
                    return StiWorkspaceStatusType.TrialWithoutNewsletters;

                if (!workspace.Enabled)
                    return StiWorkspaceStatusType.Disabled;

                return StiDeveloperProducts.Table.GetProductsStatus(workspace.Key);
            }
        }

        /// <summary>
        /// Returns a workspace, plus the quota of its plan, found by user key, by workspace key or
        /// by the session's workspace, in that order of precedence.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Get;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.UserKey)
                        .IsNotCorrect(nameof(command.UserKey)))
                        return;

                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.WorkspaceKey)
                        .IsNotCorrect(nameof(command.WorkspaceKey)))
                        return;

                    var sessionWorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    // An empty WorkspaceKey means the session's own workspace, so a caller with no
                    // keys at all gets the current workspace.
                    var workspaceKey = command.WorkspaceKey.IsEmptyKey() ? sessionWorkspaceKey : command.WorkspaceKey;

                    // This can only fail when the session has no workspace key and no keys were
                    // passed in.
                    if (command
                        .MakeWrong()
                        .IsTrue(command.UserKey.IsEmptyKey() && workspaceKey.IsEmptyKey())
                        .IsNotSpecified("UserKey or WorkspaceKey"))
                        return;

                    // A UserKey overrides any WorkspaceKey: the user's own workspace is looked up
                    // instead.
                    if (!command.UserKey.IsEmptyKey())
                    {
                        var user = StiUsers.Table.GetByKey(command.UserKey);
                        if (command.MakeWrong().IsNull(user).IsNotRecognized("User"))
                            return;

                        workspaceKey = user.WorkspaceKey;
                    }

                    var workspace = StiWorkspaces.Table.Get(workspaceKey, command.AllowDeleted);
                    // A missing workspace is not an error. ResultWorkspace and ResultQuota stay
                    // unset and the command still ends with MakeFine.
                    if (workspace != null)
                    {
                        var sessionWorkspace = SessionKey.Do(command).Workspace;
                        if (command.MakeWrong().IsNull(sessionWorkspace).IsNotFound("Session.Workspace"))
                            return;

                        // Non-supervisors may only read their own session's workspace, and, per
                        // the next guard, only while it is enabled; a supervisor passes both.
                        if (command.MakeWrong().IsTrue(sessionWorkspaceKey != workspace.Key && !SessionKey.Do(command).IsSupervisor).AccessDenied("Only supervisor can access to other workspace!"))
                            return;

                        if (command.MakeWrong().IsTrue(!workspace.Enabled && !SessionKey.Do(command).IsSupervisor).AccessDenied("Only supervisor can access the disabled workspace!"))
                            return;

                        var plan = StiPlanHelper.GetPlan(workspaceKey) as StiPlan;
                        // IsTrial is set on the returned object from the workspace's current plan;
                        // it is not saved here.
                        workspace.IsTrial = plan.Ident == Base.Plans.StiPlanIdent.Trial;

                        #region Quota

                        // The quota mixes plan limits (schedulers, white label, user and workspace
                        // caps) with server-wide report settings and live counts. A null creators
                        // count from the products table is reported as 0.
                        command.ResultQuota = new StiQuota
                        {
                            AllowSchedulers = plan.AllowSchedulers,
                            AllowReportCompilation = StiServerConfig.Reports.AllowReportCompilation,
                            AllowReportEngine = StiServerConfig.Reports.AllowReportEngine,
                            AllowWhiteLabel = plan.AllowWhiteLabel,
                            QRCodeECIMode = StiServerConfig.Reports.QRCodeECIMode,

                            MaxWorkspacesCount = plan.MaxWorkspaces,
                            UsedWorkspacesCount = StiWorkspaces.Table.Count(StiDeletedStatus.NotDeleted, false),

                            MaxUsersCount = plan.MaxUsers,
                            UsedUsersCount = StiUsers.Table.CountAll(workspaceKey),
                            UsedCreatorsCount = StiUsers.Table.CountAllCreators(workspaceKey),
                            AvailableCreatorsCount = StiDeveloperProducts.Table.GetAvailableCreatorsCount(workspaceKey) ?? 0,

                            PlanIdent = FilterPlanIdent(command.Version, workspace.IsTrial, plan.Ident),
                            PlanName = FilterPlanName(command.Version, workspace.IsTrial, plan.Name)
                        };

                        command.ResultWorkspace = workspace;
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }

            private static Cloud FilterCloudPlanIdent(string version, bool isTrial, Cloud planIdent)
            {
                if (string.IsNullOrWhiteSpace(version))
                {
                    if (isTrial)
                        return Cloud.Trial;
                    else
                        return Cloud.Business;
                }
                else return planIdent;
            }
            /// <summary>
            /// With a blank version, trial maps to DeveloperTrial and anything else to Developer;
            /// otherwise the given ident passes through unchanged.
            /// </summary>
            private static StiPlanIdent FilterPlanIdent(string version, bool isTrial, StiPlanIdent planIdent)
            {
                if (string.IsNullOrWhiteSpace(version))
                {
                    if (isTrial)
                        return StiPlanIdent.DeveloperTrial;
                    else
                        return StiPlanIdent.Developer;
                }
                else return planIdent;
            }
            /// <summary>
            /// Same mapping as FilterPlanIdent but for the display name: blank version gives
            /// "Trial" or "Developer", otherwise the plan's own name.
            /// </summary>
            private static string FilterPlanName(string version, bool isTrial, string planName)
            {
                if (string.IsNullOrWhiteSpace(version))
                {
                    if (isTrial)
                        return "Trial";
                    else
                        return "Developer";
                }
                else return planName;
            }
        }

        /// <summary>
        /// Looks a workspace up by name under the same access rules as Get, but returns no plan or
        /// quota.
        /// </summary>
        internal class GetByName : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.GetByName;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsTrue(string.IsNullOrWhiteSpace(command.WorkspaceName))
                        .IsNotSpecified(nameof(command.WorkspaceName)))
                        return;

                    var sessionWorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    var workspace = StiWorkspaces.Table.GetByName(command.WorkspaceName, command.AllowDeleted.Status());

                    // An unknown name leaves ResultWorkspace null and still ends with MakeFine, as
                    // in Get.
                    if (workspace != null)
                    {
                        var sessionWorkspace = SessionKey.Do(command).Workspace;
                        if (command.MakeWrong().IsNull(sessionWorkspace).IsNotFound("Session.Workspace"))
                            return;

                        if (command.MakeWrong().IsTrue(sessionWorkspaceKey != workspace.Key && !SessionKey.Do(command).IsSupervisor).AccessDenied("Only supervisor can access to other workspace!"))
                            return;

                        if (command.MakeWrong().IsTrue(!workspace.Enabled && !SessionKey.Do(command).IsSupervisor).AccessDenied("Only supervisor can access the disabled workspace!"))
                            return;

                        command.ResultWorkspace = workspace;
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

        /// <summary>
        /// Counts workspaces; AllowDeleted is turned into a deleted-status filter by Status(), and
        /// OnlyRegistered narrows the count further.
        /// </summary>
        internal class GetCount : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.GetCount;

                try
                {
                    var deleteStatus = command.AllowDeleted.Status();

                    command.ResultCount = StiWorkspaces.Table.Count(deleteStatus, command.OnlyRegistered);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        /// <summary>
        /// Proposes a workspace name that no non-deleted workspace uses, by adding a growing number
        /// to the requested name.
        /// </summary>
        internal class NewName : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.NewName;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsTrue(string.IsNullOrWhiteSpace(command.Name))
                        .IsNotSpecified(nameof(command.Name)))
                        return;

                    // Suffixes start at 2, because the bare name counts as the first. For example,
                    // with "Sales" and "Sales2" in use the loop tries "Sales", then "Sales2", then
                    // returns "Sales3".
                    int index = 1;
                    var name = command.Name;
                    // Deleted workspaces are not checked, so the result may match a deleted
                    // workspace's name, and Restore then refuses to bring that workspace back.
                    while (StiWorkspaces.Table.ExistsByName(name, StiDeletedStatus.NotDeleted))
                    {
                        index++;
                        name = $"{command.Name}{index}";
                    }

                    command.ResultName = name;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine();
            }
        }

        /// <summary>
        /// Brings a soft-deleted workspace and its users back by clearing their Deleted timestamps,
        /// after checks on permission, name clashes and the workspace limit.
        /// </summary>
        internal class Restore : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Restore;
                // Left unassigned on purpose: every path that reaches MakeFine passes the
                // assignment below, and every other path returns first.
                string workspaceName;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.WorkspaceKey)
                        .IsNotCorrect(nameof(command.WorkspaceKey)))
                        return;

                    if (command
                        .MakeWrong()
                        .IsEmptyKey(command.WorkspaceKey)
                        .IsNotSpecified(nameof(command.WorkspaceKey)))
                        return;

                    var workspace = StiWorkspaces.Table.Get(command.WorkspaceKey);

                    if (command
                        .MakeWrong()
                        .IsNull(workspace)
                        .WithSpecifiedKeyIsNotFound("Workspace"))
                        return;

                    // Only a workspace that has a Deleted timestamp can be restored; a live one is
                    // rejected with its own message.
                    if (command
                        .MakeWrong()
                        .IsNull(workspace.Deleted)
                        .Get("This workspace is not deleted!"))
                        return;

                    workspaceName = workspace.Name;

                    // Restoring needs a supervisor session, unless the command runs in a core
                    // context, where no session check applies.
                    if (command
                        .MakeWrong()
                        .IsTrue(!SessionKey.Do(command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can restore a workspace only as supervisor!"))
                        return;

                    // The count includes deleted workspaces and the one being restored, so any
                    // count above 1 means another workspace holds the same name. For example,
                    // restoring "Sales" after a new "Sales" was created gives 2 and is refused.
                    if (command
                        .MakeWrong()
                        .IsTrue(StiWorkspaces.Table.CountByName(workspace.Name, StiDeletedStatus.All) > 1)
                        .Get(Base.StiNotice.AuthWorkspaceNameAlreadyInUse()))
                        return;

                    // A restored workspace counts against the workspace limit just like a newly
                    // created one.
                    if (command
                        .MakeWrong()
                        .IsTrue(!StiWorkspacesLimit.IsAllowedNewWorkspace())
                        .Get(Base.StiNoticeIdent.AuthWorkspacesCountLimitExceed))
                        return;

                    workspace.Deleted = null;
                    StiWorkspaces.Table.Save(workspace);

                    StiWorkspaceLogHelper.Workspace.Restore(workspace);

                    // The true argument makes the lookup return the deleted users as well, and
                    // every returned user gets its timestamp cleared, including any user that was
                    // deleted on its own earlier.
                    StiUsers.Table.FetchAll(workspace.Key, true).ForEach(u =>
                    {
                        u.Deleted = null;
                        StiUsers.Table.Save(u);
                    });

                    command.ResultWorkspace = workspace;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex);
                    return;
                }

                command.MakeFine(workspaceName);
            }
        }

        /// <summary>
        /// Creates a workspace or updates an existing one. Who may do what depends on the session's
        /// supervisor and administrator flags, and the update path keeps the fields a client must
        /// not change.
        /// </summary>
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiWorkspaceCommands.Save;

                try
                {
                    if (command
                        .MakeWrong()
                        .IsNull(command.Workspace)
                        .IsNotSpecified(nameof(command.Workspace)))
                        return;

                    if (command
                        .MakeWrong()
                        .IsNotCorrectKey(command.Workspace.Key)
                        .IsNotCorrect($"{nameof(command.Workspace)}.Key"))
                        return;

                    // isNew only records whether a key was sent. workspaceIsNew below is the flag
                    // that decides creation, and it is also true when a key was sent that matches
                    // no stored workspace.
                    bool isNew = command.Workspace.Key.IsEmptyKey();

                    // After this line the workspace always has a key, so a new workspace is
                    // created under a generated key, or under the unknown key the client supplied.
                    command.Workspace.Key = command.Workspace.Key.GetOrGeneratedKey();

                    var existingWorkspace = isNew ? null : StiWorkspaces.Table.Get(command.Workspace.Key);
                    var workspaceWithSameName = string.IsNullOrWhiteSpace(command.Workspace.Name) ? null : StiWorkspaces.Table.GetByName(command.Workspace.Name);

                    bool workspaceIsNew = existingWorkspace == null;
                    bool sessionIsSupervisor = SessionKey.Do(command).IsSupervisor;
                    bool sessionIsAdministrator = SessionKey.Do(command).IsAdministrator;

                    // Creating a workspace needs a supervisor session.
                    if (command
                        .MakeWrong()
                        .IsTrue(workspaceIsNew && !sessionIsSupervisor)
                        .IsNotSpecified("Only supervisor can create a new workspace!"))
                        return;

                    if (command
                        .MakeWrong()
                        .IsTrue(!workspaceIsNew && !existingWorkspace.Enabled && !SessionKey.Do(command).IsSupervisor)
                        .AccessDenied("Only supervisor can access the disabled workspace!"))
                        return;

                    // Changing an existing workspace needs the administrator flag; this guard does
                    // not look at the supervisor flag.
                    if (command
                        .MakeWrong()
                        .IsTrue(!workspaceIsNew && !sessionIsAdministrator)
                        .IsNotSpecified("Only administrator can change a workspace!"))
                        return;

                    // Name clashes are checked in two steps: a new workspace may not reuse any
                    // existing name, and an existing one may only keep a name that no other key
                    // holds. Saving a workspace under its own current name therefore passes.
                    if (command
                        .MakeWrong()
                        .IsTrue(workspaceWithSameName != null && workspaceIsNew)
                        .Get(Base.StiNotice.AuthWorkspaceNameAlreadyInUse()))
                        return;

                    if (command
                        .MakeWrong()
                        .IsTrue(workspaceWithSameName != null && !workspaceIsNew && workspaceWithSameName.Key != command.Workspace.Key)
                        .Get(Base.StiNotice.AuthWorkspaceNameAlreadyInUse()))
                        return;

                    // Only creation is checked against the workspace limit; updates never are.
                    if (command
                        .MakeWrong()
                        .IsTrue(workspaceIsNew && !StiWorkspacesLimit.IsAllowedNewWorkspace())
                        .Get(Base.StiNoticeIdent.AuthWorkspacesCountLimitExceed))
                        return;

                    if (workspaceIsNew)
                    {
                        StiWorkspaces.Table.Create(command.Workspace);

                        StiWorkspaceLogHelper.Workspace.New(command.Workspace);

                        command.ResultWorkspace = command.Workspace;
                    }
                    else
                    {
                        // The supervisor count covers users with the "Supervisor" role, without a
                        // workspace filter.
                        var countSupervisors = StiUsers.Table.CountByRole("Supervisor");
                        // Blocks a supervisor from disabling their own session's workspace while
                        // they are the only supervisor. For example, with one supervisor saving
                        // their workspace with Enabled false, the guard returns true and nothing
                        // is saved.
                        if (command
                            .MakeWrong()
                            .IsTrue(sessionIsSupervisor && countSupervisors == 1 && !command.Workspace.Enabled && SessionKey.Do(command).WorkspaceKey == command.Workspace.Key)
                            .AccessDenied("You cannot disable workspace with the last supervisor!"))
                            return;

                        // The log gets the stored workspace and the incoming one before any field
                        // is copied over, so it can compare the old and new values.
                        StiWorkspaceLogHelper.Workspace.Save(existingWorkspace, command.Workspace);

                        // Key, trial flag, creation time, last reset and deleted timestamp always
                        // come from the stored record, so a client cannot change them through
                        // Save; Modified is always set to the current UTC time.
                        command.Workspace.Key = existingWorkspace.Key;
                        command.Workspace.IsTrial = existingWorkspace.IsTrial;
                        command.Workspace.Created = existingWorkspace.Created;
                        command.Workspace.Modified = DateTime.UtcNow;
                        command.Workspace.LastReset = existingWorkspace.LastReset;
                        command.Workspace.Deleted = existingWorkspace.Deleted;

                        // ManageAccess and Notes can only be changed by a supervisor; for anyone
                        // else the stored values are written back.
                        if (!sessionIsSupervisor)
                        {
                            command.Workspace.ManageAccess = existingWorkspace.ManageAccess;
                            command.Workspace.Notes = existingWorkspace.Notes;
                        }

                        StiWorkspaces.Table.Save(command.Workspace);

                        command.ResultWorkspace = command.Workspace;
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
