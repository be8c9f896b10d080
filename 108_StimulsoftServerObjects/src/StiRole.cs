/*
 * Defines a workspace role with a name, description, timestamps, an optional deletion time and a
 * set of command permissions. The readonly IsSupervisor, IsAdministrator and IsSystem flags are
 * computed from Name through StiRoleHelper on every read, so renaming a role changes them.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiRole : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string Name { get; set; }

        public string Description { get; set; }

        [Base.Databases.StiTableIndex]
        public string WorkspaceKey { get; set; }

        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public DateTime? Deleted { get; set; }
        public StiCommandPermissions Permissions { get; set; }
        #endregion

        #region Properties.Readonly
        public bool IsSupervisor => StiRoleHelper.IsSupervisor(this);
        public bool IsAdministrator => StiRoleHelper.IsAdministrator(this);
        public bool IsSystem => StiRoleHelper.IsSystem(this);
        #endregion

        #region Methods.Override
        /// <summary>
        /// After the base reset, Permissions is replaced with a fresh empty set, so no earlier
        /// grants survive the reset.
        /// </summary>
        protected override void ResetProperties()
        {
            base.ResetProperties();
            this.Permissions = new StiCommandPermissions();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the main constructor with a new, empty permission set.
        /// </summary>
        public StiRole() : this(new StiCommandPermissions())
        {
        }

        public StiRole(StiCommandPermissions permissions)
        {
            // Created and Modified take one shared UTC reading.
            this.Created = this.Modified = DateTime.UtcNow;
            this.Permissions = permissions;
        }
        #endregion
    }
}
