/*
 * Resolves a session key to its user, role and workspace, and to flags built on them, by following
 * the chain session → user key → user → role or workspace. The session-to-user-key and
 * session-to-workspace-key lookups are memoised in two static Hashtables that all instances share;
 * entries stay for the life of the process. User, role and workspace objects are fetched from
 * their tables on each property read. An empty session key stops every lookup early: keys and
 * objects come back null, role flags false, workspace flags true and the display name "Unknown".
 */
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class SessionKey
    {
        internal static ToClass Do(string sessionKey)
        {
            return new ToClass(sessionKey);
        }

        internal static ToClass Do(StiCommand command)
        {
            return new ToClass(command.SessionKey);
        }

        internal class ToClass
        {
            /// <summary>
            /// Every read and write of both caches in this class happens under a lock on the table
            /// itself, so parallel requests can share them.
            /// </summary>
            private static readonly Hashtable toUserKeyCache = new Hashtable();
            private static readonly Hashtable toWorkspaceKeyCache = new Hashtable();

            private string sessionKey;

            internal StiRole Role
            {
                get
                {
                    // Each read walks the chain again: UserKey, which may be cached, then the user
                    // row, then the role row.
                    var roleKey = RoleKey;
                    if (StiKeyHelper.IsEmptyKey(roleKey)) return null;
                    return StiRoles.Table.Get(roleKey);
                }
            }

            internal string RoleKey
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(sessionKey))
                        return null;

                    var user = User;
                    return user?.RoleKey;
                }
            }

            internal StiUser User
            {
                get
                {
                    var userKey = UserKey;
                    if (StiKeyHelper.IsEmptyKey(userKey)) return null;
                    return StiUsers.Table.Get(userKey);
                }
            }

            internal string UserKey
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(sessionKey))
                        return null;

                    lock (toUserKeyCache)
                    {
                        var cachedKey = toUserKeyCache[sessionKey] as string;
                        // Only a value that passes IsKey counts as a hit; anything else falls
                        // through to the session table.
                        if (StiKeyHelper.IsKey(cachedKey))
                            return cachedKey;
                    }

                    // The lock is not held during this query, so two threads that miss together
                    // both query and both store the same value. A missing session is not cached
                    // and is looked up again on the next read.
                    var session = StiSessions.Table.Get(sessionKey);

                    if (session == null)
                        return null;

                    lock (toUserKeyCache)
                    {
                        toUserKeyCache[sessionKey] = session.UserKey;
                    }

                    return session.UserKey;
                }
            }

            internal string UserName
            {
                get
                {
                    var user = User;
                    return user?.UserName;
                }
            }

            public string UserDisplayName
            {
                get
                {
                    var userKey = UserKey;
                    // Delegates to UserKey.ToClass, which also answers "Unknown" when the user key
                    // is empty or no user is found.
                    return StiKeyHelper.IsEmptyKey(sessionKey) ? "Unknown" : Stimulsoft.Server.UserKey.Do(userKey).UserDisplayName;
                }
            }

            internal StiWorkspace Workspace
            {
                get
                {
                    var workspaceKey = WorkspaceKey;
                    if (StiKeyHelper.IsEmptyKey(workspaceKey)) return null;
                    return StiWorkspaces.Table.Get(workspaceKey);
                }
            }

            internal string WorkspaceKey
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(sessionKey)) return null;

                    lock (toWorkspaceKeyCache)
                    {
                        // Any string stored here is returned as a hit, without the IsKey test that
                        // UserKey applies.
                        if (toWorkspaceKeyCache[sessionKey] is string cachedKey)
                            return cachedKey;
                    }

                    var userKey = UserKey;
                    // This uses GetByKey, while User uses Get. A null user leaves the cache
                    // unchanged, so the lookup repeats on the next read.
                    var user = StiUsers.Table.GetByKey(userKey);

                    if (user != null)
                    {
                        lock (toWorkspaceKeyCache)
                        {
                            toWorkspaceKeyCache[sessionKey] = user.WorkspaceKey;
                        }

                        return user.WorkspaceKey;
                    }

                    return null;
                }
            }

            public bool IsWorkspaceEnabled
            {
                get
                {
                    var workspace = Workspace;
                    // A session without a resolvable workspace counts as enabled; the same default
                    // makes IsWorkspaceTrial true.
                    return workspace == null || workspace.Enabled;
                }
            }

            public bool IsWorkspaceTrial
            {
                get
                {
                    var workspace = Workspace;
                    return workspace == null || workspace.IsTrial;
                }
            }

            public bool IsSupervisor
            {
                get
                {
                    var user = User;
                    // The role flags come from the user row, so a missing session or user gives
                    // false for all three.
                    return user?.IsSupervisor ?? false;
                }
            }

            public bool IsAdministrator
            {
                get
                {
                    var user = User;
                    return user?.IsAdministrator ?? false;
                }
            }

            public bool IsGuest
            {
                get
                {
                    var user = User;
                    return user?.IsGuest ?? false;
                }
            }

            internal ToClass(string sessionKey)
            {
                this.sessionKey = sessionKey;
            }
        }
    }
}
