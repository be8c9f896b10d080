/*
 * Declares the notification commands as nested types of a static class that has no state. Every
 * one derives from StiAccountCommand and returns null from Permissions, so none carries a
 * permission set of its own; they differ only in Ident and the fields they carry. Keys pick the
 * target: lists of notification keys for Delete and Show, one key for Get and Update, and a user
 * key for DeleteAll, FetchAll and GetCount. Send and Update share the same content fields, but
 * Send is addressed by workspace and user and Update by notification key.
 */
using Stimulsoft.Base;
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    internal static class StiNotificationCommands
    {
        #region Delete
        internal class Delete : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationDelete;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Takes a list of keys, so one command can act on several notifications. Show has the
            /// same shape.
            /// </summary>
            public List<string> NotificationKeys { get; set; }
            #endregion
        }
        #endregion
        
        #region DeleteAll
        internal class DeleteAll : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationDeleteAll;

            public override StiCommandPermissions Permissions => null;

            public string UserKey { get; set; }
            #endregion
        }
        #endregion
        
        #region FetchAll
        internal class FetchAll : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationFetchAll;

            public override StiCommandPermissions Permissions => null;

            public string UserKey { get; set; }

            /// <summary>
            /// Paging inputs. Both are nullable, so an absent value can be told apart from zero.
            /// </summary>
            public int? Index { get; set; }

            public int? Count { get; set; }

            public List<StiNotification> ResultNotifications { get; set; }
            #endregion
        }
        #endregion
        
        #region Get
        internal class Get : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationGet;

            public override StiCommandPermissions Permissions => null;

            public string NotificationKey { get; set; }

            public StiNotification ResultNotification { get; set; }
            #endregion
        }
        #endregion
        
        #region GetCount
        internal class GetCount : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationGetCount;

            public override StiCommandPermissions Permissions => null;

            public string UserKey { get; set; }

            /// <summary>
            /// Long rather than int, and nullable, so an unset answer stays null instead of reading
            /// as zero.
            /// </summary>
            public long? ResultCount { get; set; }
            #endregion
        }
        #endregion
        
        #region Save
        internal class Save : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationSave;

            public override StiCommandPermissions Permissions => null;

            public StiNotification Notification { get; set; }
            #endregion
        }
        #endregion
        
        #region Send
        internal class Send : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationSend;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Every content field here is nullable or a reference type. A sender can therefore
            /// leave any of them unset, and it stays null rather than false or zero.
            /// </summary>
            public bool? Locked { get; set; }

            public StiNotice Message { get; set; }

            public StiNotice Title { get; set; }

            public StiNotificationType? Type { get; set; }

            /// <summary>
            /// Float? keeps a missing value apart from a progress of 0.
            /// </summary>
            public float? Progress { get; set; }

            public string WorkspaceKey { get; set; }

            public string UserKey { get; set; }
            #endregion
        }
        #endregion
        
        #region Show
        internal class Show : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationShow;

            public override StiCommandPermissions Permissions => null;

            public List<string> NotificationKeys { get; set; }
            #endregion
        }
        #endregion

        #region Update
        internal class Update : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.NotificationUpdate;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Unlike Send, the target is an existing notification named by NotificationKey. The
            /// nullable fields let a caller tell an omitted value from an explicit false or 0.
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
