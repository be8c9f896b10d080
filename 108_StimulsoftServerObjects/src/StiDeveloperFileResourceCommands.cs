/*
 * Declares the commands that move the binary content of a developer file. All of them are limited
 * to SupervisorOnly, and all are keyed by FileKey except GetPermissions. Create carries a Length,
 * Put and Save send byte arrays (Put at an Offset, Save with a save type), and Get reads back
 * bytes with an optional Offset and Length. GetCheckSum and GetSize have ResultCheckSum and
 * ResultSize properties that no code here fills. Create, Put and Save add convenience
 * constructors, each paired with an empty one.
 */
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperFileResourceCommands
    {
        public class Create : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceCreate;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            /// <summary>
            /// Length is a long, so values past Int32.MaxValue fit; a new empty instance holds 0.
            /// </summary>
            public long Length { get; set; }

            #endregion

            #region Constructors Override

            /// <summary>
            /// Declaring the two-argument constructor removes the implicit parameterless one, so it
            /// is restated here for code that builds the command empty and fills it later.
            /// </summary>
            public Create()
            {
            }

            public Create(string fileKey, long length)
            {
                FileKey = fileKey;
                Length = length;
            }

            #endregion
        }

        public class Get : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            /// <summary>
            /// Both are nullable, so a request can omit either; nothing here gives null a meaning
            /// or checks that Offset plus Length stays in range.
            /// </summary>
            public long? Offset { get; set; }

            public long? Length { get; set; }

            public byte[] ResultResource { get; set; }

            #endregion
        }

        public class GetCheckSum : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceGetCheckSum;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            public string ResultCheckSum { get; set; }

            #endregion
        }

        public class GetPermissions : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceGetPermissions;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion
            
            #region Properties

            /// <summary>
            /// GetPermissions takes no FileKey, unlike the other commands here.
            /// </summary>
            public StiResourcePermissions ResultPermissions { get; set; }

            #endregion
        }

        public class GetSize : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceGetSize;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            public long? ResultSize { get; set; }

            #endregion           
        }

        public class Put : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourcePut;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion
            
            #region Properties

            public string FileKey { get; set; }

            /// <summary>
            /// Unlike the nullable Offset in Get, this one is a plain long, so an unset value
            /// arrives as 0.
            /// </summary>
            public long Offset { get; set; }

            public byte[] Resource { get; set; }

            #endregion

            #region Constructors Override

            /// <summary>
            /// Kept for the same reason as Create(): the other constructor removes the implicit
            /// parameterless one.
            /// </summary>
            public Put()
            {
            }

            public Put(string fileKey, byte[] resource, long offset)
            {
                FileKey = fileKey;
                Resource = resource;
                Offset = offset;
            }

            #endregion
        }

        public class Save : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperFileResourceSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string FileKey { get; set; }

            /// <summary>
            /// The attribute does not assign the value. The parameterless constructor sets Insert,
            /// while Save(fileKey, resource, type) takes the caller's type and never applies that
            /// default.
            /// </summary>
            [DefaultValue(StiResourceSaveType.Insert)]
            public StiResourceSaveType Type { get; set; }

            public byte[] Resource { get; set; }

            #endregion

            #region Constructors Override

            public Save()
            {
                Type = StiResourceSaveType.Insert;
            }

            public Save(string fileKey, byte[] resource, StiResourceSaveType type)
            {
                FileKey = fileKey;
                Resource = resource;
                Type = type;
            }

            #endregion
        }
    }
}
