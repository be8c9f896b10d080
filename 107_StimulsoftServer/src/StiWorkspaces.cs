using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Workspaces (the companies that users belong to). A workspace counts as deleted when Deleted is set; the reads by
    /// name and the counts take a deleted status. A registered workspace is one that is not a trial.
    /// </summary>
    internal class StiWorkspaces : StiTable<StiWorkspace>
    {
        #region Fields
        private static StiWorkspaces table;
        #endregion

        #region Properties
        public static StiWorkspaces Table => table ?? (table = new StiWorkspaces());

        public override string Name => "Workspaces";
        #endregion

        #region Methods
        public StiWorkspace GetByKey(string key)
        {
            return StiKeyHelper.IsKey(key) ? Get(key) : null;
        }

        /// <summary>
        /// The workspace of the key; a deleted one only where deleted ones are allowed, a disabled one only where
        /// disabled ones are.
        /// </summary>
        public StiWorkspace Get(string key, bool allowDeleted, bool allowDisabled = true)
        {
            var workspace = GetByKey(key);
            if (workspace == null) return null;
            if (!allowDeleted && workspace.Deleted != null) return null;
            if (!allowDisabled && !workspace.Enabled) return null;
            return workspace;
        }

        public StiWorkspace GetByName(string name, StiDeletedStatus status = StiDeletedStatus.NotDeleted)
        {
            return ByName(name, status).Get<StiWorkspace>();
        }

        public bool ExistsByName(string name, StiDeletedStatus status)
        {
            return ByName(name, status).Any();
        }

        public int CountByName(string name, StiDeletedStatus status)
        {
            return ByName(name, status).Count();
        }

        public int Count(StiDeletedStatus status, bool onlyRegistered = false)
        {
            return Select(status, onlyRegistered).Count();
        }

        public List<StiWorkspace> FetchAll(StiWorkspaceOrderType orderBy, StiDeletedStatus status, bool onlyRegistered, int? index, int? count)
        {
            var query = Select(status, onlyRegistered);
            switch (orderBy)
            {
                case StiWorkspaceOrderType.CreatedAsc:
                case StiWorkspaceOrderType.Oldest:
                    query = query.OrderBy(StiNameH.Created);
                    break;

                case StiWorkspaceOrderType.NameAsc:
                    query = query.OrderBy(nameof(StiWorkspace.Name));
                    break;

                case StiWorkspaceOrderType.NameDesc:
                    query = query.OrderByDesc(nameof(StiWorkspace.Name));
                    break;

                default:
                    query = query.OrderByDesc(StiNameH.Created);
                    break;
            }

            return query.Limit(index, count).FetchAll<StiWorkspace>();
        }

        public List<StiWorkspace> Search(string value, StiDeletedStatus status)
        {
            if (string.IsNullOrWhiteSpace(value)) return new List<StiWorkspace>();

            return PriviVel.SelectQuery(this).WhereLike(nameof(StiWorkspace.Name), value).WhereDeleted(status)
                .FetchAll<StiWorkspace>().ToList();
        }

        private StiQuery ByName(string name, StiDeletedStatus status)
        {
            return PriviVel.SelectQuery(this).WhereLower(nameof(StiWorkspace.Name), name?.ToLowerInvariant()).WhereDeleted(status);
        }

        private StiQuery Select(StiDeletedStatus status, bool onlyRegistered)
        {
            var query = PriviVel.SelectQuery(this).WhereDeleted(status);
            return onlyRegistered ? query.Where(nameof(StiWorkspace.IsTrial), false) : query;
        }
        #endregion
    }
}
