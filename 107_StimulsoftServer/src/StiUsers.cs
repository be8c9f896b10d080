/*
 * Stores user records with soft deletion on top of the generic table. Most lookups and counts
 * filter on Deleted being null unless includeDeleted is set, so a user with Deleted set stays
 * stored but drops out of normal queries. Exists and Get are overridden so single-key calls skip
 * such users. Every delete method declared here ends in the overridden Delete(string), which
 * removes the row and then the user's dependent records. Name and external-id lookups compare
 * lowercased text.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    #region StiUsers

    internal class StiUsers : StiTable<StiUser>
    {
        #region Fields

        private static StiUsers table;

        #endregion

        #region Properties

        public static StiUsers Table => table ?? (table = new StiUsers());

        public override string Name => "Users";

        #endregion

        #region Methods

        /// <summary>
        /// Hides soft-deleted users. Base Save uses ExistsInternal, which has no Deleted filter, so
        /// saving a soft-deleted user updates its row instead of inserting a second one.
        /// </summary>
        public override bool Exists(string key)
        {
            return Exists(key, false);
        }

        public virtual bool Exists(string key, bool includeDeleted)
        {
            if (includeDeleted)
                return base.Exists(key);

            return PriviVel.SelectQuery(this).Where(StiNameH.Key, key)
                .Where(StiNameH.Deleted, null).Any();
        }

        public override StiUser Get(string key)
        {
            return Get(key, false);
        }

        /// <summary>
        /// Fetches by key through the base Get, then filters in memory. A user whose Deleted is
        /// non-null comes back as null unless includeDeleted is true.
        /// </summary>
        public StiUser Get(string key, bool includeDeleted)
        {
            var user = base.Get(key);

            if (includeDeleted) return user;

            return user != null && user.Deleted != null ? null : user;
        }

        internal bool Any(bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this);

            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.Any();
        }

        /// <summary>
        /// Each filter is added only when its argument asks for it. A workspaceKey that
        /// StiKeyHelper.IsKey rejects, such as the null default, counts across all workspaces.
        /// Setting includeGuests to false excludes RoleKey "Guest".
        /// </summary>
        internal int CountAll(string workspaceKey = null, bool includeDeleted = false, bool includeGuests = true)
        {
            var query = PriviVel.SelectQuery(this);
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);
            if (!includeGuests)
                query = query.Where("RoleKey", Op.NotEqual, "Guest");

            return query.Count();
        }

        /// <summary>
        /// IsBICreator is tested on loaded objects, so every matching user is fetched and the count
        /// is taken in memory.
        /// </summary>
        internal int CountAllCreators(string workspaceKey = null, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this);
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>().Where(u => u.IsBICreator).Count();
        }

        internal int CountByRole(string roleKey, bool onlyEnabled = false, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", roleKey);
            if (onlyEnabled)
                query = query.Where(StiNameH.Enabled, true);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.Count();
        }

        /// <summary>
        /// Delegates to FetchAllOwners, which applies no Deleted filter, so soft-deleted owners are
        /// included in this count.
        /// </summary>
        internal int CountByDeveloperOwner(string workspaceKey)
        {
            return FetchAllOwners(workspaceKey).Count;
        }

        /// <summary>
        /// Unlike CountAll, this overload always applies workspaceKey, even when it is empty.
        /// </summary>
        internal int CountByRole(string roleKey, string workspaceKey, bool onlyEnabled = false, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", roleKey).Where(StiNameH.WorkspaceKey, workspaceKey);
            if (onlyEnabled)
                query = query.Where(StiNameH.Enabled, true);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.Count();
        }

        /// <summary>
        /// Passes true so that soft-deleted users are removed as well. Each user goes through
        /// Delete(string) one at a time, so their dependent records go with them.
        /// </summary>
        internal void DeleteAll()
        {
            FetchAll(true).ForEach(item => Delete(item.Key));
        }

        public void DeleteAll(string workspaceKey)
        {
            FetchAll(workspaceKey, includeDeleted: true).ForEach(item => Delete(item.Key));
        }

        /// <summary>
        /// Removes anonymous users older than AnonymousLifeTime, whether or not they are
        /// soft-deleted, together with their dependent records.
        /// </summary>
        public void DeleteAllAnonymous()
        {
            FetchAllAnonymous(true).ForEach(item => Delete(item.Key));
        }

        /// <summary>
        /// Deletes the user row first, then the records tied to it: the settings record whose own
        /// key is the user key, and the activations, reset-password requests, sessions and
        /// notifications found by user key. Base Delete(T) calls this override too, so deleting by
        /// object cascades in the same way.
        /// </summary>
        public override void Delete(string key)
        {
            base.Delete(key);
            StiUserSettingsStorages.Table.Delete(key);
            StiUserActivations.Table.DeleteAll(key);
            StiUserResetPasswords.Table.DeleteAll(key);
            StiSessions.Table.DeleteAll(key);
            StiNotifications.Table.DeleteAll(key);
        }

        public void DeleteByKey(string key)
        {
            Delete(key);
        }

        /// <summary>
        /// GetByName with default arguments skips soft-deleted users, so a soft-deleted user with
        /// this name is not removed here.
        /// </summary>
        internal void DeleteByName(string userName)
        {
            var user = GetByName(userName);
            if (user != null) Delete(user.Key);
        }

        /// <summary>
        /// A null or empty name returns false without a query. Matching is case-insensitive because
        /// the lowered name goes through WhereLower.
        /// </summary>
        internal bool ExistsByName(string userName, bool includeDeleted = false)
        {
            if (string.IsNullOrEmpty(userName))
                return false;
            var nameToSelect = userName.ToLowerInvariant();

            var query = PriviVel.SelectQuery(this).WhereLower(StiNameH.UserName, nameToSelect);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.Any();
        }

        /// <summary>
        /// Ordered by user name. The default excludes soft-deleted users.
        /// </summary>
        internal List<StiUser> FetchAll(bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).OrderBy(StiNameH.UserName);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// An empty name returns an empty list rather than null. Otherwise, every user whose
        /// lowercased name equals the lowercased argument is returned.
        /// </summary>
        internal List<StiUser> FetchAllByName(string userName, bool includeDeleted = false)
        {
            var users = new List<StiUser>();

            if (string.IsNullOrEmpty(userName))
                return users;

            var nameToSelect = userName.ToLowerInvariant();

            var query = PriviVel.SelectQuery(this).WhereLower(StiNameH.UserName, nameToSelect);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// DeveloperRole is tested bitwise, so any user with the Owner bit set qualifies, even when
        /// other bits are also set. The test runs in memory after all workspace users are loaded.
        /// </summary>
        internal List<StiUser> FetchAllOwners(string workspaceKey)
        {
            return PriviVel.SelectQuery(this)
                .Where(StiNameH.WorkspaceKey, workspaceKey)
                .FetchAll<StiUser>()
                .Where(u => (u.DeveloperRole & StiDeveloperRole.Owner) > 0)
                .ToList();
        }

        internal List<StiUser> FetchAll(string workspaceKey, bool onlyEnabled = false, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where(StiNameH.WorkspaceKey, workspaceKey).OrderBy(StiNameH.UserName);
            if (onlyEnabled)
                query = query.Where(StiNameH.Enabled, true);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// Negative arguments become 0. A null index starts at 0, and a null count becomes
        /// int.MaxValue, so there is no upper bound. For example, (-5, null) becomes Limit(0,
        /// int.MaxValue). Only enabled, non-deleted users are returned.
        /// </summary>
        internal List<StiUser> FetchAll(int? index, int? count)
        {
            if (index < 0) index = 0;
            if (count < 0) count = 0;

            return PriviVel.SelectQuery(this).Limit(index ?? 0, count ?? int.MaxValue).OrderBy(StiNameH.UserName)
                .Where(StiNameH.Enabled, true).Where(StiNameH.Deleted, null)
                .FetchAll<StiUser>();
        }

        /// <summary>
        /// Same clamping as the overload above, applied inside one workspace, with the enabled and
        /// deleted filters chosen by the caller.
        /// </summary>
        internal List<StiUser> FetchAll(string workspaceKey, bool onlyEnabled, bool includeDeleted, int? index, int? count)
        {
            if (index < 0) index = 0;
            if (count < 0) count = 0;

            var query = PriviVel.SelectQuery(this).Where(StiNameH.WorkspaceKey, workspaceKey)
                .Limit(index ?? 0, count ?? int.MaxValue).OrderBy(StiNameH.UserName);
            if (onlyEnabled)
                query = query.Where(StiNameH.Enabled, true);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// Soft-deleted users are always excluded, because this method has no includeDeleted
        /// option.
        /// </summary>
        internal List<StiUser> FetchAllByRole(string roleKey, string workspaceKey, bool onlyEnabled = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", roleKey)
                .Where(StiNameH.WorkspaceKey, workspaceKey).Where(StiNameH.Deleted, null);
            if (onlyEnabled)
                query = query.Where(StiNameH.Enabled, true);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// Matches users whose Created is earlier than the current UTC time minus AnonymousLifeTime
        /// and whose AuthType column holds the enum name of StiServerAuthType.Anonymous.
        /// </summary>
        public List<StiUser> FetchAllAnonymous(bool includeDeleted = false)
        {
            var minDate = DateTime.UtcNow - StiServerConfig.Accounts.AnonymousLifeTime;

            var query = PriviVel.SelectQuery(this).Where(StiNameH.Created, Op.Less, minDate)
                .Where(StiNameH.AuthType, Op.Equal, StiServerAuthType.Anonymous.ToString());
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        public List<StiUser> FetchAllSupervisors(string workspaceKey = null, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", "Supervisor");
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        public List<StiUser> FetchAllAdministrators(string workspaceKey = null, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", "Administrator");
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.FetchAll<StiUser>();
        }

        /// <summary>
        /// An empty id returns an empty list. Matching compares lowercased values, and soft-deleted
        /// users are included.
        /// </summary>
        public List<StiUser> FetchAllByGoogleId(string googleId)
        {
            if (string.IsNullOrEmpty(googleId))
                return new List<StiUser>();

            googleId = googleId.ToLowerInvariant();

            return PriviVel.SelectQuery(this).WhereLower(StiNameH.GoogleId, googleId)
                .FetchAll<StiUser>();
        }

        public List<StiUser> FetchAllByGitHubId(string gitHubId)
        {
            if (string.IsNullOrEmpty(gitHubId))
                return new List<StiUser>();

            gitHubId = gitHubId.ToLowerInvariant();

            return PriviVel.SelectQuery(this).WhereLower(StiNameH.GitHubId, gitHubId)
                .FetchAll<StiUser>();
        }

        /// <summary>
        /// Unless clearPassword is false, Password is set to null on the returned object before the
        /// user is returned.
        /// </summary>
        internal StiUser GetByKey(string userKey, bool clearPassword = true, bool includeDeleted = false)
        {
            var user = Get(userKey, includeDeleted);

            if (user != null && clearPassword)
                user.Password = null;

            return user;
        }

        /// <summary>
        /// The name is trimmed and lowercased, so " Alice " becomes "alice". Candidates come back
        /// from a case-insensitive query. FirstOrDefault then keeps the first one whose lowercased
        /// name equals that value exactly, without trimming the stored name.
        /// </summary>
        internal StiUser GetByName(string userName, bool clearPassword = true, bool includeDeleted = false)
        {
            if (string.IsNullOrEmpty(userName))
                return null;

            var lowerUserName = userName.ToLowerInvariant().Trim();
            var query = PriviVel.SelectQuery(this).WhereLower(StiNameH.UserName, lowerUserName);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            var user = query.FetchAll<StiUser>().FirstOrDefault(e => e.UserName.ToLowerInvariant() == lowerUserName);
            if (user != null && clearPassword)
                user.Password = null;

            return user;
        }

        /// <summary>
        /// Normal and Anonymous return null with no query. For other types, the column name is the
        /// enum member name followed by "Id", so a member named X reads column XId. Soft-deleted
        /// users are excluded.
        /// </summary>
        internal StiUser GetByOAuthId(string oAuthId, StiServerAuthType authType)
        {
            if (string.IsNullOrEmpty(oAuthId))
                return null;
            if (authType == StiServerAuthType.Normal || authType == StiServerAuthType.Anonymous)
                return null;

            oAuthId = oAuthId.ToLowerInvariant();
            var fieldName = $"{authType}Id";

            return PriviVel.SelectQuery(this).WhereLower(fieldName, oAuthId)
                .Where(StiNameH.Deleted, null).Get<StiUser>();
        }

        /// <summary>
        /// Prefers the earliest-created Supervisor. Only if none matches does it query for the
        /// earliest-created Administrator, and it returns null if neither exists.
        /// </summary>
        internal StiUser GetPrimaryCreatedAdmin(string workspaceKey = null, bool includeDeleted = false)
        {
            var query = PriviVel.SelectQuery(this).Where("RoleKey", "Supervisor").OrderBy(StiNameH.Created);
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            var user = query.Get<StiUser>();
            if (user != null)
                return user;

            query = PriviVel.SelectQuery(this).Where("RoleKey", "Administrator").OrderBy(StiNameH.Created);
            if (StiKeyHelper.IsKey(workspaceKey))
                query = query.Where(StiNameH.WorkspaceKey, workspaceKey);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.Get<StiUser>();
        }

        /// <summary>
        /// An empty name returns null, not an empty list. Otherwise the name is wrapped in %
        /// wildcards and matched against the user name, first name or last name.
        /// </summary>
        internal List<StiUser> Search(string name, bool includeDeleted = false)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            var query = PriviVel.SelectQuery(this);
            if (!includeDeleted)
                query = query.Where(StiNameH.Deleted, null);

            return query.WhereLikeOrLikeOrLike(
                StiNameH.UserName, $"%{name}%",
                StiNameH.FirstName, $"%{name}%",
                StiNameH.LastName, $"%{name}%")
                .FetchAll<StiUser>();
        }


        #endregion
    }

    #endregion
}
