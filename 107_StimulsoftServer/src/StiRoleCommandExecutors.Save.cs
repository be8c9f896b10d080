/*
 * Validates a role carried by a save command, stores it, and records success or failure on that
 * command. The role must be present, named, not a system role, and have a well-formed key. Its
 * workspace is set to the session's, unless a supervisor names one that exists. An empty key
 * creates a new role with a generated key. Otherwise the stored role is loaded and checked for
 * system status, workspace access and name clashes.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiRoleCommands = Stimulsoft.Server.Objects.StiRoleCommands;

namespace Stimulsoft.Server
{
    internal static partial class StiRoleCommandExecutors
    {
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiRoleCommands.Save;

                string userName = null;

                try
                {
                    StiRole role = command.Role;

                    if (command.MakeWrong().IsNull(role).IsNotSpecified("Role")) return;
                    if (command.MakeWrong().IsNullOrWhiteSpace(role.Name).IsNotCorrect("Role.Name")) return;
                    if (command.MakeWrong().IsTrue(role.IsSystem).Get(StiNotice.AuthRoleNameIsSystemRole(role.Name))) return;
                    if (command.MakeWrong().IsFalse(StiRoleKeyHelper.IsCorrectRoleKey(command.Role.Key)).IsNotCorrect("Role.Key")) return;

                    // Non-supervisors, and supervisors who leave the workspace empty, always get
                    // the session's workspace, so a non-supervisor cannot save into another
                    // workspace.
                    if (!SessionKey.Do(command).IsSupervisor || StiKeyHelper.IsEmptyKey(role.WorkspaceKey))
                    {
                        role.WorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    }
                    else
                    {
                        if (command.MakeWrong().IsFalse(StiWorkspaces.Table.Exists(role.WorkspaceKey)).IsNotFound("Role.Workspace")) return;
                    }

                    bool generatedKey = StiKeyHelper.IsEmptyKey(role.Key);
                    string key = StiKeyHelper.GetOrGeneratedKey(role.Key);

                    // A supplied key that matches no stored role falls into the create branch and
                    // keeps the supplied key.
                    StiRole itRole = generatedKey ? null : StiRoles.Table.Get(key);

                    if (itRole != null)
                    {
                        if (command.MakeWrong().IsTrue(itRole.IsSystem).Get(StiNotice.AuthCantChangeSystemRole())) return;
                        if (command.MakeWrong().IsFalse(SessionKey.Do(command).IsSupervisor || itRole.WorkspaceKey == role.WorkspaceKey).IsNotFound("Role")) return;
                        // The stored role itself is excluded, so saving it under its current name
                        // passes this check.
                        if (command.MakeWrong().IsTrue(StiRoles.Table.FetchAllByName(role.WorkspaceKey, role.Name).Where(b => b.Key != key).Any()).Get(StiNotice.AuthRoleNameAlreadyExists(role.Name))) return;
                    }
                    else
                    {
                        if (command.MakeWrong().IsNotNull(StiRoles.Table.GetByName(role.Name, role.WorkspaceKey)).Get(StiNotice.AuthRoleNameAlreadyExists(role.Name))) return;
                    }

                    userName = role.Name;

                    role.Key = key;
                    // An update keeps the stored creation time and changes only the modified time.
                    role.Created = itRole == null ? DateTime.UtcNow : itRole.Created;
                    role.Modified = DateTime.UtcNow;

                    StiRoles.Table.Save(role);
                    command.ResultRole = role;
                }
                catch (System.Exception exception)
                {
                    command.MakeWrong(exception);
                    return;
                }

                // Reached only when no check returned early and no exception was caught.
                command.MakeFine(userName);
            }
        }
    }
}
