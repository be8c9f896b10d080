/*
 * Defines the license-key blacklist commands, each as an internal nested class, so only code
 * inside this assembly can create them even though the container is public. Every class derives
 * from StiAccountCommand and overrides Ident and Permissions. All of them declare SupervisorOnly
 * except Exists, which declares UserOrHigher and answers with a single bool. Inputs are a
 * container key, an email, a workspace key, a search value, a whole container, or paging and
 * ordering options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public static class StiLicenseBlacklistCommands
    {
        internal class Delete : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string ContainerKey { get; set; }

            #endregion

            #region Methods

            public Delete()
            {
                // do nothing
            }
            #endregion
        }

        internal class Exists : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistExists;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// Exists takes one email and reports a plain bool, so it cannot distinguish "not
            /// found" from "not answered"; ResultExists simply starts false.
            /// </summary>
            public string Email { get; set; }

            public bool ResultExists { get; set; }

            #endregion

            #region Methods

            public Exists()
            {
                // do nothing
            }
            #endregion
        }

        internal class FetchAll : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Index has no initializer and starts at 0, while Count and OrderBy get property
            /// initializers that match their DefaultValue attributes. A fresh instance therefore
            /// carries Index 0, Count 100 and OrderBy CreatedDesc. A serializer that skips defaults
            /// would write none of the three.
            /// </summary>
            public int Index { get; set; }

            [DefaultValue(100)]
            public int Count { get; set; } = 100; 
            
            [DefaultValue(StiLicenseKeyBlacklistContainerOrderType.CreatedDesc)]
            public StiLicenseKeyBlacklistContainerOrderType OrderBy { get; set; } = StiLicenseKeyBlacklistContainerOrderType.CreatedDesc;

            public List<StiLicenseKeyBlacklistContainer> ResultLicenseContainers { get; set; }

            /// <summary>
            /// ResultTotalCount is a plain int, while GetCount reports through a nullable long, so
            /// the two counts are typed differently.
            /// </summary>
            public int ResultTotalCount { get; set; }

            #endregion

            #region Methods

            public FetchAll()
            {
                // do nothing
            }
            #endregion
        }

        internal class FetchAllByWorkspace : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistFetchAllByWorkspace;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public List<StiLicenseKeyBlacklistContainer> ResultLicenseContainers { get; set; }

            #endregion

            #region Methods

            public FetchAllByWorkspace()
            {
                // do nothing
            }
            #endregion
        }

        internal class FetchAllEmails : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistFetchAllEmails;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public List<string> ResultEmails { get; set; }

            #endregion

            #region Methods

            public FetchAllEmails()
            {
                // do nothing
            }
            #endregion
        }

        internal class GetCount : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistGetCount;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Nullable, so a count that was never set stays null rather than reading as zero.
            /// </summary>
            public long? ResultCount { get; set; }

            #endregion

            #region Methods

            public GetCount()
            {
                // do nothing
            }
            #endregion
        }

        internal class Save : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiLicenseKeyBlacklistContainer LicenseContainer { get; set; }

            /// <summary>
            /// The setter is internal, so code outside this assembly can read the returned
            /// container but cannot assign it.
            /// </summary>
            public StiLicenseKeyBlacklistContainer ResultLicenseContainer { get; internal set; }

            #endregion

            #region Methods

            public Save()
            {
                // do nothing
            }
            #endregion
        }

        internal class Search : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.LicenseBlacklistSearch;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string Value { get; set; }

            /// <summary>
            /// The output list here is named Results, without the Result prefix the other classes
            /// use on their output properties.
            /// </summary>
            public List<StiLicenseKeyBlacklistContainer> Results { get; set; }

            #endregion

            #region Methods

            public Search()
            {
                // do nothing
            }
            #endregion
        }
    }
}
