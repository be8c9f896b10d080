/*
 * Resolves a user key to its user, workspace key, user name and display name. The workspace key
 * and user name are memoised in static Hashtables shared by all instances and kept for the life of
 * the process, each read and write under a lock on its table. The user row and the display name
 * are fetched again on every read.
 */
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class UserKey
    {
        internal static ToClass Do(string userKey)
        {
            return new ToClass(userKey);
        }

        internal class ToClass
        {
            private static readonly Hashtable toWorkspaceKeyCache = new Hashtable();
            private static readonly Hashtable toUserNameCache = new Hashtable();

            private string userKey;

            internal string WorkspaceKey
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(userKey))
                        return null;

                    lock (toWorkspaceKeyCache)
                    {
                        if (toWorkspaceKeyCache[userKey] is string cachedKey)
                            return cachedKey;
                    }

                    // The lock is not held during the table query. A missing user is not cached,
                    // so the next read queries again.
                    var user = User;

                    if (user == null)
                        return null;

                    lock (toWorkspaceKeyCache)
                    {
                        toWorkspaceKeyCache[userKey] = user.WorkspaceKey;
                    }

                    return user.WorkspaceKey;
                }
            }

            /// <summary>
            /// Each access queries the table, which is why the getters read it once into a local.
            /// </summary>
            internal StiUser User => StiUsers.Table.GetByKey(userKey);

            public string UserDisplayName
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(userKey))
                        return "Unknown";

                    var user = User;
                    return user == null ? "Unknown" : user.GetDisplayName();
                }
            }

            public string UserName
            {
                get
                {
                    if (StiKeyHelper.IsEmptyKey(userKey))
                        return null;

                    lock (toUserNameCache)
                    {
                        if (toUserNameCache[userKey] is string cachedKey)
                            return cachedKey;
                    }

                    var user = User;

                    // An empty key gives null, but a key with no matching user gives an empty
                    // string, and that result is not cached.
                    if (user == null)
                        return "";

                    lock (toUserNameCache)
                    {
                        toUserNameCache[userKey] = user.UserName;
                    }

                    return user.UserName;
                }
            }

            internal ToClass(string userKey)
            {
                this.userKey = userKey;
            }
        }
    }
}
