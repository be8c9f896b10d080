/*
 * A table of user subscriptions, read and removed by user key. Each method filters on
 * StiNameH.UserKey, so one user's rows are affected together.
 */
#region Using

using System.Collections.Generic;
using Stimulsoft.Server.Objects;

#endregion

namespace Stimulsoft.Server
{
    #region StiUserSubscriptions

    internal class StiUserSubscriptions : StiTable<StiUserSubscription>
    {
        #region Fields

        private static StiUserSubscriptions table;

        #endregion

        #region Properties

        public static StiUserSubscriptions Table => table ?? (table = new StiUserSubscriptions());

        public override string Name => "User-Subscriptions";

        #endregion

        #region Methods

        public List<StiUserSubscription> FetchAll(string userKey)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.UserKey, userKey).FetchAll<StiUserSubscription>();
        }

        /// <summary>
        /// Removes all of the user's subscription rows in one delete query.
        /// </summary>
        public void DeleteAll(string userKey)
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.UserKey, userKey).Execute();
        }

        #endregion
    }

    #endregion
}
