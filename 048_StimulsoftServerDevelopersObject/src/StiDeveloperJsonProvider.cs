/*
 * Defines the request and result types for developer operations on builds, file resources,
 * downloadable files, products, releases, search and server activations, plus the data objects
 * those requests carry. Each command derives from StiDeveloperCommand and fixes a StiCommandIdent
 * and a StiCommandPermissions level, so that whatever dispatches commands can tell them apart and
 * check access. Input properties and Result-prefixed properties sit on the same class, so one
 * instance carries the request and can come back holding its results. Most enums carry
 * StringEnumConverter, so JSON holds member names rather than numbers. Where a constructor assigns
 * a value, it matches the property's [DefaultValue] attribute, which on its own sets nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Developers.Objects
{
    #region Commands

    #region StiDeveloperCommand

    /// <summary>
    /// Common base for every developer command in this file, so all of them can be handled through
    /// one type below StiCommand.
    /// </summary>
    public abstract class StiDeveloperCommand : StiCommand
    {
        /// <summary>
        /// Protected, so only the nested command classes can create instances through it.
        /// </summary>
        protected StiDeveloperCommand()
        {
        }
    }
    #endregion

    #region StiBuildCommands

    public static class StiDeveloperBuildCommands
    {
        public class GetModifications : StiDeveloperCommand
        {
            /// <summary>
            /// Asks for the modifications of the build named by BuildVersion; the server fills
            /// ResultModifications.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Build_Modifications;

            public string BuildVersion { get; set; }

            /// <summary>
            /// Both build commands return null here, unlike the resource and file commands, which
            /// name an explicit level such as SupervisorOnly.
            /// </summary>
            public override StiCommandPermissions Permissions => null;

            public List<StiDeveloperBuildModification> ResultModifications { get; set; }
        }

        public class Get : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Build_Get;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Holds the current build and the full build list in a single object.
            /// </summary>
            public StiDeveloperBuilds ResultBuilds { get; set; }

        }
    }
    #endregion

    #region StiResourceCommands

    public static class StiDeveloperFileResourceCommands
    {
        /// <summary>
        /// Sends a file key and a byte length as a pair, with no content; the content travels
        /// separately in Put.
        /// </summary>
        public class Create : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_ResourceInfo_Create;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            public long Length { get; set; }

            /// <summary>
            /// Json.NET uses a public parameterless constructor when one exists, so deserialized
            /// commands start here and then get FileKey and Length from the JSON.
            /// </summary>
            public Create()
            {
            }

            public Create(string fileKey, long length)
            {
                FileKey = fileKey;
                Length = length;
            }
        }

        public class GetPermissions : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_GetPermissions;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public StiResourcePermissions ResultPermissions { get; set; }
        }

        public class GetSize : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_GetSize;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            /// <summary>
            /// Nullable, so a caller must handle a response in which no size was set.
            /// </summary>
            public long? ResultSize { get; set; }
        }

        /// <summary>
        /// Carries one block of bytes together with the position where it belongs in the file named
        /// by FileKey. A series of these commands with increasing Offset values can spread a single
        /// file over several requests.
        /// </summary>
        public class Put : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_Put;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            public long Offset { get; set; }

            public byte[] Resource { get; set; }

            public Put()
            {
            }

            /// <summary>
            /// The parameter order (key, bytes, offset) differs from the property order, so callers
            /// should use named arguments when this is not obvious.
            /// </summary>
            public Put(string fileKey, byte[] resource, long offset)
            {
                FileKey = fileKey;
                Resource = resource;
                Offset = offset;
            }
        }

        public class Get : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_Get;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            /// <summary>
            /// Offset and Length are nullable, so a request can leave either one unset instead of
            /// sending zero.
            /// </summary>
            public long? Offset { get; set; }

            public long? Length { get; set; }

            public byte[] ResultResource { get; set; }
        }

        public class GetCheckSum : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_GetCheckSum;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            /// <summary>
            /// Returned as a string, so the checksum format is whatever the handler writes.
            /// </summary>
            public string ResultCheckSum { get; set; }
        }

        public class Save : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Resource_Save;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }

            /// <summary>
            /// The attribute only records the default for serializers and tools; the constructor
            /// below is what actually sets Modified.
            /// </summary>
            [DefaultValue(StiResourceSaveType.Modified)]
            public StiResourceSaveType Type { get; set; }

            public byte[] Resource { get; set; }

            /// <summary>
            /// Without this assignment Type would hold the enum's zero value instead of Modified.
            /// </summary>
            public Save()
            {
                Type = StiResourceSaveType.Modified;
            }

            public Save(string fileKey, byte[] resource, StiResourceSaveType type)
            {
                FileKey = fileKey;
                Resource = resource;
                Type = type;
            }
        }

        #endregion
    }

    #region StiFilesCommands

    public static class StiDeveloperFileCommands
    {
        public class Delete : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_File_Delete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string FileKey { get; set; }
        }

        public class Get : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_File_Get;

            /// <summary>
            /// Reading a single file or fetching the list needs only UserOrHigher, while deleting
            /// and saving a file need SupervisorOnly.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string FileKey { get; set; }

            public StiDeveloperFile ResultFile { get; set; }
        }

        public class Save : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_File_Save;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            /// <summary>
            /// File is the input object; ResultFile is the object the handler returns after saving.
            /// </summary>
            public StiDeveloperFile File { get; set; }

            public StiDeveloperFile ResultFile { get; set; }
        }

        /// <summary>
        /// Lists files, filtered by release type, specification and latest version, and includes
        /// trial files when IncludeTrials is set.
        /// </summary>
        public class FetchAll : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_File_FetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public bool IncludeTrials { get; set; }

            /// <summary>
            /// All equals Release plus Prerelease (1 + 2 = 3), so the default filter covers both
            /// kinds of file.
            /// </summary>
            [DefaultValue(StiDeveloperFileType.All)]
            public StiDeveloperFileType FilterByType { get; set; }

            [DefaultValue(StiDeveloperFileSpecification.Unknown)]
            public StiDeveloperFileSpecification FilterBySpecification { get; set; }

            /// <summary>
            /// Like IncludeTrials, this stays false unless the caller sets it, since the
            /// constructor leaves it alone.
            /// </summary>
            public bool FilterByLastVersion { get; set; }

            public string UserName { get; set; }

            /// <summary>
            /// UserName and Password travel inside the command body, next to the filter fields.
            /// </summary>
            public string Password { get; set; }

            public List<StiDeveloperFile> ResultFiles { get; set; }

            /// <summary>
            /// Sets the two filter defaults so that a new FetchAll matches its [DefaultValue]
            /// attributes instead of holding zero enum values.
            /// </summary>
            public FetchAll()
            {
                FilterByType = StiDeveloperFileType.All;
                FilterBySpecification = StiDeveloperFileSpecification.Unknown;
            }
        }
    }
    #endregion

    #region StiProductsCommands

    public static class StiDeveloperProductCommands
    {
        /// <summary>
        /// Has the same shape as FetchAll below, but requires SupervisorOnly where FetchAll accepts
        /// UserOrHigher.
        /// </summary>
        public class FetchAllAtServer : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_FetchAllAtServer;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string WorkspaceKey { get; set; }

            public List<StiDeveloperProduct> ResultProducts { get; set; }
        }

        /// <summary>
        /// Carries only the white-label fields of StiDeveloperProduct (name, logo, favicon,
        /// description, URL), addressed by ProductKey, so one product's branding can be changed
        /// without sending the whole product.
        /// </summary>
        public class SaveWhiteLabel : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_SaveWhiteLabel;

            /// <summary>
            /// Uses CommandProcessing, a different level from the SupervisorOnly that Delete and
            /// Save require.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public string ProductKey { get; set; }

            public string ProductName { get; set; }

            public byte[] ProductLogo { get; set; }

            public byte[] ProductFavIcon { get; set; }

            public string ProductDescription { get; set; }

            public string ProductUrl { get; set; }
        }

        public class Delete : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_Delete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string ProductKey { get; set; }
        }

        public class FetchAll : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_FetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string WorkspaceKey { get; set; }

            public List<StiDeveloperProduct> ResultProducts { get; set; }
        }

        public class Get : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_Get;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string ProductKey { get; set; }

            public StiDeveloperProduct ResultProduct { get; set; }
        }

        /// <summary>
        /// Product is the input and ResultProduct is what the handler returns after the save.
        /// </summary>
        public class Save : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Product_Save;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public StiDeveloperProduct Product { get; set; }

            public StiDeveloperProduct ResultProduct { get; set; }
        }
    }
    #endregion

    #region StiReleaseCommands

    public static class StiDeveloperReleaseCommands
    {
        public class FetchAll : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Release_FetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public List<StiDeveloperRelease> ResultReleases { get; set; }
        }
    }
    #endregion

    #region StiSearchCommands

    public static class StiDeveloperSearchCommands
    {
        /// <summary>
        /// Looks up Value across records and returns matches tagged with a
        /// StiDeveloperSearchResultIdent; AllowDeleted asks for deleted records to be included.
        /// </summary>
        public class Search : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_Search_Search;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public bool AllowDeleted { get; set; }

            public string Value { get; set; }

            public List<StiDeveloperSearchResult> Results { get; set; }

            /// <summary>
            /// A public field rather than a property, initialised to false; Json.NET serializes
            /// public fields by default, so it still travels with the command.
            /// </summary>
            public bool ResultToComplex = false;
        }
    }
    #endregion

    #region StiServerActivationCommands

    public static class StiDeveloperServerActivationCommands
    {

        public class Delete : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_ServerActivation_Delete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string ActivationKey { get; set; }
        }

        /// <summary>
        /// Addressed by workspace rather than by activation key, and it accepts UserOrHigher, while
        /// the single Delete above requires SupervisorOnly.
        /// </summary>
        public class DeleteAll : StiDeveloperCommand
        {

            public override StiCommandIdent Ident => StiCommandIdent.Dev_ServerActivation_DeleteAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string WorkspaceKey { get; set; }
        }

        public class FetchAll : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_ServerActivation_FetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string WorkspaceKey { get; set; }

            public List<StiDeveloperServerActivation> ResultActivations { get; set; }
        }

        public class Get : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_ServerActivation_Get;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string ActivationKey { get; set; }

            public StiDeveloperServerActivation ResultActivation { get; set; }
        }

        /// <summary>
        /// Activation is the input and ResultActivation is the saved object that comes back.
        /// </summary>
        public class Save : StiDeveloperCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.Dev_ServerActivation_Save;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public StiDeveloperServerActivation Activation { get; set; }

            public StiDeveloperServerActivation ResultActivation { get; set; }
        }
    }
    #endregion

    #endregion

    #region Objects

    #region StiBuildObject

    /// <summary>
    /// Describes one build; Date is a plain DateTime with no UTC default.
    /// </summary>
    public class StiDeveloperBuild
    {
        public string Version { get; set; }

        public string Description { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Built on each read by putting Version into a fixed download address just before the .exe
        /// suffix. A null Version leaves that part empty, because interpolation writes null as an
        /// empty string.
        /// </summary>
        public string Url => $"https://admin.stimulsoft.com/install/stimulsoft-reports-{Version}.exe";
    }

    #region StiBuildModificationObject

    /// <summary>
    /// Flags enum in which each member is a separate bit, so values combine; for example Net | Web
    /// is 0x0003, and StringEnumConverter writes it as "Net, Web".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiDeveloperBuildModificationProduct
    {
        Net = 0x0001,
        Web = 0x0002,
        Wpf = 0x0004,
        WinRt = 0x0008,
        Js = 0x0010,
        Flex = 0x0020,
        Php = 0x0040,
        Java = 0x0080,
        Ultimate = 0x0100,
        Server = 0x0200,
        DashboardsWpf = 0x0400,
        DashboardsWeb = 0x0800,
        DashboardsJs = 0x1000
    }

    /// <summary>
    /// Values start at 1, so the zero value of this enum has no name; the property initialiser
    /// below sets Add.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperBuildModificationType
    {
        Add = 1,
        Fix = 2,
        Upd = 3
    }

    /// <summary>
    /// One change entry for a build version. The initialisers give Created the construction time in
    /// UTC, Type Add and Product Ultimate, and deserialization overwrites them when the JSON has
    /// values.
    /// </summary>
    public class StiDeveloperBuildModification
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }

        public DateTime Created { get; set; } = DateTime.UtcNow;

        public StiDeveloperBuildModificationType Type { get; set; } = StiDeveloperBuildModificationType.Add;

        public StiDeveloperBuildModificationProduct Product { get; set; } = StiDeveloperBuildModificationProduct.Ultimate;

        /// <summary>
        /// Formats as Type-Version-date-Description, with the enum name and the d specifier, which
        /// gives the current culture's short date with no time. For example Fix, "V" and "x" give
        /// "Fix-V-&lt;short date&gt;-x".
        /// </summary>
        public override string ToString()
        {
            return $"{Type}-{Version}-{Created:d}-{Description}";
        }
    }
    #endregion

    #region StiBuilds

    /// <summary>
    /// Both properties stay null until assigned, because the constructor sets nothing.
    /// </summary>
    public class StiDeveloperBuilds
    {
        public StiDeveloperBuild Current { get; set; }

        public List<StiDeveloperBuild> All { get; set; }

        public StiDeveloperBuilds()
        {
        }
    }
    #endregion

    #endregion

    #region StiProductObject

    /// <summary>
    /// Numbering jumps from 16 to 20 and from 22 to 30; the numbers are what get stored if a
    /// serializer does not use the string converter, so existing members should keep their values.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperProductIdent
    {
        ServerTeam10 = 1,
        ServerTeam25 = 2,
        ServerTeam50 = 3,
        ServerBusiness = 4,
        ServerEnterprise = 5,
        ServerWorldWide = 6,
        Net = 7,
        Web = 8,
        Wpf = 9,
        Silverlight = 10,
        WinRt = 11,
        Ultimate = 12,
        Js = 13,
        Flex = 14,
        Php = 15,
        Java = 16,
        DashboardsWpf = 20,
        DashboardsWeb = 21,
        DashboardsJs = 22,
        WhiteLabelServer = 30,
        WhiteLabelDeveloper = 31
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperSourceCode
    {
        No = 1,
        Included = 2
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperLicense
    {
        Single = 1,
        Team = 2,
        Site = 3,
        WorldWide = 4,
        Server = 5
    }

    /// <summary>
    /// Describes a purchased product: its type, license, source-code option, validity period,
    /// owning workspace and optional white-label branding. The computed properties at the end
    /// derive activity and server eligibility from these fields.
    /// </summary>
    public class StiDeveloperProduct : StiKeyObject
    {
        [DefaultValue(StiDeveloperProductIdent.Net)]
        public StiDeveloperProductIdent Ident { get; set; }

        [DefaultValue(StiDeveloperLicense.Single)]
        public StiDeveloperLicense License { get; set; }

        [DefaultValue(StiDeveloperSourceCode.No)]
        public StiDeveloperSourceCode SourceCode { get; set; }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Nullable, so "no value set" can be told apart from zero.
        /// </summary>
        public int? MaxDevelopers { get; set; }

        public DateTime OrderDate { get; set; }

        /// <summary>
        /// The constructor never sets this, so a new product has DateTime.MinValue here and
        /// IsActive is false until a date is assigned.
        /// </summary>
        public DateTime ExpiredDate { get; set; }

        public string WorkspaceKey { get; set; }

        public string ProductName { get; set; }

        public byte[] ProductLogo { get; set; }

        public byte[] ProductFavIcon { get; set; }

        public string ProductDescription { get; set; }

        public string ProductUrl { get; set; }

        [Obsolete]
        public bool AllowUseWhiteLabel { get; set; }

        /// <summary>
        /// Compares ExpiredDate with the current UTC time by ticks, ignoring DateTime.Kind, and
        /// also requires Enabled. An expiry one second in the future gives true; one second in the
        /// past, or Enabled set to false, gives false.
        /// </summary>
        public bool IsActive => ExpiredDate >= DateTime.UtcNow && Enabled;

        /// <summary>
        /// Always the negation of IsActive, so a disabled product counts here even before its
        /// expiry date.
        /// </summary>
        public bool IsExpiried => !IsActive;

        /// <summary>
        /// True for the six Server idents and for Ultimate whatever the license, and for any ident
        /// with a WorldWide license. For example Net with WorldWide gives true, while Net with Site
        /// gives false.
        /// </summary>
        public bool IsServerAllowed => Ident == StiDeveloperProductIdent.ServerTeam10 ||
                                       Ident == StiDeveloperProductIdent.ServerTeam25 ||
                                       Ident == StiDeveloperProductIdent.ServerTeam50 ||
                                       Ident == StiDeveloperProductIdent.ServerBusiness ||
                                       Ident == StiDeveloperProductIdent.ServerEnterprise ||
                                       Ident == StiDeveloperProductIdent.ServerWorldWide ||
                                       Ident == StiDeveloperProductIdent.Ultimate ||
                                       License == StiDeveloperLicense.WorldWide;


        /// <summary>
        /// Assigns the same values as the [DefaultValue] attributes above, so new and deserialized
        /// products start out consistent.
        /// </summary>
        public StiDeveloperProduct()
        {
            Ident = StiDeveloperProductIdent.Net;
            License = StiDeveloperLicense.Single;
            SourceCode = StiDeveloperSourceCode.No;
            Enabled = true;
        }
    }
    #endregion

    #region StiResourceObject

    #region StiDeveloperFileObject

    /// <summary>
    /// Release = 1 and Prerelease = 2 are separate bits; All is their sum, 3, which exactly matches
    /// a named member and so serializes as "All".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiDeveloperFileType
    {
        All = Release + Prerelease,

        Release = 0x01,

        Prerelease = 0x02
    }

    /// <summary>
    /// Not a Flags enum: the members run from 1 to 15 one after another and cannot be combined, and
    /// the zero value has no name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileSpecification
    {
        Unknown = 0x01,

        Server = 0x02,

        Net = 0x03,

        Web = 0x04,

        Wpf = 0x05,

        Silverlight = 0x06,

        WinRt = 0x07,

        Ultimate = 0x08,

        DashboardsWpf = 0x09,

        DashboardsWeb = 0x0A,

        DashboardsJs = 0x0B,

        Js = 0x0C,

        Flex = 0x0D,

        Php = 0x0E,

        JAVA = 0x0F
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileStatus
    {
        Trial = 1,
        Registered = 2
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileExtension
    {
        Exe = 1,
        Zip = 2
    }

    /// <summary>
    /// Metadata for one downloadable file; Size is a long and Url is stored as given, not built
    /// like StiDeveloperBuild.Url.
    /// </summary>
    public class StiDeveloperFile : StiKeyObject
    {
        [DefaultValue(StiDeveloperFileType.Release)]
        public StiDeveloperFileType Type { get; set; }

        public string Name { get; set; }

        public string Version { get; set; }

        public DateTime Created { get; set; }

        [DefaultValue(StiDeveloperFileSpecification.Unknown)]
        public StiDeveloperFileSpecification Specification { get; set; }

        [DefaultValue(StiDeveloperFileStatus.Trial)]
        public StiDeveloperFileStatus Status { get; set; }

        [DefaultValue(StiDeveloperFileExtension.Exe)]
        public StiDeveloperFileExtension Extension { get; set; }

        /// <summary>
        /// Size, IsSourceCode and IsPublished get no assignment in the constructor, because their
        /// declared defaults (0 and false) equal the values the runtime already gives them.
        /// </summary>
        [DefaultValue(0L)]
        public long Size { get; set; }

        public string Url { get; set; }

        [DefaultValue(false)]
        public bool IsSourceCode { get; set; }

        [DefaultValue(false)]
        public bool IsPublished { get; set; }

        /// <summary>
        /// Returns Name directly, so a file with no name gives null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Sets Created to the construction time in UTC and sets the enum defaults, none of whose
        /// declared defaults is a zero value.
        /// </summary>
        public StiDeveloperFile()
        {
            Created = DateTime.UtcNow;
            Type = StiDeveloperFileType.Release;
            Specification = StiDeveloperFileSpecification.Unknown;
            Extension = StiDeveloperFileExtension.Exe;
            Status = StiDeveloperFileStatus.Trial;
        }
    }
    #endregion
    #endregion

    #region StiReleaseObject

    public class StiDeveloperRelease : StiKeyObject
    {
        public string Description { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The initialiser runs before either constructor body, so the two-argument constructor
        /// replaces this value with the date it is given.
        /// </summary>
        public DateTime Created { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Uses Key, inherited from StiKeyObject, then Version, the short date in the current
        /// culture, and Description, joined by hyphens.
        /// </summary>
        public override string ToString()
        {
            return $"{Key}-{Version}-{Created:d}-{Description}";
        }

        public StiDeveloperRelease()
        {
        }

        public StiDeveloperRelease(string version, DateTime date)
        {
            Version = version;
            Created = date;
        }
    }
    #endregion

    #region StiSearchObject

    /// <summary>
    /// Only WorkspaceName has an explicit value, so UserName becomes 2 and OrderId becomes 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperSearchResultIdent
    {
        WorkspaceName = 1,
        UserName,
        OrderId,
    }

    /// <summary>
    /// One search hit: Ident names the kind of match and Value holds the text found.
    /// </summary>
    public class StiDeveloperSearchResult : StiKeyObject
    {
        [DefaultValue(StiDeveloperSearchResultIdent.WorkspaceName)]
        public StiDeveloperSearchResultIdent Ident { get; set; }

        public string Value { get; set; }

        public StiDeveloperSearchResult()
        {
            Ident = StiDeveloperSearchResultIdent.WorkspaceName;
        }
    }
    #endregion

    #region StiServerActivationObject

    /// <summary>
    /// Records the machine, the user and the device behind one server activation, together with the
    /// workspace it belongs to.
    /// </summary>
    public class StiDeveloperServerActivation : StiKeyObject
    {
        public string MachineName { get; set; }

        public string MachineUserName { get; set; }

        public string MachineUserDomainName { get; set; }

        public string MachineOSVersion { get; set; }

        public string UserName { get; set; }

        public DateTime Activated { get; set; }

        public string DeviceId { get; set; }

        public string WorkspaceKey { get; set; }

        /// <summary>
        /// Stamps Activated with the current UTC time; a deserialized object keeps this value only
        /// when the JSON has no Activated.
        /// </summary>
        public StiDeveloperServerActivation()
        {
            Activated = DateTime.UtcNow;
        }
    }
    #endregion
    #endregion
}
