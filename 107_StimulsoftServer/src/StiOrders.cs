/*
 * Stores orders in "User-Orders" and reads them by workspace, by page, by id or by id substring.
 * The outer class only holds the lazily created TableClass. In Count and both FetchAll methods, a
 * workspaceKey that is not a valid key drops the workspace filter, so the query covers every
 * workspace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiOrders
    {
        static TableClass table;
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }

        internal class TableClass : StiTable<StiOrder>
        {
            public override string Name {
                get {
                    return "User-Orders";
                }
            }

            public int Count(string workspaceKey)
            {
                var query = PriviVel.SelectQuery(this);

                if (StiKeyHelper.IsKey(workspaceKey))
                    query = query.Where("WorkspaceKey", workspaceKey);

                return query.Count();
            }

            public List<StiOrder> FetchAll(string workspaceKey)
            {
                var query = PriviVel.SelectQuery(this);

                if (StiKeyHelper.IsKey(workspaceKey))
                    query = query.Where("WorkspaceKey", workspaceKey);

                return query.FetchAll<StiOrder>().ToList();
            }

            /// <summary>
            /// A negative index or count becomes 0, a null index means 0 and a null count means
            /// int.MaxValue, so (null, -1) reads with limit (0, 0). Rows come back ordered by
            /// Created descending.
            /// </summary>
            public List<StiOrder> FetchAll(string workspaceKey, int? index, int? count)
            {
                index = index < 0 ? 0 : index;
                count = count < 0 ? 0 : count;

                var query = PriviVel.
                    SelectQuery(this).Limit(index ?? 0, count ?? int.MaxValue).OrderByDesc("Created");

                if (StiKeyHelper.IsKey(workspaceKey))
                    query = query.Where("WorkspaceKey", workspaceKey);

                return query.FetchAll<StiOrder>();
            }

            public void DeleteAll(string workspaceKey)
            {
                PriviVel.DeleteQuery(this).Where("WorkspaceKey", workspaceKey).Execute();
            }

            /// <summary>
            /// A null or empty name returns null rather than an empty list. Otherwise Id is matched
            /// as a substring, so "12" finds "A-1234".
            /// </summary>
            internal List<StiOrder> Search(string name)
            {
                if (string.IsNullOrEmpty(name))
                    return null;

                return PriviVel.SelectQuery(this).
                    WhereLike("Id", string.Format("%{0}%", name)).
                    FetchAll<StiOrder>();
            }

            /// <summary>
            /// Returns a list because nothing here restricts an Id to one row per workspace.
            /// </summary>
            internal List<StiOrder> GetById(string id, string workspaceKey)
            {
                return PriviVel.
                    SelectQuery(this).
                    Where("Id", id).
                    Where("WorkspaceKey", workspaceKey).
                    FetchAll<StiOrder>();
            }
        }
    }
}
