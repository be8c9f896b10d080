/*
 * Runs a text search across workspaces, users and orders and returns one flat result list. The
 * value must be non-blank and at least three characters long. The tables are queried one at a
 * time, and the running total is checked after each query. Once more than 300 hits accumulate, the
 * search stops early and reports ResultToComplex instead of results, still ending fine. Results
 * are grouped by source: workspaces, then users, then orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server {
    #region Commands

    #region StiDeveloperSearchCommandExecutors
    internal static class StiDeveloperSearchCommandExecutors {
        internal class Search : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperSearchCommands.Search;
                try {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.Value)).IsNotCorrect("Value")) return;
                    // For example, "ab" is rejected and "abc" passes.
                    if (command.MakeWrong().IsTrue(command.Value.Length < 3).IsNotCorrect("The value is too short! You should specify at least 3 symbols!")) return;

                    // AllowDeleted widens only the workspace and user searches; orders have no
                    // such filter.
                    var workspaces = StiWorkspaces.Table.Search(command.Value, command.AllowDeleted ? StiDeletedStatus.All : StiDeletedStatus.NotDeleted);
                    // Checking before the next query avoids running the remaining searches once
                    // the limit is passed; exactly 300 hits is still allowed.
                    if (workspaces.Count > 300) { ToComplex(command); return; }

                    var users = StiUsers.Table.Search(command.Value, command.AllowDeleted);
                    if (workspaces.Count + users.Count > 300) { ToComplex(command); return; }

                    var orders = StiOrders.Table.Search(command.Value);
                    if (workspaces.Count + users.Count + orders.Count > 300) { ToComplex(command); return; }

                    var results = new List<StiDeveloperSearchResult>();
                    // Workspaces and users are listed newest first within their own group.
                    results.AddRange(workspaces.Select(w => new StiDeveloperSearchResult
                    {
                        Ident = StiDeveloperSearchResultIdent.WorkspaceName,
                        Value = w.Name,
                        Key = w.Key,
                        Created = w.Created,
                        IsTrial = w.IsTrial
                    }).OrderByDescending(s => s.Created));
                    results.AddRange(users.Select(u => new StiDeveloperSearchResult
                    {
                        Ident = StiDeveloperSearchResultIdent.UserName,
                        Value = u.UserName,
                        Key = u.Key,
                        Created = u.Created,
                        UserEnabled = u.Enabled,
                        UserExpired = u.IsExpiredDays || u.Expired,
                        IsTrial = IsTrial(u)
                    }).OrderByDescending(s => s.Created));
                    // Orders are sorted by their Id text in descending order, not by date.
                    results.AddRange(orders.Select(o => new StiDeveloperSearchResult
                    {
                        Ident = StiDeveloperSearchResultIdent.OrderId,
                        Value = o.Id,
                        Key = o.Key,
                        Created = o.Created
                    }).OrderByDescending(s => s.Value));

                    command.Results = results;
                }
                catch (Exception e) {
                    command.MakeWrong(e);
                    return;
                }
                command.MakeFine();
            }

            /// <summary>
            /// A user's trial state follows its workspace when one is found; otherwise it falls
            /// back to the user's own expiry flags.
            /// </summary>
            private bool IsTrial(StiUser user)
            {
                var workspace = StiWorkspaces.Table.GetByKey(user?.WorkspaceKey);

                return workspace == null ? user.IsExpiredDays || user.Expired : workspace.IsTrial;
            }

            /// <summary>
            /// Marks the search as too broad and ends it fine, leaving Results unassigned.
            /// </summary>
            private void ToComplex(StiDeveloperSearchCommands.Search command) {
                command.ResultToComplex = true;
                command.MakeFine();
            }
        }
    }
    #endregion
    #endregion
}
