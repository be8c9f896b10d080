/*
 * Represents a user account in a workspace: role, root folder, external sign-in ids, names,
 * credentials, status flags, picture and timestamps. The role checks are derived from RoleKey
 * through StiRoleHelper, which compares it with the built-in role names, so they recognise only
 * users of built-in roles. GetUsed and IsUsed treat the root folder as the single item the user
 * references. GetDisplayName builds a name from the first and last names, with fallbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Stimulsoft.Server.Objects
{
    public class StiUser : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string RoleKey { get; set; }

        [Base.Databases.StiTableIndex]
        public string WorkspaceKey { get; set; }

        [Base.Databases.StiTableIndex] public string RootFolderKey { get; set; }

        [Base.Databases.StiTableFieldLength(32)]
        public string GoogleId { get; set; }

        [Base.Databases.StiTableFieldLength(32)]
        public string GitHubId { get; set; }

        [Base.Databases.StiTableFieldLength(32)]
        public string FacebookId { get; set; }

        [DefaultValue(StiServerAuthType.ServerAuth)]
        public StiServerAuthType AuthType { get; set; }

        public string? FirstName { get; set; }

        public string? LastName { get; set; }

        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string UserName { get; set; }

        public string Password { get; set; }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        [DefaultValue(true)]
        public bool Activated { get; set; }

        [DefaultValue(false)]
        public bool Newsletters { get; set; }

        [DefaultValue(false)]
        public bool Expired { get; set; }

        [DefaultValue(false)]
        public bool AuthRequired { get; set; }

        [DefaultValue(0)] public int Days { get; set; }

        public byte[] Picture { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public DateTime? Deleted { get; set; }

        public DateTime? LastLogin { get; set; }

        public string? SignUpSource { get; set; }

        [DefaultValue(StiDeveloperRole.Developer)]
        public StiDeveloperRole DeveloperRole { get; set; }

        [DefaultValue(default(Base.StiDesignerSpecification))]
        public Base.StiDesignerSpecification DesignerSpecification { get; set; }

        public bool IsMaster { get; set; }

        /// <summary>
        /// Источник перехода пользователя на сайт.
        /// </summary>
        public string? AdSource { get; set; }
        #endregion

        #region Properties.Readonly
        /// <summary>
        /// An empty key, as judged by StiKeyHelper.IsEmptyKey, is not a system role. Any other key
        /// is compared with the built-in role names.
        /// </summary>
        internal bool IsSystem => Base.StiKeyHelper.IsEmptyKey(this.RoleKey) ? false : StiRoleHelper.IsSystem(this.RoleKey);
        internal bool IsSupervisor => Base.StiKeyHelper.IsEmptyKey(this.RoleKey) ? false : StiRoleHelper.IsSupervisor(this.RoleKey);
        internal bool IsAdministrator => Base.StiKeyHelper.IsEmptyKey(this.RoleKey) ? false : StiRoleHelper.IsAdministrator(this.RoleKey);
        internal bool IsManager => Base.StiKeyHelper.IsEmptyKey(this.RoleKey) ? false : StiRoleHelper.IsManager(this.RoleKey);
        /// <summary>
        /// True for any non-empty role key except Guest, including custom keys that match no
        /// built-in name.
        /// </summary>
        internal bool IsUserOrHigher => Base.StiKeyHelper.IsEmptyKey(this.RoleKey) ? false : !this.IsGuest;
        internal bool IsGuest => !Base.StiKeyHelper.IsEmptyKey(this.RoleKey) && StiRoleHelper.IsGuest(this.RoleKey);
        /// <summary>
        /// Defined as the negation of IsBIUser, so an empty or custom role key counts as a BI
        /// creator.
        /// </summary>
        internal bool IsBICreator => !this.IsBIUser;
        /// <summary>
        /// Unlike the flags above, this skips the empty-key check and relies on the null check
        /// inside StiRoleHelper.IsBIUser.
        /// </summary>
        internal bool IsBIUser => StiRoleHelper.IsBIUser(this.RoleKey);
        /// <summary>
        /// Always false; no expiry in days is computed here.
        /// </summary>
        internal bool IsExpiredDays => false;
        #endregion

        #region Methods
        /// <summary>
        /// Checks only RootFolderKey, using exact string equality.
        /// </summary>
        public bool IsUsed(string itemKey)
        {
            return this.RootFolderKey == itemKey;
        }

        /// <summary>
        /// Virtual, so derived classes can add keys. The base list holds at most the root folder
        /// key and is empty when that key is empty.
        /// </summary>
        public virtual List<string> GetUsed()
        {
            List<string> used = new List<string>();
            if (!Base.StiKeyHelper.IsEmptyKey(RootFolderKey)) used.Add(RootFolderKey);
            return used;
        }

        public string GetDisplayName()
        {
            StringBuilder ret = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(this.FirstName))
                ret = ret.Append(this.FirstName.Trim());

            // A space separator is added only if a first name was already appended. For example,
            // FirstName " Ann " and LastName "Lee" give "Ann Lee", while LastName alone gives
            // "Lee".
            if (!string.IsNullOrWhiteSpace(this.LastName))
                ret = ret.Length == 0
                    ? ret.Append(this.LastName.Trim())
                    : ret.AppendFormat(" {0}", this.LastName.Trim());

            string displayName = ret.ToString();
            // When both name parts are blank or whitespace, the user name is used instead.
            if (string.IsNullOrWhiteSpace(displayName))
                displayName = this.UserName;

            // Final fallback when the names and UserName are all blank.
            if (string.IsNullOrWhiteSpace(displayName))
                return "Unknown";

            return displayName;
        }
        #endregion

        #region Constructor
        public StiUser()
        {
            this.Activated = true;
            this.AuthType = StiServerAuthType.ServerAuth;
            // Created and Modified take one shared UTC reading.
            this.Created = this.Modified = DateTime.UtcNow;
            this.DeveloperRole = StiDeveloperRole.Developer;
            this.Enabled = true;
            this.Newsletters = true;
            this.DesignerSpecification = default(Base.StiDesignerSpecification);
        }
        #endregion
    }
}
