/*
 * Describes a workspace: its name, contact and address fields, tax identifiers, activation limits,
 * timestamps and feature flags. The constructor sets Created, Modified and LastReset to one shared
 * UTC instant. It also assigns Enabled, IsTrial, UserAssignment, Legacy and both activation
 * limits, so those start at the values named in their attributes.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiWorkspace : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableField]
        [Base.Databases.StiTableIndex]
        [Base.Databases.StiTableFieldLength(255)]
        public string Name { get; set; }

        public string? Address { get; set; }

        public string? City { get; set; }

        public string? State { get; set; }

        public string? Country { get; set; }

        public string? Phone { get; set; }

        public string? Skype { get; set; }

        public string? Notes { get; set; }

        public string? ZipCode { get; set; }

        [DefaultValue(StiDeveloperCompanyLegacy.En)]
        public StiDeveloperCompanyLegacy Legacy { get; set; }

        /// <summary>
        /// Both activation limits start at 15, set by the constructor as well as declared in the
        /// attribute.
        /// </summary>
        [DefaultValue(15)]
        public int MaxServerActivations { get; set; }

        [DefaultValue(15)]
        public int MaxDesignerActivations { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        public DateTime LastReset { get; set; }

        /// <summary>
        /// Nullable, so null means no deletion time has been recorded.
        /// </summary>
        public DateTime? Deleted { get; set; }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        [DefaultValue(false)]
        public bool ManageAccess { get; set; }

        [DefaultValue(false)]
        public bool IsNewsletters { get; set; }

        [DefaultValue(true)]
        public bool IsTrial { get; set; }

        [DefaultValue(true)]
        public bool UserAssignment { get; set; } = true;

        /// <summary>
        /// Has no initializer or attribute, so it is false on a new object.
        /// </summary>
        public bool TwoDevicesPerUser { get; set; }

        [DefaultValue(true)]
        public bool WebActivationControl { get; set; } = true;

        [DefaultValue(false)]
        public bool WinActivationControl { get; set; } = true;
        public string? Inn { get; set; }
        public string? Okpo { get; set; }
        public string? VatId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Falls back to the base ToString only when Name is null; an empty Name is returned as it
        /// is.
        /// </summary>
        public override string ToString()
        {
            return Name ?? base.ToString();
        }
        #endregion

        #region Constructor
        public StiWorkspace()
        {
            this.Modified = this.LastReset = this.Created = DateTime.UtcNow;

            this.Enabled = true;
            this.IsTrial = true;
            this.UserAssignment = true;
            this.Legacy = StiDeveloperCompanyLegacy.En;
            this.MaxServerActivations = 15;
            this.MaxDesignerActivations = 15;
        }
        #endregion
    }
}
