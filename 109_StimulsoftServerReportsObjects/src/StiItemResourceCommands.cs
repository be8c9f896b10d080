/*
 * Nested command classes that carry the stored content of items and facts about it, all deriving
 * from StiReportCommand. Each overrides its StiCommandIdent, and only GetShared also overrides
 * Permissions and IsAuthRequired. Content travels either as one byte array in Save, or split up:
 * Create carries a total Length, Put carries a byte array with a long Offset, and Get may ask for
 * a window through nullable Offset and Length. Get, GetCheckSum and GetSize expose their ItemKey
 * through IStiSharedItemCommand.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiItemResourceCommands
    {
        public class Create : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceCreate;

            public string VersionKey { get; set; }
            public StiNotice VersionInfo { get; set; }
            public string ItemKey { get; set; }
            public long Length { get; set; }

            public string ResultVersionKey { get; set; }
            #endregion

            #region Ctors
            public Create()
            {
            }

            public Create(string itemKey, string versionKey, string versionInfo, long length)
            {
                // Converts the plain versionInfo string into a StiNotice through StiNotice.Create,
                // as the Save constructor also does; the parameterless constructor leaves
                // VersionInfo null and Length at zero.
                this.ItemKey = itemKey;
                this.VersionKey = versionKey;
                this.VersionInfo = StiNotice.Create(versionInfo);
                this.Length = length;
            }
            #endregion
        }

        public class GetShared : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetShared;

            /// <summary>
            /// Returns null here, and IsAuthRequired below returns false; no other class in this
            /// group overrides either member.
            /// </summary>
            public override StiCommandPermissions Permissions => null;

            public override bool IsAuthRequired => false;

            /// <summary>
            /// Identified by TinyKey alone, with no ItemKey or VersionKey as in the other commands
            /// here.
            /// </summary>
            public string TinyKey { get; set; }

            public bool ResultIsTrial { get; set; }
            public byte[] ResultResource { get; set; }
            #endregion

            #region Ctor
            public GetShared()
            {
            }
            #endregion
        }

        public class Get : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGet;

            public string ItemKey { get; set; }
            public string VersionKey { get; set; }
            /// <summary>
            /// Offset and Length are nullable, so either can stay unset, unlike Put, whose Offset
            /// is a plain long starting at zero.
            /// </summary>
            public long? Offset { get; set; }
            public long? Length { get; set; }

            public byte[] ResultResource { get; set; }
            #endregion

            #region IStiSharedItemCommand.Methods
            public string GetSharedItemKey()
            {
                // Returns ItemKey only; VersionKey is not part of the shared key.
                return this.ItemKey;
            }
            #endregion

            #region Ctor
            public Get()
            {
            }
            #endregion
        }

        public class GetCheckSum : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetCheckSum;

            public string ItemKey { get; set; }
            public string VersionKey { get; set; }

            public string ResultCheckSum { get; set; }
            #endregion

            #region IStiSharedItemCommand.Methods
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion

            #region Ctor
            public GetCheckSum()
            {
            }
            #endregion
        }

        public class GetPermissions : StiReportCommand
        {
            #region Properties
            /// <summary>
            /// Carries no input at all; ResultPermissions is its only property besides Ident.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetPermissions;

            public StiResourcePermissions ResultPermissions { get; set; }
            #endregion

            #region Ctor
            public GetPermissions()
            {
            }
            #endregion
        }

        public class GetSize : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetSize;

            public string ItemKey { get; set; }
            public string VersionKey { get; set; }

            /// <summary>
            /// Nullable, so a missing size stays distinguishable from a size of zero.
            /// </summary>
            public long? ResultSize { get; set; }
            #endregion

            #region IStiSharedItemCommand.Methods
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion

            #region Ctor
            public GetSize()
            {
            }
            #endregion
        }

        public class Put : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourcePut;

            public string ItemKey { get; set; }
            public string VersionKey { get; set; }
            public long Offset { get; set; }

            public byte[] Resource { get; set; }
            #endregion

            #region Ctor
            public Put()
            {
            }

            public Put(string itemKey, string versionKey, byte[] resource, long offset)
            {
                // Stores the caller's byte array without copying it; note that the argument order
                // is resource, then offset.
                this.ItemKey = itemKey;
                this.VersionKey = versionKey;
                this.Resource = resource;
                this.Offset = offset;
            }
            #endregion
        }

        public class Save : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceSave;

            public string ItemKey { get; set; }

            /// <summary>
            /// RecentOnly is declared in the attribute and also assigned in the parameterless
            /// constructor, since the attribute never initializes the property. The other
            /// constructor takes the type explicitly and so bypasses that default.
            /// </summary>
            [DefaultValue(StiItemResourceSaveType.RecentOnly)]
            public StiItemResourceSaveType Type { get; set; }

            public StiNotice VersionInfo { get; set; }
            public string VersionKey { get; set; }

            public byte[] Resource { get; set; }

            public string ResultVersionKey { get; set; }
            #endregion

            #region Ctor
            public Save()
            {
                this.Type = StiItemResourceSaveType.RecentOnly;
            }

            public Save(string itemKey, string versionKey, string versionInfo, byte[] resource, StiItemResourceSaveType type)
            {
                this.ItemKey = itemKey;
                this.VersionKey = versionKey;
                this.VersionInfo = StiNotice.Create(versionInfo);
                this.Resource = resource;
                this.Type = type;
            }
            #endregion
        }
    }
}
