/*
 * A table of user activation records. Lookups are by user name or user key, and expired entries
 * are purged by age. StiUsers.Delete calls DeleteAll with a user's key when that user is removed.
 */
#region Using

using System;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

#endregion

namespace Stimulsoft.Server
{
    #region StiUserActivations

    internal class StiUserActivations : StiTable<StiUserActivation>
    {
        #region Fields

        private static StiUserActivations table;

        #endregion

        #region Properties

        public static StiUserActivations Table => table ?? (table = new StiUserActivations());

        public override string Name => "User-Activations";

        #endregion

        #region Methods

        public bool ExistsNyName(string userName)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.UserName, userName).Any();
        }

        /// <summary>
        /// A record is expired when its Created value is earlier than the current UTC time minus
        /// ActivationLifeTime. With a 24-hour lifetime, rows older than a day are deleted.
        /// </summary>
        public void DeleteAllExpired()
        {
            var minDate = DateTime.UtcNow - StiServerConfig.Accounts.ActivationLifeTime;
            PriviVel.DeleteQuery(this).Where(StiNameH.Created, Op.Less, minDate).Execute();
        }

        public List<StiUserActivation> FetchAll(string userKey)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.UserKey, userKey)
                .FetchAll<StiUserActivation>();
        }

        /// <summary>
        /// Deletes every activation of the user in a single query, not row by row.
        /// </summary>
        public void DeleteAll(string userKey)
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.UserKey, userKey).Execute();
        }

        #endregion
    }

    #endregion
}
