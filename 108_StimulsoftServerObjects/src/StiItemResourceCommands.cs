/*
 * Defines commands that read and write the binary resource attached to an item, grouped as nested
 * classes of a static container. All derive from StiReportCommand and override Ident; only
 * GetShared overrides Permissions, so the others take their Permissions from StiReportCommand.
 * Get, Put and Save carry byte arrays directly, and Get and Put include an Offset. Create and Save
 * take a version-info string that their constructors pass through StiNotice.Create before storing.
 * Get, GetCheckSum and GetSize expose their ItemKey through IStiSharedItemCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public static class StiItemResourceCommands
    {
        public class Create : StiReportCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceCreate;

            #endregion

            #region Properties

            public string VersionKey { get; set; }

            public StiNotice VersionInfo { get; set; }

            public string ItemKey { get; set; }

            /// <summary>
            /// Length is a long, so sizes above Int32.MaxValue, about 2 GB, still fit.
            /// </summary>
            public long Length { get; set; }

            public string ResultVersionKey { get; set; }

            #endregion

            #region Methods

            public Create()
            {
                // do nothing
            }

            /// <summary>
            /// Parameters come in the order item key, version key, version-info string, length. The
            /// string is converted with StiNotice.Create rather than stored as it is, and
            /// ResultVersionKey is left unset.
            /// </summary>
            public Create(string itemKey, string versionKey, string versionInfo, long length)
            {
                this.ItemKey = itemKey;
                this.VersionKey = versionKey;
                this.VersionInfo = StiNotice.Create(versionInfo);
                this.Length = length;
            }

            #endregion
        }

        public class Fetch : StiReportCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceFetch;

            #endregion

            #region Properties

            public List<string> ItemKeys { get; set; }

            public List<StiItemResource> ResultResources { get; set; }

            #endregion

            #region Methods

            public Fetch()
            {
                // do nothing
            }

            #endregion
        }

        public class Get : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGet;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Offset and Length are nullable here, unlike Put's Offset, so a request can leave
            /// them unset instead of sending 0.
            /// </summary>
            public long? Offset { get; set; }

            public long? Length { get; set; }

            public byte[] ResultResource { get; set; }

            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
            #region Methods

            public Get()
            {
                // do nothing
            }

            #endregion
        }

        public class GetCheckSum : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetCheckSum;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public string VersionKey { get; set; }

            public string ResultCheckSum { get; set; }

            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
            #region Methods

            public GetCheckSum()
            {
                // do nothing
            }

            #endregion
        }

        public class GetPermissions : StiReportCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetPermissions;

            #endregion

            #region Properties

            public StiResourcePermissions ResultPermissions { get; set; }

            #endregion

            #region Methods

            public GetPermissions()
            {
                // do nothing
            }

            #endregion
        }

        /// <summary>
        /// The only class in this file whose Permissions is null and whose IsAuthRequired is false,
        /// and it names its target by TinyKey instead of ItemKey. Its IsAuthRequired override has
        /// no JsonIgnore, so Json.NET treats it as an ordinary read-only property when serializing.
        /// </summary>
        public class GetShared : StiReportCommand, IStiVersionCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetShared;

            public override StiCommandPermissions Permissions => null;

            public override bool IsAuthRequired => false;

            #endregion

            #region Properties

            public string TinyKey { get; set; }

            public bool ResultAllowance { get; set; }

            public bool ResultIsTrial { get; set; }

            public byte[] ResultResource { get; set; }

            public string Version { get; set; }

            #endregion

            #region Methods

            public GetShared()
            {
                // do nothing
            }

            #endregion
        }

        public class GetSize : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceGetSize;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public string VersionKey { get; set; }

            public long? ResultSize { get; set; }

            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return this.ItemKey;
            }
            #endregion
            #region Methods

            public GetSize()
            {
                // do nothing
            }

            #endregion
        }

        public class Put : StiReportCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourcePut;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Offset is a non-nullable long, so an unset Put starts at position 0.
            /// </summary>
            public long Offset { get; set; }

            public byte[] Resource { get; set; }

            #endregion

            #region Methods

            public Put()
            {
                // do nothing
            }

            /// <summary>
            /// Arguments come as item key, version key, bytes, then offset, which is not the order
            /// the properties are declared in. Swapping resource and offset in a positional call
            /// does not compile, since their types differ.
            /// </summary>
            public Put(string itemKey, string versionKey, byte[] resource, long offset)
            {
                this.ItemKey = itemKey;
                this.VersionKey = versionKey;
                this.Resource = resource;
                this.Offset = offset;
            }

            #endregion
        }


        public class Save : StiReportCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.ItemResourceSave;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            /// <summary>
            /// As elsewhere, the attribute is metadata only, and the parameterless constructor
            /// below sets Insert.
            /// </summary>
            [DefaultValue(StiItemResourceSaveType.Insert)]
            public StiItemResourceSaveType Type { get; set; }

            public StiNotice VersionInfo { get; set; }

            public string VersionKey { get; set; }

            public byte[] Resource { get; set; }

            public string ResultVersionKey { get; set; }

            #endregion

            #region Methods

            public Save()
            {
                this.Type = StiItemResourceSaveType.Insert;
            }

            /// <summary>
            /// Unlike the parameterless constructor, this one does not fall back to Insert; the
            /// caller's type is stored as given.
            /// </summary>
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
