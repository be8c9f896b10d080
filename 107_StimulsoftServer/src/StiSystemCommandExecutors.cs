/*
 * Carries out system-level commands: removing lost items from storage, emailing an error report to
 * support, returning public search statistics, and rejecting entry and config requests with an
 * access-denied notice. Each executor casts the context's command to its own type, does its work
 * inside a try block, reports any exception through MakeWrong and ends with MakeFine.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Server
{
    #region System
    internal static class StiSystemCommandExecutors
    {
        /// <summary>
        /// Clears orphaned items with StiItems.Table.DeleteLosts; the command carries no
        /// parameters.
        /// </summary>
        internal class CleanLostElements : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.CleanLostElements;
                try
                {
                    StiItems.Table.DeleteLosts();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        internal class ReportError : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.ReportError;
                try
                {
                    // The default sender is used when no user name is given. With a user name, a
                    // matching user becomes "First Last <UserName>"; a name with no matching user
                    // is used as given.
                    var from = "Anonymous <info@vendor.example>";
                    if (!string.IsNullOrWhiteSpace(command.UserName))
                    {
                        var user = StiUsers.Table.GetByName(command.UserName, true, false);
                        if (user != null)
                            from = $"{user.FirstName} {user.LastName} <{user.UserName}>";
                        else
                            from = command.UserName;
                    }

                    // With a blank ErrorBody nothing is sent, and the command still finishes as
                    // fine.
                    if (!string.IsNullOrWhiteSpace(command.ErrorBody))
                    {
                        // The subject is built up in steps: with ErrorSubject "Crash" and
                        // ErrorNumber "42" it becomes "Error Report - Crash, [42]"; with only the
                        // number it becomes "Error Report, [42]".
                        var subject = "Error Report";
                        if (!string.IsNullOrWhiteSpace(command.ErrorSubject))
                            subject += " - " + command.ErrorSubject;
                        if (!string.IsNullOrWhiteSpace(command.ErrorNumber))
                            subject += ", [" + command.ErrorNumber + "]";

                        var email = new StiEmail();
                        email.From = from;
                        email.To = new string[] { "support@vendor.example" };
                        email.Subject = subject;
                        email.Body = command.ErrorBody;

                        // The email goes to one fixed support recipient; the second argument is
                        // passed as null.
                        StiEmailAgent.SendEmail(email, null);

                        var delay = 4000;
                        Task.Delay(delay);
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
        /// Every call records an access-denied notice, and no entry is written.
        /// </summary>
        internal class SaveEntry : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.SaveEntry;
                try
                {
                    command.MakeWrong(StiNotice.AccessDenied(), true);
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
        /// Every call records an access-denied notice, and no entry is read.
        /// </summary>
        internal class GetEntry : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.GetEntry;
                try
                {
                    command.MakeWrong(StiNotice.AccessDenied(), true);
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
        /// Returns every stored public search request, with no key, filter or access check.
        /// </summary>
        internal class GetPublicSearchStatistics : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.GetPublicSearchStatistics;
                try
                {
                    command.ResultStatistics = StiPublicFindRequests.Table.FetchAll();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        internal class SetConfig : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSystemCommands.SetConfig;
                try
                {
                    // A null Config is reported as not specified before the access-denied notice,
                    // so callers see that error first.
                    if (command.MakeWrong().IsNull(command.Config).IsNotSpecified(nameof(command.Config))) return;

                    command.MakeWrong(StiNotice.AccessDenied(), true);
                    return;

                    StiServerConfigFromFileLoader.LoadFromString(command.Config);
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
    }
    #endregion
}
