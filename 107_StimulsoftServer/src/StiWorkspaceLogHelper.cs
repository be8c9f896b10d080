/*
 * Writes audit entries for workspace, product, user and order events to StiWorkspaceLogs.Table.
 * Each method first checks StiServerConfig.Log.AllowWriteToWorkspaceLog. It then saves one
 * StiWorkspaceLog on a thread-pool task that is neither awaited nor observed. Callers therefore
 * return at once, save failures never reach them, and entries may be stored out of call order.
 * Each entry carries an action, an element kind, a value and the key of its workspace, and
 * workspace edits are split into one Change entry per altered property.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiWorkspaceLogHelper
    {
        /// <summary>
        /// Order events; only creation is logged, filed under the Workspace element with the order
        /// key as its value.
        /// </summary>
        public static class Order
        {
            public static void New(StiOrder order)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // The object initializer runs inside the lambda, so order.Key and
                    // order.WorkspaceKey are read when the task runs, not at the call. Changing
                    // the order right after the call can therefore alter what gets logged.
                    Task.Run(() => StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.New,
                        Element = StiWorkspaceLogElement.Workspace,
                        NewValue = order.Key,
                        WorkspaceKey = order.WorkspaceKey
                    }));
                }
            }
        }

        /// <summary>
        /// Product events for creation, change and deletion; each logs the product key against the
        /// product's own workspace key.
        /// </summary>
        public static class Product
        {
            public static void New(StiDeveloperProduct product)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.New,
                        Element = StiWorkspaceLogElement.Product,
                        NewValue = product.Key,
                        WorkspaceKey = product.WorkspaceKey
                    }));
                }
            }

            /// <summary>
            /// Differs from New only in its Action value; it records which product changed, not
            /// which fields.
            /// </summary>
            public static void Change(StiDeveloperProduct product)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Change,
                        Element = StiWorkspaceLogElement.Product,
                        NewValue = product.Key,
                        WorkspaceKey = product.WorkspaceKey
                    }));
                }
            }

            public static void Delete(StiDeveloperProduct product)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // Key and WorkspaceKey are read from the in-memory object when the task runs,
                    // so they are still logged even if the product's row is already gone.
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Delete,
                        Element = StiWorkspaceLogElement.Product,
                        NewValue = product.Key,
                        WorkspaceKey = product.WorkspaceKey
                    }));
                }
            }
        }

        /// <summary>
        /// User events; every method except Invite logs the user key together with the user's own
        /// workspace key.
        /// </summary>
        public static class User
        {
            public static void New(StiUser user)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.New,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }

            public static void ChangePassword(StiUser user)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // Only the user key goes into the entry; no password value is logged.
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.ChangePassword,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }

            public static void Delete(StiUser user)
            {
                // The flag is read when the method is called, so switching it off afterwards does
                // not stop a task that has already started.
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Delete,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }

            /// <summary>
            /// Takes plain strings instead of a StiUser. The user name, not a key, becomes the
            /// logged value, and both strings are fixed at the call.
            /// </summary>
            public static void Invite(string userName, string workspaceKey)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Invite,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = userName,
                        WorkspaceKey = workspaceKey
                    }));
                }
            }
            
            /// <summary>
            /// Recorded with its own ResetPassword action, separate from ChangePassword.
            /// </summary>
            public static void ResetPassword(StiUser user)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.ResetPassword,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }
            
            public static void Restore(StiUser user)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Restore,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }
            
            public static void Save(StiUser user)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // A user save is recorded as a Change entry that holds only the key.
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Change,
                        Element = StiWorkspaceLogElement.User,
                        NewValue = user.Key,
                        WorkspaceKey = user.WorkspaceKey
                    }));
                }
            }
        }

        /// <summary>
        /// Workspace events. The workspace's own key is both the logged value and the owning
        /// workspace key, except in New, which logs the name.
        /// </summary>
        public static class Workspace
        {
            public static void Delete(StiWorkspace workspace)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Delete,
                        Element = StiWorkspaceLogElement.Workspace,
                        NewValue = workspace.Key,
                        WorkspaceKey = workspace.Key
                    }));
                }
            }
            
            /// <summary>
            /// Restore mirrors Delete: both are keyed by the workspace itself and differ only in
            /// their action.
            /// </summary>
            public static void Restore(StiWorkspace workspace)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Restore,
                        Element = StiWorkspaceLogElement.Workspace,
                        NewValue = workspace.Key,
                        WorkspaceKey = workspace.Key
                    }));
                }
            }
                        
            public static void New(StiWorkspace workspace)
            {
                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // The name is the logged value here, while the workspace key is still kept in
                    // WorkspaceKey.
                    Task.Run(() =>StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.New,
                        Element = StiWorkspaceLogElement.Workspace,
                        NewValue = workspace.Name,
                        WorkspaceKey = workspace.Key
                    }));
                }
            }
            
            /// <summary>
            /// Compares nine fields of the two snapshots and writes one Change entry for each field
            /// that differs, all under oldWorkspace's key. Numbers are compared as strings:
            /// MaxServerActivations 5 → 10 logs "5" and "10", while 5 → 5 logs nothing. Both
            /// arguments must be non-null.
            /// </summary>
            public static void Save(StiWorkspace oldWorkspace, StiWorkspace newWorkspace)
            {
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceName, oldWorkspace.Name, newWorkspace.Name);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceAddress, oldWorkspace.Address, newWorkspace.Address);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceCity, oldWorkspace.City, newWorkspace.City);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceState, oldWorkspace.State, newWorkspace.State);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceCountry, oldWorkspace.Country, newWorkspace.Country);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceZipCode, oldWorkspace.ZipCode, newWorkspace.ZipCode);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceNotes, oldWorkspace.Notes, newWorkspace.Notes);
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceMaxServerActivations, oldWorkspace.MaxServerActivations.ToString(), newWorkspace.MaxServerActivations.ToString());
                SaveWorkspaceParameter(oldWorkspace.Key, StiWorkspaceLogProperty.WorkspaceMaxDesignerActivations, oldWorkspace.MaxDesignerActivations.ToString(), newWorkspace.MaxDesignerActivations.ToString());
            }
            
            public static void SaveWorkspaceParameter(string workspaceKey, StiWorkspaceLogProperty property, string oldValue, string newValue)
            {
                // The equality test runs before the config check, so unchanged values never start
                // a task. String == compares by value, so null to null is skipped but null to ""
                // is logged.
                if (oldValue == newValue) return;

                if (StiServerConfig.Log.AllowWriteToWorkspaceLog)
                {
                    // Every captured value here is a parameter, so unlike the other methods, what
                    // gets logged is fixed at the moment of the call.
                    Task.Run(() => StiWorkspaceLogs.Table.Save(new StiWorkspaceLog
                    {
                        Action = StiWorkspaceLogAction.Change,
                        Element = StiWorkspaceLogElement.Workspace,
                        OldValue = oldValue,
                        NewValue = newValue,
                        Property = property,
                        WorkspaceKey = workspaceKey
                    }));
                }

            }

        }
    }
}
