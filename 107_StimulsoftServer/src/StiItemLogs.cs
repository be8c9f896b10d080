/*
 * Stores per-item log entries in the "Item-Log" table, which has an auto-increment field, and
 * reads them by item key in insertion order. It can also delete or count the entries of one item,
 * and find the most recent user recorded for that item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiItemLogs : StiTable<StiItemLogElement>, IStiAutoIncField
    {
        #region Static

        private static StiItemLogs table;

        public static StiItemLogs Table => table ?? (table = new StiItemLogs());

        #endregion

        #region override

        public override string Name => "Item-Log";

        #endregion

        #region Methods

        public void DeleteAll(string itemKey)
        {
            PriviVel.DeleteQuery(this).Where("ItemKey", itemKey).Execute();
        }

        public List<StiItemLogElement> FetchAll()
        {
            // Auto-increment order means oldest entry first.
            return PriviVel.SelectQuery(this).OrderByAutoInc().FetchAll<StiItemLogElement>();
        }

        public List<StiItemLogElement> FetchAll(string itemKey)
        {
            return PriviVel.SelectQuery(this).Where("ItemKey", itemKey).OrderByAutoInc().FetchAll<StiItemLogElement>();
        }

        public int CountAll(string itemKey)
        {
            return PriviVel.SelectQuery(this).Where("ItemKey", itemKey).Count();
        }

        public StiUser GetLastUser(string itemKey)
        {
            // Entries without a user key are skipped, and descending auto-increment order picks
            // the newest remaining entry; if none exists the result is null, and otherwise the
            // user is looked up in StiUsers by that key.
            var le = PriviVel.SelectQuery(this).Where("ItemKey", itemKey).Where("UserKey", Op.NotEqual, null).OrderByDescAutoInc().Get<StiItemLogElement>();
            return le == null ? null : StiUsers.Table.Get(le.UserKey);
        }
        #endregion
    }
}
