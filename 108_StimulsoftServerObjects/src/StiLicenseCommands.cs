/*
 * Defines the license commands as nested classes of a static container, each deriving from
 * StiAccountCommand with its own Ident and Permissions. Activate declares CommandProcessing, while
 * Deactivate, Get and Refresh declare SupervisorOnly. Activate and Refresh both take UserName,
 * Password, Type and MachineName, and both implement IStiVersionCommand alongside a Version
 * string. Activate adds DeviceId and a Format choice, and has result properties for the key both
 * as a StiLicenseKey and as a string.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Server.Objects
{
    public static class StiLicenseCommands
    {
        public class Activate : StiAccountCommand, IStiVersionCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseActivate;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string UserName { get; set; }

            public string Password { get; set; }

            [DefaultValue(StiActivationType.Email)]
            public StiActivationType Type { get; set; }            

            [DefaultValue(StiLicenseResultFormat.RichData)]
            public StiLicenseResultFormat Format { get; set; }            

            public string DeviceId { get; set; }

            public string MachineName { get; set; }

            public StiLicenseKey ResultLicenseKey { get; set; }

            public string ResultLicenseKeyData { get; set; }

            public bool ResultSvr { get; set; }

            public string Version { get; set; }
            #endregion

            #region Methods

            /// <summary>
            /// Sets Format and Type to the values their DefaultValue attributes declare, since the
            /// attributes alone initialise nothing. Without these lines a new instance would hold
            /// the enums' zero values.
            /// </summary>
            public Activate()
            {
                // set defaults
                this.Format = StiLicenseResultFormat.RichData;
                this.Type = StiActivationType.Email;
            }

            #endregion
        }

        /// <summary>
        /// Has no properties beyond Ident and Permissions, so a Deactivate request carries nothing
        /// of its own.
        /// </summary>
        public class Deactivate : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseDeactivate;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Methods

            public Deactivate()
            {
                // do nothing
            }
            #endregion
        }

        public class Get : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiLicenseKey ResultLicenseKey { get; set; }
            #endregion

            #region Methods

            public Get()
            {
                // do nothing
            }
            #endregion
        }

        public class Refresh : StiAccountCommand, IStiVersionCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseRefresh;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string UserName { get; set; }

            public string Password { get; set; }

            [DefaultValue(StiActivationType.Email)]
            public StiActivationType Type { get; set; }

            public string MachineName { get; set; }

            public StiLicenseKey ResultLicenseKey { get; set; }

            public bool ResultSvr { get; set; }
            public string Version { get; set; }
            #endregion

            #region Methods

            /// <summary>
            /// Only Type gets a default here, because Refresh has no Format property.
            /// </summary>
            public Refresh()
            {
                // set defaults
                this.Type = StiActivationType.Email;
            }

            #endregion
        }
    }
}
