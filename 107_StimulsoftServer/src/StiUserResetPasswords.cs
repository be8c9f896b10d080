/*
 * A table of password-reset records. Entries are fetched or removed per user key, and stale ones
 * are purged by age. StiUsers.Delete clears a user's entries through DeleteAll.
 */
#region Using

using System;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

#endregion

namespace Stimulsoft.Server
{
    #region StiUserResetPasswords

    internal class StiUserResetPasswords : StiTable<StiUserResetPassword>
    {
        #region Fields

        private static StiUserResetPasswords table;

        #endregion

        #region Properties

        public static StiUserResetPasswords Table => table ?? (table = new StiUserResetPasswords());

        public override string Name => "User-Reset-Passwords";

        #endregion

        #region Methods

        /// <summary>
        /// Cutoff is the current UTC time minus ResetPasswordLifeTime. Any row created before that
        /// cutoff is deleted, however the request was used.
        /// </summary>
        public void DeleteAllExpired()
        {
            var minDate = DateTime.UtcNow - StiServerConfig.Accounts.ResetPasswordLifeTime;
            PriviVel.DeleteQuery(this).Where(StiNameH.Created, Op.Less, minDate).Execute();
        }

        public List<StiUserResetPassword> FetchAll(string userKey)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.UserKey, userKey)
                .FetchAll<StiUserResetPassword>();
        }

        public void DeleteAll(string userKey)
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.UserKey, userKey).Execute();
        }

        #endregion
    }

    #endregion
}
