/*
 * Groups the notification operations as command classes nested in one static container, each
 * deriving from StiAccountCommand and reporting a fixed StiCommandIdent. Every command here
 * returns null from Permissions instead of a permission set. Inputs and, where the operation
 * yields data, result properties sit on the same command object. Nested names such as Delete, Get
 * and Save recur in the order and role containers, so a reference to one needs its container as a
 * prefix.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Accounts.Objects
{
    /// <summary>
    /// Has no members of its own and only scopes the nested command types. Being internal, the
    /// container and its commands are usable only inside this assembly.
    /// </summary>
    internal static class StiNotificationCommands
    {
        #region Commands

        /// <summary>
        /// Takes a list of notification keys, so one command can name several notifications at
        /// once.
        /// </summary>
        internal class Delete : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationDelete;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    // No permission set is declared for this command. Each other command in this
                    // container does the same.
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            /// <summary>
            /// Keys are plain strings, and nothing here removes duplicates or checks for an empty
            /// list.
            /// </summary>
            public List<string> NotificationKeys { get; set; }
            #endregion
        }

        /// <summary>
        /// Unlike Delete, it takes a single user key instead of a list of notification keys.
        /// </summary>
        internal class DeleteAll : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationDeleteAll;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public string UserKey { get; set; }
            #endregion
        }

        internal class FetchAll : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationFetchAll;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public string UserKey { get; set; }
            /// <summary>
            /// Index and Count are nullable, so a caller can leave them unset, which is distinct
            /// from passing zero. A pair such as Index 20 and Count 10 is stored as given, with no
            /// range check here.
            /// </summary>
            public int? Index { get; set; }
            public int? Count { get; set; }
            #endregion

            #region Results
            /// <summary>
            /// Result list, kept on the same object as the inputs above.
            /// </summary>
            public List<StiNotification> ResultNotifications { get; set; }
            #endregion
        }

        internal class Get : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationGet;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public string NotificationKey { get; set; }
            #endregion

            #region Results
            public StiNotification ResultNotification { get; set; }
            #endregion
        }

        internal class GetCount : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationGetCount;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public string UserKey { get; set; }
            #endregion

            #region Results
            /// <summary>
            /// Nullable long, so an unassigned result stays null instead of reading as zero.
            /// </summary>
            public long? ResultCount { get; set; }
            #endregion
        }

        internal class Save : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationSave;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public StiNotification Notification { get; set; }
            #endregion
        }

        /// <summary>
        /// Describes a notification through separate fields plus a workspace key and a user key,
        /// whereas Save carries a whole StiNotification object.
        /// </summary>
        internal class Send : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationSend;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            /// <summary>
            /// Locked, Type and Progress are nullable, so each can be left unset rather than set to
            /// false, a default enum value or zero. Message and Title are StiNotice values, not
            /// plain strings.
            /// </summary>
            public bool? Locked { get; set; }
            public StiNotice Message { get; set; }
            public StiNotice Title { get; set; }
            public StiNotificationType? Type { get; set; }
            /// <summary>
            /// No range is enforced on Progress here, so any float, including a negative one, can
            /// be assigned.
            /// </summary>
            public float? Progress { get; set; }
            public string WorkspaceKey { get; set; }
            public string UserKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Has the same input shape as Delete, a list of notification keys, and differs from it
        /// only in its Ident.
        /// </summary>
        internal class Show : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationShow;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            public List<string> NotificationKeys { get; set; }
            #endregion
        }

        /// <summary>
        /// Carries the same optional fields as Send. It addresses one notification by
        /// NotificationKey instead of by workspace and user keys.
        /// </summary>
        internal class Update : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.NotificationUpdate;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return null;
                }
            }
            #endregion

            #region Input parameters.
            /// <summary>
            /// As in Send, the nullable types let each field stay unset, which is distinct from
            /// false or zero.
            /// </summary>
            public bool? Locked { get; set; }
            public StiNotice Message { get; set; }
            public string NotificationKey { get; set; }
            public StiNotice Title { get; set; }
            public StiNotificationType? Type { get; set; }
            public float? Progress { get; set; }
            #endregion
        }

        #endregion
    }
}
