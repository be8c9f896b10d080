/*
 * Declares the shared vocabulary of the server objects: plain value enums, bit-flag enums, two
 * progress-callback delegates and a class of processor name constants, all in one namespace. Most
 * enums carry Json.NET's StringEnumConverter, so a value crosses JSON as its member name and is
 * read back by name, while the few without that attribute travel as integers by default. Flag
 * enums are combined and tested with bitwise operators, and several of them declare an All mask
 * that covers only some of their bits. Where two names share one number, code that compares values
 * cannot tell them apart, and each value writes as a single name.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// No explicit values, so DataSet is 0 and DataTable is 1, and a field left at its default
    /// reads as DataSet.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDataSnapshotType
    {
        DataSet,
        DataTable
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Numbered from 1, so the default value 0 matches no member and has no name to write; a caller
    /// must set a member before the value is used.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDataTaskType
    {
        CreateDataSnapshot = 1,
        TestConnection = 2,
        RetrieveSchema = 3
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// The ulong base is what lets Last = 0x80000000 exist, since that literal is above
    /// int.MaxValue and an int-based enum could not hold it. Day n is bit n-1, so Day1 | Day15 is
    /// 0x1 | 0x4000 = 0x4001. All = 0x7FFFFFFF sets Day1 through Day31 and leaves Last out, so a
    /// mask holding every numbered day and Last is All | Last = 0xFFFFFFFF.
    /// </summary>
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDays : ulong
    {
        Day1 = 0x01,
        Day2 = 0x02,
        Day3 = 0x04,
        Day4 = 0x08,
        Day5 = 0x10,
        Day6 = 0x20,
        Day7 = 0x40,
        Day8 = 0x80,
        Day9 = 0x100,
        Day10 = 0x200,
        Day11 = 0x400,
        Day12 = 0x800,
        Day13 = 0x1000,
        Day14 = 0x2000,
        Day15 = 0x4000,
        Day16 = 0x8000,
        Day17 = 0x10000,
        Day18 = 0x20000,
        Day19 = 0x40000,
        Day20 = 0x80000,
        Day21 = 0x100000,
        Day22 = 0x200000,
        Day23 = 0x400000,
        Day24 = 0x800000,
        Day25 = 0x1000000,
        Day26 = 0x2000000,
        Day27 = 0x4000000,
        Day28 = 0x8000000,
        Day29 = 0x10000000,
        Day30 = 0x20000000,
        Day31 = 0x40000000,
        /// <summary>
        /// Last is its own bit, shared with no DayN, so one value can hold Day31 and Last at once,
        /// and All.HasFlag(Last) is false.
        /// </summary>
        Last = 0x80000000,
        None = 0x00000000,
        All = 0x7FFFFFFF
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Monday is the lowest bit and Sunday the highest, an order unlike System.DayOfWeek, where
    /// Sunday is 0. Converting between them therefore needs a mapping and not a cast: casting
    /// DayOfWeek.Wednesday (3) gives 0x03, which reads as Monday | Tuesday.
    /// </summary>
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDaysOfWeek
    {
        Monday = 0x01,
        Tuesday = 0x02,
        Wednesday = 0x04,
        Thursday = 0x08,
        Friday = 0x10,
        Saturday = 0x20,
        Sunday = 0x40,
        None = 0x00,
        /// <summary>
        /// 0x7F is exactly the seven day bits, so All.HasFlag(d) holds for every single day.
        /// </summary>
        All = 0x7F
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// The long base is needed because FxPhp = 2147483648 (bit 31) and AppsJs = 0x100000000 (bit
    /// 32) do not fit in an int. Every member is a distinct single bit from bit 0 through bit 32,
    /// though they are not declared in numeric order. There is no All member, so a mask of every
    /// product has to be built by OR-ing the members.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiDeveloperBuildModificationProduct : long
    {
        Net = 0x01,
        Web = 0x02,
        Wpf = 0x04,
        WinRt = 0x08,
        Js = 0x010,
        Flex = 0x020,
        Php = 0x40,
        Java = 0x80,
        Ultimate = 0x0100,
        Server = 0x0200,
        DashboardsWin = 0x0400,
        DashboardsWeb = 0x0800,
        DashboardsJs = 0x1000,
        DashboardsAngular = 0x2000,
        Angular = 0x4000,
        DashboardsPhp = 0x8000,
        FormsWin = 0x10000,
        FormsWeb = 0x20000,
        FormsJs = 0x40000,
        FormsPhp = 0x80000,
        AppsWin = 0x100000,
        AppsWeb = 0x200000,
        /// <summary>
        /// AppsJs sits on bit 32, above FxPhp on bit 31, while bit 22 belongs to Python and bit 23
        /// to AppsPhp.
        /// </summary>
        AppsJs = 0x100000000,
        AppsPhp = 0x800000,
        Python = 0x400000,
        DashboardsPython = 0x1000000,

        // Members the server's callers name.
        DbsJs = 33554432,
        /// <summary>
        /// DbsJs above is 33554432 = 0x2000000 (bit 25); each following member takes the next bit,
        /// ending with FxPhp at 0x80000000.
        /// </summary>
        DbsWeb = 67108864,
        DbsWin = 134217728,
        FxFlex = 268435456,
        FxJava = 536870912,
        FxJs = 1073741824,
        FxPhp = 2147483648,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Implicit increments give Add = 1, Fix = 2 and Upd = 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperBuildModificationType
    {
        Add = 1,
        Fix,
        Upd
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// En is 1 and Ru is 2; the value 0 has no name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperCompanyLegacy
    {
        En = 1,
        Ru
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileExtension
    {
        /// <summary>
        /// Exe is 1, Zip is 2 by increment, and Dll is pinned to 3, right after them.
        /// </summary>
        Exe = 1,
        Zip,

        // Members the server's callers name.
        Dll = 3,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Implicit numbering runs from Unknown = 1 to WinRt = 7. Ultimate is pinned to 9, which leaves
    /// 8 without a name, and counting resumes from there, so License lands on 38 and the explicit
    /// members start at 39 without overlap. Inserting a member anywhere in the implicit run shifts
    /// every later number; JSON that carries names is unaffected, but any integer already stored
    /// would then decode to a different member.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileSpecification
    {
        Unknown = 1,
        Server,
        Net,
        Web,
        Wpf,
        Silverlight,
        WinRt,
        /// <summary>
        /// Pinned to 9, so every member after it counts up from 9 regardless of the members above.
        /// </summary>
        Ultimate = 9,
        BIDesktop,
        DashboardsWin,
        DashboardsWeb,
        DashboardsJs,
        DashboardsPhp,
        DashboardsPython,
        Js,
        Flex,
        Php,
        JAVA,
        Python,
        BIDesigner,
        BIServer,
        BICloud,
        CloudReports,
        CloudDashboards,
        Angular,
        DashboardsAngular,
        FormsWin,
        FormsWeb,
        FormsJs,
        FormsPhp,
        AppsWin,
        AppsWeb,
        AppsJs,
        AppsPhp,
        CloudForms,
        CloudApps,
        License,

        // Members the server's callers name.
        DotNet_Designer_Mvc = 39,
        DotNet_Designer_Mvc_Lite = 40,
        DotNet_Viewer_Mvc = 41,
        Ignored = 42,
        Java_Dashboard_Designer = 43,
        Java_Dashboard_Report = 44,
        Java_Dashboard_Viewer = 45,
        Java_Designer = 46,
        Java_Designer_Fx = 47,
        Java_Designer_Fx_Angular = 48,
        Java_Designer_Fx_Angular_Community = 49,
        Java_Designer_Fx_Community = 50,
        Java_Designer_Fx_React = 51,
        Java_Designer_Fx_React_Community = 52,
        Java_Viewer = 53,
        Java_Viewer_Fx = 54,
        Java_Viewer_Fx_Angular = 55,
        Java_Viewer_Fx_Core = 56,
        Java_Viewer_Fx_Core_React = 57,
        Java_Viewer_Fx_React = 58,
        Node_Report = 59,
        None = 60,
        Obsolete = 61,
        Php_Report = 62,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperFileStatus
    {
        /// <summary>
        /// Trial is 1, Registered 2 and Success 3, with no name for 0.
        /// </summary>
        Trial = 1,
        Registered,

        // Members the server's callers name.
        Success = 3,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// All is only Release | Prerelease = 3, so Server, Delta, Full, Solution and SolutionPart lie
    /// outside it and All.HasFlag(Full) is false. A combined value such as Release | Full = 17
    /// writes as the comma-separated names "Release, Full".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiDeveloperFileType
    {
        All = 0x01 | 0x02,
        Release = 0x01,
        Prerelease = 0x02,
        Server = 0x04,

        // Members the server's callers name.
        Delta = 8,
        Full = 16,
        Solution = 32,
        SolutionPart = 64,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperLicense
    {
        /// <summary>
        /// Single is 1 and the implicit run ends at Developer = 7, so the explicit members from 8
        /// to 11 follow on without a gap or an overlap.
        /// </summary>
        Single = 1,
        Team,
        Site,
        WorldWide,
        Server,
        Enterprise,
        Developer,

        // Members the server's callers name.
        Dashboards = 8,
        Designer = 9,
        Reports = 10,
        Ultimate = 11,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// The implicit run goes from ServerTeam10 = 1 to DashboardsPython = 25. WhiteLabelServer is
    /// pinned to 30, leaving 26 to 29 unnamed, and the run then resumes up to CloudAll = 47, just
    /// below the explicit block from 48 to 79.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperProductIdent
    {
        ServerTeam10 = 1,
        ServerTeam25,
        ServerTeam50,
        ServerBusiness,
        ServerEnterprise,
        ServerWorldWide,
        Net,
        Web,
        Wpf,
        Silverlight,
        WinRt,
        Ultimate,
        Js,
        Flex,
        Php,
        Java,
        Angular,
        Python,
        BIDesktop,
        DashboardsWin,
        DashboardsWeb,
        DashboardsJs,
        DashboardsAngular,
        DashboardsPhp,
        DashboardsPython,
        /// <summary>
        /// The pin to 30 fixes every later implicit value, so adding a member above it does not
        /// move the members below it.
        /// </summary>
        WhiteLabelServer = 30,
        WhiteLabelDeveloper,
        BIDesigner,
        BIServer,
        BICloud,
        CloudReports,
        CloudDashboards,
        CloudForms,
        CloudApps,
        FormsWin,
        FormsWeb,
        FormsJs,
        FormsPhp,
        AppsWin,
        AppsWeb,
        AppsJs,
        AppsPhp,
        CloudAll,

        // Members the server's callers name.
        DotNet_Designer_Flash = 48,
        DotNet_Designer_Mvc = 49,
        DotNet_Designer_Mvc_Lite = 50,
        DotNet_Viewer_Flash = 51,
        DotNet_Viewer_Mvc = 52,
        Java_Dashboard_Designer = 53,
        Java_Dashboard_Report = 54,
        Java_Dashboard_Viewer = 55,
        Java_Designer_Flash = 56,
        Java_Designer_Html5 = 57,
        Java_Designer_Js = 58,
        Java_Designer_Js_Angular = 59,
        Java_Designer_Js_Angular_Community = 60,
        Java_Designer_Js_Community = 61,
        Java_Designer_Js_React = 62,
        Java_Designer_Js_React_Community = 63,
        Java_Viewer_Flash = 64,
        Java_Viewer_Html5 = 65,
        Java_Viewer_Js = 66,
        Java_Viewer_Js_Angular = 67,
        Java_Viewer_Js_Core = 68,
        Java_Viewer_Js_Core_React = 69,
        Java_Viewer_Js_React = 70,
        Lifetime = 71,
        Node_Report = 72,
        Php_Designer_Flash = 73,
        Php_Report = 74,
        Php_Viewer_Flash = 75,
        ReportDesignerWhiteLabel = 76,
        ReportViewerWhiteLabel = 77,
        Reports = 78,
        Yearly = 79,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Although marked Flags, the values are not all single bits: OwnerDeveloper is 3, exactly
    /// Owner | Developer. A value holding both bits is therefore the named OwnerDeveloper and
    /// writes under that one name. HasFlag(Owner) is true for OwnerDeveloper, while
    /// HasFlag(OwnerDeveloper) needs both bits set. Viewer is 4 and User is 8.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiDeveloperRole
    {
        Owner = 1,
        Developer,
        OwnerDeveloper,
        Viewer,

        // Members the server's callers name.
        User = 8,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Standard is 1, Group 2 and Licenses 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperSearchMode
    {
        Standard = 1,
        Group,
        Licenses
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// WorkspaceName is 1, UserName 2 and OrderId 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperSearchResultIdent
    {
        WorkspaceName = 1,
        UserName,
        OrderId
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeveloperSourceCode
    {
        No = 1,
        Included,
        Source
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// WebDevice is 1, WinDevice 2 and MonitorDevice 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDeviceIdent
    {
        WebDevice = 1,
        WinDevice,
        MonitorDevice
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Carries no converter attribute, so by default Json.NET writes these as integers, not names.
    /// Every value from 0 to 7 is explicit, and UserInvite = 0 is also what an unset field holds.
    /// </summary>
    public enum StiEmailTemplateType
    {
        UserInvite = 0,
        UserResetPassword = 1,
        ItemSendEmailAttachment = 2,
        ItemSendEmailLink = 3,
        UserSignUp = 4,
        UserSubscribeNewsletters = 5,
        UserUsernamePassword = 6,

        // Members the server's callers name.
        EmailSendLinkToAnonymous = 7,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiEngineType
    {
        /// <summary>
        /// EngineV1 is 1 and EngineV2 is 2; 0 has no name.
        /// </summary>
        EngineV1 = 1,
        EngineV2
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiExportImageFormat
    {
        /// <summary>
        /// Bmp is 1 and the implicit run ends at Wmf = 10.
        /// </summary>
        Bmp = 1,
        Emf,
        Exif,
        Gif,
        Icon,
        Jpeg,
        MemoryBmp,
        Png,
        Tiff,
        Wmf
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiExportSetIdent
    {
        /// <summary>
        /// Pdf is 1 and the implicit run ends at Image = 12.
        /// </summary>
        Pdf = 1,
        Xps,
        PowerPoint,
        Html,
        Text,
        RichText,
        Word,
        OpenDocumentWriter,
        Excel,
        OpenDocumentCalc,
        Data,
        Image
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFindDirection
    {
        Up = 1,
        Down
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiFindPublicType
    {
        Report = 1,
        Dashboard = 2,
        Form = 4,
        App = 8,
        /// <summary>
        /// All is 1 | 2 | 4 | 8 = 15, every bit the enum declares, so All.HasFlag(x) holds for each
        /// single member.
        /// </summary>
        All = StiFindPublicType.Report | StiFindPublicType.Dashboard | StiFindPublicType.Form | StiFindPublicType.App
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFindType
    {
        Text = 1,
        Bookmark,
        Hyperlink
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Common is 0, so a folder type left at its default reads as Common; Document, Image and User
    /// continue at 4, 5 and 6.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiFolderType
    {
        Common = 0,
        Report = 1,
        Data = 2,
        Scheduler = 3,

        // Members the server's callers name.
        Document = 4,
        Image = 5,
        User = 6,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiHolidayDefinitionType
    {
        /// <summary>
        /// SpecificYearDay is 1, and WeekDay ends the run at 5.
        /// </summary>
        SpecificYearDay = 1,
        RelativeYearDay,
        Easter,
        Date,
        WeekDay
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiItemContentType
    {
        /// <summary>
        /// Uncategorized is 1 and Initial is 6, so the explicit members Page, Screen and
        /// FormContainer continue at 7, 8 and 9.
        /// </summary>
        Uncategorized = 1,
        Report,
        Dashboard,
        Form,
        App,
        Initial,

        // Members the server's callers name.
        Page = 7,
        Screen = 8,
        FormContainer = 9,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiItemFilterType
    {
        Report = 1,
        Data,
        Scheduler
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiItemIdent
    {
        /// <summary>
        /// CalendarItem is 1 and LinkItem ends the implicit run at 19, so the explicit block starts
        /// at 20 and ends with Account = 26.
        /// </summary>
        CalendarItem = 1,
        CloudFileItem,
        CloudStorageItem,
        ContactListItem,
        DashboardItem,
        DataQueryItem,
        DataRelationItem,
        DataSnapshotItem,
        DataSourceItem,
        DataTableItem,
        ExcelTableItem,
        FileItem,
        FileStorageItem,
        FolderItem,
        ReportSnapshotItem,
        ReportTemplateItem,
        SchedulerItem,
        MailingItem,
        LinkItem,

        // Members the server's callers name.
        Data = 20,
        NoSqlDatabase = 21,
        OdbcDatabase = 22,
        OleDatabase = 23,
        SqlDatabase = 24,
        StiItem = 25,
        Account = 26,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiItemResourceSaveType
    {
        /// <summary>
        /// Insert is 1 and Append is 2.
        /// </summary>
        Insert = 1,
        Append,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiItemsViewMode
    {
        /// <summary>
        /// All is a plain value of 1 here, not a mask, since this enum has no Flags attribute;
        /// Favorites is 2, Deleted 3 and List 4.
        /// </summary>
        All = 1,
        Favorites,
        Deleted,

        // Members the server's callers name.
        List = 4,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLicenseFormat
    {
        /// <summary>
        /// Numbered from 0, so Html is also the default value; Rtf is 1 and KeyBase64 is 2.
        /// </summary>
        Html,
        Rtf,
        KeyBase64
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Carries no converter attribute and starts at 0, so it is written as an integer by default
    /// and CreatedAsc is the default value.
    /// </summary>
    public enum StiLicenseKeyBlacklistContainerOrderType
    {
        CreatedAsc,
        CreatedDesc,
        EmailAsc,
        EmailDesc
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLicenseType
    {
        /// <summary>
        /// Server is 0 and therefore the default; Standard ends the run at 5.
        /// </summary>
        Server,
        Developer,
        Cloud,
        Full,
        Designer,
        Standard
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLocalizationFormatType
    {
        Xml,
        Json
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiLocalizationSet
    {
        /// <summary>
        /// All is 1 | 2 | 4 = 7, every declared bit; Reports | Server is 6 and writes as "Reports,
        /// Server".
        /// </summary>
        Extended = 1,
        Reports = 2,
        Server = 4,
        All = 1 | 2 | 4
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLogMessageType
    {
        Information = 1,
        Warning,
        Error
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// None is 0, so an unset source reads as None, and the run ends at Client = 14.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLogSource
    {
        None,
        Commands,
        Connections,
        Core,
        Orders,
        QuotaMessages,
        Reports,
        Signals,
        Tasks,
        Tests,
        Azure,
        Web,
        System,
        Unknown,
        Client
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMessageAttachmentDelivery
    {
        /// <summary>
        /// Attachment is 1, Link 2 and StiCopy is pinned to 3, directly after them.
        /// </summary>
        Attachment = 1,
        Link,

        // Members the server's callers name.
        StiCopy = 3,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMessagePriority
    {
        High = 1,
        Normal,
        Low
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMonitorSource
    {
        Log = 1,
        Command,
        Processor,
        Task
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Month m is bit m-1, so March (3) is 0x04 and January | December is 0x801. All = 0xFFF covers
    /// exactly the twelve month bits.
    /// </summary>
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMonths
    {
        January = 0x01,
        February = 0x02,
        March = 0x04,
        April = 0x08,
        May = 0x10,
        June = 0x20,
        July = 0x40,
        August = 0x80,
        September = 0x100,
        October = 0x200,
        November = 0x400,
        December = 0x800,
        None = 0x00,
        All = 0xFFF
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Any method that takes a StiNotice and a float and returns bool can be assigned; the bool
    /// goes back to whoever invokes the delegate.
    /// </summary>
    public delegate bool StiNoticeProgressDelegate(StiNotice notice, float progress);
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiNotificationType
    {
        /// <summary>
        /// Information is 1 and ActionComplete ends the implicit run at 6, so the explicit members
        /// run from Action = 7 to Yellow = 19.
        /// </summary>
        Information = 1,
        Warning,
        Error,
        ActionWait,
        ActionRun,
        ActionComplete,

        // Members the server's callers name.
        Action = 7,
        Alert = 8,
        Blue = 9,
        Fine = 10,
        Loader = 11,
        Loading = 12,
        Ok = 13,
        Process = 14,
        Processing = 15,
        Progress = 16,
        Scheduler = 17,
        Server = 18,
        Yellow = 19,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// All is 0x1F, First through Fifth, and leaves out Last (0x20), as StiDays does; a value
    /// holding every member is All | Last = 0x3F.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiNumberOfDays
    {
        First = 0x01,
        Second = 0x02,
        Third = 0x04,
        Fourth = 0x08,
        Fifth = 0x10,
        Last = 0x20,
        None = 0x00,
        All = StiNumberOfDays.First | StiNumberOfDays.Second | StiNumberOfDays.Third | StiNumberOfDays.Fourth | StiNumberOfDays.Fifth
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// The composites are fixed unions of the single bits: ModifyView is 0x14 = 20,
    /// DeleteModifyView 0x16 = 22, CreateDeleteModifyView 0x17 = 23, RunView 0x18 = 24 and All 0x1F
    /// = 31. Test a right with a mask: ModifyView &amp; Modify gives 0x04 and passes, while RunView
    /// &amp; Modify gives 0 and fails. A granted value equal to a composite is written under that
    /// single composite name, so 20 becomes "ModifyView".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiPermissions
    {
        None = 0x00,
        Create = 0x01,
        Delete = 0x02,
        Modify = 0x04,
        Run = 0x08,
        View = 0x10,
        DeleteModifyView = StiPermissions.Delete | StiPermissions.Modify | StiPermissions.View,
        ModifyView = StiPermissions.Modify | StiPermissions.View,
        CreateDeleteModifyView = StiPermissions.Create | StiPermissions.Delete | StiPermissions.Modify | StiPermissions.View,
        RunView = StiPermissions.Run | StiPermissions.View,
        All = StiPermissions.Create | StiPermissions.Delete | StiPermissions.Modify | StiPermissions.Run | StiPermissions.View
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Being const, these strings are copied into each compiled caller, so changing one takes
    /// effect in other assemblies only after they are rebuilt.
    /// </summary>
    public static class StiProcessorNames
    {
        public const string ElementsProcessor = "Elements-Processor";
        public const string EmailsProcessor = "Emails-Processor";
        public const string TasksProcessor = "Tasks-Processor";
        public const string UtilsProcessor = "Utils-Processor";
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiProcessorStatus
    {
        /// <summary>
        /// Paused is 1, Started 2, Stopped 3 and NotInitialized 4; 0 has no name.
        /// </summary>
        Paused = 1,
        Started,
        Stopped,
        NotInitialized
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Unlike StiNoticeProgressDelegate it receives only the progress value, with no notice; the
    /// shown code fixes no range for that float.
    /// </summary>
    public delegate bool StiProgressDelegate(float progress);
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiQueryResultType
    {
        /// <summary>
        /// Each member is one bit, so results combine: Schema | Data is 3 and writes as "Schema,
        /// Data".
        /// </summary>
        Schema = 1,
        Data = 2,
        Test = 4,

        // Members the server's callers name.
        DataSet = 8,
        Error = 16,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiQueryType
    {
        /// <summary>
        /// Query is 1, StoredProcedure 2 and Table is pinned to 3.
        /// </summary>
        Query = 1,
        StoredProcedure,

        // Members the server's callers name.
        Table = 3,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiRefreshFrequency
    {
        /// <summary>
        /// Once is 1 and the run ends at Always = 8.
        /// </summary>
        Once = 1,
        Each10Minutes,
        Each30Minutes,
        EachHour,
        Each4Hours,
        EachHalfDay,
        EachDay,
        Always
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiRepeatType
    {
        Hours = 1,
        Minutes
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiReportFormat
    {
        /// <summary>
        /// Numbered from 0, so the first member is also the default value, and the last member is
        /// 9.
        /// </summary>
        ActiveReports,
        CrystalReports,
        ComponentOneReports,
        DevExpressReports,
        FastReports,
        ReportingServices,
        ReportSharpShooter,
        RichText,
        TelerikReports,
        VisualFoxPro
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiReportSavingFormat
    {
        /// <summary>
        /// Xml is 0 and the default, Json is 1 and File is pinned to 2.
        /// </summary>
        Xml,
        Json,

        // Members the server's callers name.
        File = 2,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiResourceAnswerIdent
    {
        /// <summary>
        /// OK is 0, so an answer that is never set reads as OK; NotFound is 1.
        /// </summary>
        OK = 0,
        NotFound
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// No JsonConverter attribute here, so Json.NET writes these as numbers, not names. All =
    /// 0x7FFF, the fifteen single bits.
    /// </summary>
    [Flags]
    public enum StiResourcePermissions
    {
        /// <summary>
        /// Each member is one bit, tested with a mask; Get | Put is 0x20 | 0x200 = 0x220.
        /// </summary>
        Append = 0x01,
        Create = 0x02,
        Delete = 0x04,
        Exists = 0x08,
        FetchAll = 0x10,
        Get = 0x20,
        GetCheckSum = 0x40,
        GetCount = 0x80,
        GetSize = 0x100,
        Put = 0x200,
        Save = 0x400,
        DeletePartition = 0x800,
        ExistsPartition = 0x1000,
        // The client's upload helper (065) asks for Write with Save and Post with Put.
        Write = 0x2000,
        Post = 0x4000,
        All = StiResourcePermissions.Append | StiResourcePermissions.Create | StiResourcePermissions.Delete | StiResourcePermissions.Exists |
              StiResourcePermissions.FetchAll | StiResourcePermissions.Get | StiResourcePermissions.GetCheckSum | StiResourcePermissions.GetCount |
              StiResourcePermissions.GetSize | StiResourcePermissions.Put | StiResourcePermissions.Save | StiResourcePermissions.DeletePartition |
              StiResourcePermissions.ExistsPartition | StiResourcePermissions.Write | StiResourcePermissions.Post
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiResourceSaveType
    {
        /// <summary>
        /// Insert is 1, Append 2 and Save 3; New shares 1 with Insert, so a value read as "New"
        /// compares equal to Insert.
        /// </summary>
        Insert = 1,
        Append,
        // The name the client's upload helper (065) uses for the first chunk.
        New = Insert,

        // Members the server's callers name.
        Save = 3,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerActionIdent
    {
        /// <summary>
        /// CopyAction is 1 and RunMailingAction ends the run at 6.
        /// </summary>
        CopyAction = 1,
        RunReportAction,
        RunSchedulerAction,
        SendEmailAction,
        DeleteAction,
        RunMailingAction
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerIdent
    {
        /// <summary>
        /// Once is 1 and Yearly ends the run at 7.
        /// </summary>
        Once = 1,
        Calendar,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// RunAndSchedule is 3, exactly Run | Schedule, so it is a named combination and
    /// RunAndSchedule.HasFlag(Run) is true.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiSchedulerJobType
    {
        Run = 1,
        Schedule = 2,
        RunAndSchedule = 3
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSchedulerStatus
    {
        /// <summary>
        /// Start shares 1 with Started and Pause shares 2 with Stopped, so a Pause value cannot be
        /// told apart from Stopped. Stopping and WorkInProcess continue at 3 and 4.
        /// </summary>
        Started = 1,
        Stopped,
        // The names the client connection (065) uses.
        Start = Started,
        Pause = Stopped,

        // Members the server's callers name.
        Stopping = 3,
        WorkInProcess = 4,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSelectionOfDay
    {
        /// <summary>
        /// Day is 1 and Number is 2; the aliases below reuse those two numbers and add no new
        /// values.
        /// </summary>
        Day = 1,
        Number,
        // The names the client connection (065) uses.
        Days = Day,
        DaysNumbersOfWeek = Number
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSemaphoreIdent
    {
        /// <summary>
        /// Stop = 1 is the only member, so the default 0 has no name.
        /// </summary>
        Stop = 1
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiServerAuthType
    {
        /// <summary>
        /// ServerAuth is 1 and Normal is 6; Anonymously shares 5 with Anonymous, so either name
        /// yields the same value.
        /// </summary>
        ServerAuth = 1,
        Facebook,
        Google,
        GitHub,
        Anonymous,
        Normal,
        Anonymously = Anonymous
    }
}

namespace Stimulsoft.Server.Objects
{
    public enum StiServerPart
    {
        /// <summary>
        /// Carries no converter attribute and starts at 0, so it is written as an integer by
        /// default. The implicit run covers WebWorkerAzureRedis = 0 through
        /// SystemWorkerBinaryStorage = 7, and the explicit members resume at 8 without overlap.
        /// </summary>
        WebWorkerAzureRedis,

        WebWorkerAzureServiceBus,

        WebWorkerDatabase,

        WebWorkerBinaryStorage,

        SystemWorkerAzureRedis,

        SystemWorkerAzureServiceBus,

        SystemWorkerDatabase,

        SystemWorkerBinaryStorage,

        // Members the server's callers name.
        SystemAppDataStorage = 8,
        SystemHandler = 9,
        SystemWorker = 10,
        WebAppDataStorage = 11,
        WebDesignerHandler = 12,
        WebWorker = 13,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiServiceBusType
    {
        /// <summary>
        /// AzureServiceBus is 1; the values that follow are not unique, since two names share 2 and
        /// two share 3.
        /// </summary>
        AzureServiceBus = 1,
        DatabaseEmulation = 2,
        /// <summary>
        /// Database is an alias of 2 marked Obsolete, so naming it compiles with a warning while
        /// integers already stored as 2 keep their meaning.
        /// </summary>
        [Obsolete("Please use StiServiceBusType.DatabaseEmulation intead StiServiceBusType.Database!")]
        Database = 2,
        /// <summary>
        /// SqlQueue takes 3 implicitly, as Database = 2 plus one, so reordering the members above
        /// it would change its value; Queue and the rest continue from 4 to 8.
        /// </summary>
        SqlQueue,
        // The name the server's queues (StiQueue) read for its own database queue, which the configuration sets as SqlQueue.
        InternalService = SqlQueue,

        // Members the server's callers name.
        Queue = 4,
        Redis = 5,
        RedisCache = 6,
        ServiceBus = 7,
        ServiceBusRedis = 8,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiShareLevel
    {
        /// <summary>
        /// Private is 1 and the implicit run ends at WorkspaceUsers = 10. None here is 7, not 0, so
        /// a default-initialized level matches no member at all.
        /// </summary>
        Private = 1,
        Registered,
        Public,
        Team,
        AuthorOnly,
        Session,
        // The levels the client connection (065) and the report tasks name.
        None,
        Internal,
        AllReports,
        WorkspaceUsers,

        // Members the server's callers name.
        Emailed = 11,
        ReadAndWrite = 12,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Numbered from 1 to 38 in declaration order, and most operations appear as a Progress and
    /// Complete pair. Inserting a member shifts every later number, which changes any value stored
    /// as an integer.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSignalIdent
    {
        ConnectionDropBoxAuthComplete = 1,
        ItemDelete,
        ItemDeleteComplete,
        ItemDeleteProgress,
        ItemNew,
        ItemRecycleBinCleaningComplete,
        ItemRecycleBinCleaningProgress,
        ItemRestoreComplete,
        ItemRestoreProgress,
        ItemTransferComplete,
        ItemTransferProgress,
        ItemUpdate,
        MonitorDeleteTask,
        MonitorNewCommand,
        MonitorNewLog,
        MonitorNewTask,
        MonitorRetrieveProcessorsComplete,
        MonitorUpdateProcessor,
        MonitorUpdateTask,
        NotificationDelete,
        NotificationNew,
        NotificationRefresh,
        NotificationUpdate,
        ReportExportComplete,
        ReportExportProgress,
        ReportFindBookmarkComplete,
        ReportFindBookmarkProgress,
        ReportFindHyperlinkComplete,
        ReportFindHyperlinkProgress,
        ReportFindTextComplete,
        ReportFindTextProgress,
        ReportFirstPageReady,
        ReportRunComplete,
        ReportRunProgress,
        ReportMailingComplete,
        ReportMailingProgress,
        SchedulerRunComplete,
        SchedulerRunProgress
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Like StiServiceBusType, Database is an obsolete alias of 2, and SqlTable takes 3 implicitly
    /// from it; Azure through ServiceBus are pinned to 4 to 7.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSignalsType
    {
        AzureRedis = 1,
        DatabaseEmulation = 2,
        [Obsolete("Please use StiSignalsType.DatabaseEmulation intead StiSignalsType.Database!")]
        Database = 2,
        SqlTable,

        // Members the server's callers name.
        Azure = 4,
        Cache = 5,
        Redis = 6,
        ServiceBus = 7,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSortDirection
    {
        /// <summary>
        /// Ascending is 1 and Descending is 2.
        /// </summary>
        Ascending = 1,
        Descending
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiSortType
    {
        /// <summary>
        /// Name is 1 and the run ends at CreationDate = 4.
        /// </summary>
        Name = 1,
        Type,
        ModificationDate,
        CreationDate
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiStatus
    {
        /// <summary>
        /// Waiting is 1 and the run ends at Failed = 4.
        /// </summary>
        Waiting = 1,
        Running,
        Processed,
        Failed
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiStatusResultIdent
    {
        /// <summary>
        /// Task is 1, Find 2 and Processors 3, so the explicit members from Created = 4 to TaskFind
        /// = 7 follow directly.
        /// </summary>
        Task = 1,
        Find,
        Processors,

        // Members the server's callers name.
        Created = 4,
        Ready = 5,
        FindResult = 6,
        TaskFind = 7,
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// All is Administrator | Manager | User = 7, so Guest (8) and Supervisor (16) lie outside it
    /// and All.HasFlag(Guest) is false. A value holding every role is 31.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiSystemRoles
    {
        Administrator = 1,
        Manager = 2,
        User = 4,
        Guest = 8,
        Supervisor = 16,
        None = 0,
        All = Administrator | Manager | User
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiTaskIdent
    {
        /// <summary>
        /// CommandListRun is 1 and the run ends at SchedulerRun = 12, with EmailSend at 11, the
        /// value the alias below reuses.
        /// </summary>
        CommandListRun = 1,
        MonitorRetrieveProcessors,
        MonitorSetProcessorStatus,
        MonitorCheck,
        QuotaCalcCycles,
        ReportExport,
        ReportExportAndTransfer,
        ReportRun,
        ReportRunAndTransfer,
        ReportRunMailing,
        EmailSend,
        SchedulerRun,
        // The name the e-mail processor reads for the task that the e-mail tasks send as EmailSend.
        Emails_Send = EmailSend
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiTaskStatus
    {
        /// <summary>
        /// Waiting is 1 and the run ends at Error = 5.
        /// </summary>
        Waiting = 1,
        Running,
        Stopped,
        Finished,
        Error
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiThemeIdent
    {
        /// <summary>
        /// Office2013White is 1 and the run ends at Office2022Black = 8.
        /// </summary>
        Office2013White = 1,
        Office2013LightGray,
        Office2013DarkGray,
        Office2013VeryDarkGray,
        Office2022White,
        Office2022LightGray,
        Office2022DarkGray,
        Office2022Black
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiThemeStyle
    {
        /// <summary>
        /// Blue is 1 and the run ends at Purple = 7.
        /// </summary>
        Blue = 1,
        Violet,
        Carmine,
        Teal,
        Green,
        Orange,
        Purple
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiThumbnailType
    {
        /// <summary>
        /// Big is 1, Small 2 and VeryBig 3, so the numeric order does not rank the sizes and a
        /// comparison by number does not sort them by size.
        /// </summary>
        Big = 1,
        Small,
        VeryBig
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiTinyKeyDocType
    {
        /// <summary>
        /// ReportsItem is 1 and BusinessInvoice is 2.
        /// </summary>
        ReportsItem = 1,
        BusinessInvoice
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiUserParameterType
    {
        /// <summary>
        /// Numbered from 0, so String is the default type and Expression is 6.
        /// </summary>
        String,
        Numeric,
        Integer,
        Bool,
        Date,
        Image,
        Expression
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogAction
    {
        /// <summary>
        /// New is 1 and the run ends at Save = 7, so Change, pinned to 8, follows on without a gap.
        /// </summary>
        New = 1,
        ChangePassword,
        Delete,
        Invite,
        ResetPassword,
        Restore,
        Save,

        // Members the server's callers name.
        Change = 8,
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogElement
    {
        /// <summary>
        /// Workspace is 1 and the run ends at Product = 4.
        /// </summary>
        Workspace = 1,
        User,
        Order,
        Product
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceLogProperty
    {
        /// <summary>
        /// Unspecified is 1 and the run ends at WorkspaceMaxDesignerActivations = 11.
        /// </summary>
        Unspecified = 1,
        WorkspaceName,
        WorkspaceAddress,
        WorkspaceCity,
        WorkspaceState,
        WorkspaceCountry,
        WorkspacePhone,
        WorkspaceNotes,
        WorkspaceZipCode,
        WorkspaceMaxServerActivations,
        WorkspaceMaxDesignerActivations
    }
}

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Carries no converter attribute and starts at 0, so it is written as an integer by default,
    /// CreatedAsc is the default value, and Oldest is 4.
    /// </summary>
    public enum StiWorkspaceOrderType
    {
        CreatedAsc,
        CreatedDesc,
        NameAsc,
        NameDesc,
        Oldest
    }
}

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiWorkspaceStatusType
    {
        /// <summary>
        /// Trial is 1 and the run ends at Disabled = 5, so Active, License and
        /// TrialWithoutNewsletters continue at 6, 7 and 8.
        /// </summary>
        Trial = 1,
        Newsletters,
        Registered,
        Expiried,
        Disabled,

        // Members the server's callers name.
        Active = 6,
        License = 7,
        TrialWithoutNewsletters = 8,
    }
}
