/*
 * Declares the public report commands as nested types of a static class that has no state. Each
 * command fixes its Ident and, in most cases, its Permissions, next to settable inputs and
 * Result-prefixed answers. Permissions are given in three ways: null, a shared preset such as
 * CommandProcessing, or a new StiCommandPermissions that asks for Run or Modify on templates or
 * Run on snapshots. Many commands implement IStiSharedItemCommand, whose GetSharedItemKey returns
 * the item key that the command works on. FindBookmark, FindHyperlink and FindText share the
 * abstract Find base.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public static class StiReportCommands
    {
        #region Design
        public class Design : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportDesign;

            /// <summary>
            /// The initializer runs on every read, so each access yields a new
            /// StiCommandPermissions, and changing the returned object does not alter what later
            /// reads see. This command needs Modify on templates, where the other template commands
            /// ask for Run.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Modify
            };

            public string ReportTemplateItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Output only: the designed report is handed back as raw bytes.
            /// </summary>
            public byte[] ResultReport { get; set; }
            #endregion
        }
        #endregion

        #region Download
        public class Download : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportDownload;

            /// <summary>
            /// Uses the shared CommandProcessing preset rather than a right on a kind of item.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public string ItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Output only: the downloaded resource is held as raw bytes on the command object.
            /// </summary>
            public byte[] ResultResource { get; set; }
            #endregion

            #region IStiSharedItemCommand
            /// <summary>
            /// Returns ItemKey, the one item this command names.
            /// </summary>
            public string GetSharedItemKey()
            {
                return ItemKey;
            }
            #endregion
        }
        #endregion

        #region Export
        /// <summary>
        /// Derives from StiProcessorCommand, like Run, View and RunMailing. It carries the same
        /// destination, file and notification settings as Run, but is keyed by a report snapshot
        /// instead of a template.
        /// </summary>
        public class Export : StiProcessorCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportExport;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Neither flag has an initializer, so both are false unless a caller sets them.
            /// </summary>
            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }

            public string DestinationItemKey { get; set; }

            public System.DateTime? Expires { get; set; }

            public StiExportSet ExportSet { get; set; }

            public string FileItemKey { get; set; }

            public string FileItemName { get; set; }

            /// <summary>
            /// The DefaultValue attribute only describes the default to serializers and designers.
            /// The initializer is what actually sets Mdc, so the two must be changed together. Run
            /// uses Html for the same setting.
            /// </summary>
            [DefaultValue(StiFileType.Mdc)]
            public StiFileType FileType { get; set; } = StiFileType.Mdc;

            /// <summary>
            /// Starts true, and the attribute mirrors the initializer.
            /// </summary>
            [DefaultValue(true)]
            public bool ItemVisibility { get; set; } = true;

            public bool NotificationVisibility { get; set; }

            public string NotificationKey { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            public string VersionKey { get; set; }
            #endregion

            #region IStiSharedItemCommand
            /// <summary>
            /// Returns the snapshot key. DestinationItemKey and FileItemKey are not used here.
            /// </summary>
            public string GetSharedItemKey()
            {
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion

        #region Find...
        /// <summary>
        /// Abstract base for the three find commands. It holds the permission rule, the snapshot
        /// key, the signal flag and the page index answer, so a subclass only supplies Ident and
        /// its own Options type.
        /// </summary>
        public abstract class Find : StiTaskCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportSnapshots = StiPermissions.Run
            };

            /// <summary>
            /// Starts true here, whereas Export and Run leave AllowSignals false by default.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowSignals { get; set; } = true;

            public string ReportSnapshotItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Nullable long, so an unset value reads as null, not as page 0.
            /// </summary>
            public long? ResultPageIndex { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion
        
        #region FindBookmark
        /// <summary>
        /// Adds only the bookmark options and identifier. Permissions, keys and the result come
        /// from Find.
        /// </summary>
        public class FindBookmark : StiReportCommands.Find
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportFindBookmark;

            public StiFindBookmarkOptions Options { get; set; }
            #endregion
        }
        #endregion
        
        #region FindHyperlink
        /// <summary>
        /// Same pattern as FindBookmark, with hyperlink options.
        /// </summary>
        public class FindHyperlink : StiReportCommands.Find
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportFindHyperlink;

            public StiFindHyperlinkOptions Options { get; set; }
            #endregion
        }
        #endregion
        
        #region FindPublic
        /// <summary>
        /// Derives directly from StiCommand rather than a report base, and returns null
        /// Permissions.
        /// </summary>
        public class FindPublic : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportFindPublic;

            public override StiCommandPermissions Permissions => null;

            public string Version { get; set; }

            public string SearchString { get; set; }

            /// <summary>
            /// Filter and paging defaults are all types, starting at index 0, with 50 entries. Each
            /// DefaultValue matches its initializer, and Index needs no initializer because an int
            /// already starts at 0.
            /// </summary>
            [DefaultValue(StiFindPublicType.All)]
            public StiFindPublicType FilterByType { get; set; } = StiFindPublicType.All;
            
            [DefaultValue(0)]
            public int Index { get; set; }

            [DefaultValue(50)]
            public int Count { get; set; } = 50;

            public List<StiItem> ResultItems { get; set; }
            #endregion
        }
        #endregion

        #region Import
        /// <summary>
        /// Converts a template of another reporting tool into a report (its file or JSON form, with the importer's
        /// messages); for Crystal and XtraReports it answers the address of the importing tools instead.
        /// </summary>
        public class Import : StiCommand
        {
            #region Properties
#pragma warning disable CS0618
            public override StiCommandIdent Ident => StiCommandIdent.ReportImport;
#pragma warning restore CS0618

            public override StiCommandPermissions Permissions => null;

            public StiReportFormat ReportFormat { get; set; }

            public StiReportSavingFormat ReportSavingFormat { get; set; }

            /// <summary>
            /// The template arrives as bytes, with InputMemo as a second byte payload beside it.
            /// </summary>
            public byte[] InputReport { get; set; }

            public byte[] InputMemo { get; set; }

            public string ResultUrl { get; set; }

            public List<string> ResultMessages { get; set; }

            public byte[] ResultReport { get; set; }
            #endregion
        }
        #endregion

        #region FindText
        /// <summary>
        /// Same Find pattern, with text search options.
        /// </summary>
        public class FindText : StiReportCommands.Find
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportFindText;

            public StiFindTextOptions Options { get; set; }
            #endregion
        }
        #endregion
        
        #region GetBookmark
        /// <summary>
        /// Reads one bookmark from a snapshot. It needs Run on report snapshots, and that
        /// permission object is built afresh on each read, as in Design.
        /// </summary>
        public class GetBookmark : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetBookmark;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportSnapshots = StiPermissions.Run
            };

            public string VersionKey { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            public StiReportBookmark ResultBookmark { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetInfo
        public class GetInfo : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetInfo;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportSnapshots = StiPermissions.Run
            };

            /// <summary>
            /// The version key and the snapshot key together name what is read. GetSharedItemKey
            /// uses only the snapshot key.
            /// </summary>
            public string VersionKey { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            /// <summary>
            /// Two answers are held at once, a metric and a manifest, both on this object.
            /// </summary>
            public StiReportMetric ResultMetric { get; set; }

            public StiReportManifest ResultManifest { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetPage
        public class GetPage : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetPage;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportSnapshots = StiPermissions.Run
            };

            /// <summary>
            /// Plain int, not nullable, so an unset value reads as 0.
            /// </summary>
            public int PageIndex { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            public string TaskKey { get; set; }

            public string VersionKey { get; set; }

            public StiReportPage ResultPage { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                // Returns the snapshot key, even though TaskKey is also carried.
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetPagesCount
        public class GetPagesCount : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetPagesCount;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportSnapshots = StiPermissions.Run
            };

            public string VersionKey { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            /// <summary>
            /// Nullable long, so an unset count stays null instead of reading as 0.
            /// </summary>
            public long? ResultCount { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportSnapshotItemKey;
            }
            #endregion
        }
        #endregion

        #region GetParameterInfos
        /// <summary>
        /// Works on a template rather than a snapshot, so both the permission and the shared key
        /// use ReportTemplateItemKey.
        /// </summary>
        public class GetParameterInfos : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetParameterInfos;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public string ReportTemplateItemKey { get; set; }

            public string VersionKey { get; set; }

            public List<StiReportParameterInfo> ResultParameters { get; set; }

            /// <summary>
            /// A bool answer beside the list. GetParametersCount carries the same flag next to its
            /// count.
            /// </summary>
            public bool ResultRequestParameters { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportTemplateItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetParametersCount
        public class GetParametersCount : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetParametersCount;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public string VersionKey { get; set; }

            public string ReportTemplateItemKey { get; set; }

            public long? ResultCount { get; set; }

            public bool ResultRequestParameters { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportTemplateItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetReportInfo
        public class GetReportInfo : StiReportCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetReportInfo;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public string ReportTemplateItemKey { get; set; }

            public string VersionKey { get; set; }

            /// <summary>
            /// Two independent flags, so a template can report both kinds of content, either one,
            /// or neither.
            /// </summary>
            public bool ResultContainsReportPages { get; set; }

            public bool ResultContainsDashboards { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                return ReportTemplateItemKey;
            }
            #endregion
        }
        #endregion
        
        #region GetThumbnail
        /// <summary>
        /// Unlike Download, this does not implement IStiSharedItemCommand, although both name one
        /// ItemKey and use CommandProcessing.
        /// </summary>
        public class GetThumbnail : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportGetThumbnail;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            /// <summary>
            /// Big by default here, while SaveThumbnail defaults to VeryBig. The attribute and the
            /// initializer must agree.
            /// </summary>
            [DefaultValue(StiThumbnailType.Big)]
            public StiThumbnailType Type { get; set; } = StiThumbnailType.Big;

            public string ItemKey { get; set; }

            public StiReportThumbnail ResultThumbnail { get; set; }
            #endregion
        }
        #endregion

        #region Run
        /// <summary>
        /// Keyed by a template and needs Run on report templates. It carries the full output setup:
        /// export set, destination and file item, expiry, notification options and parameters.
        /// </summary>
        public class Run : StiProcessorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportRun;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }

            /// <summary>
            /// The attribute states null, which is already the starting value of a reference-typed
            /// property.
            /// </summary>
            [DefaultValue(null)]
            public StiContactListEmailSet ContactListEmailSet { get; set; }

            public string DestinationItemKey { get; set; }

            public StiExportSet ExportSet { get; set; }

            public System.DateTime? Expires { get; set; }

            public string FileItemKey { get; set; }

            public string FileItemName { get; set; }

            /// <summary>
            /// Defaults to Html, whereas Export defaults to Mdc.
            /// </summary>
            [DefaultValue(StiFileType.Html)]
            public StiFileType FileType { get; set; } = StiFileType.Html;

            [DefaultValue(true)]
            public bool ItemVisibility { get; set; } = true;

            public bool NotificationVisibility { get; set; }

            public string NotificationKey { get; set; }

            public List<StiReportParameter> Parameters { get; set; }

            /// <summary>
            /// Starts true, with no DefaultValue attribute beside it. Only an explicit false turns
            /// it off.
            /// </summary>
            public bool OverwriteIfExists { get; set; } = true;

            public string ReportTemplateItemKey { get; set; }

            public string VersionKey { get; set; }
            #endregion
        }
        #endregion
        
        #region RunMailing
        /// <summary>
        /// Names only a mailing item and notification options. It carries no template key, file or
        /// parameters, yet its permissions still ask for Run on report templates.
        /// </summary>
        public class RunMailing : StiProcessorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportRunMailing;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }

            public string MailingItemKey { get; set; }

            public bool NotificationVisibility { get; set; }

            public string NotificationKey { get; set; }
            #endregion
        }
        #endregion

        #region SaveThumbnail
        /// <summary>
        /// Has no Permissions override, so it keeps whatever StiReportCommand defines.
        /// </summary>
        public class SaveThumbnail : StiReportCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportSaveThumbnail;
            
            [DefaultValue(StiThumbnailType.VeryBig)]
            public StiThumbnailType Type { get; set; } = StiThumbnailType.VeryBig;

            public string ItemKey { get; set; }

            /// <summary>
            /// The thumbnail arrives as raw bytes together with the item key and type.
            /// </summary>
            public byte[] Content { get; set; }
            #endregion
        }
        #endregion
        
        #region View
        /// <summary>
        /// Carries both a snapshot key and a template key with parameters. It holds three answers:
        /// a cached snapshot key, an item version key and the first page as bytes.
        /// </summary>
        public class View : StiProcessorCommand, IStiSharedItemCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.ReportView;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemReportTemplates = StiPermissions.Run
            };

            public List<StiReportParameter> Parameters { get; set; }

            public string ReportSnapshotItemKey { get; set; }

            public string ReportTemplateItemKey { get; set; }

            public string VersionKey { get; set; }

            public string ResultCachedSnapshotKey { get; set; }

            public string ResultItemVersionKey { get; set; }

            public byte[] ResultFirstPage { get; set; }
            #endregion

            #region IStiSharedItemCommand
            public string GetSharedItemKey()
            {
                // Returns the template key, not ReportSnapshotItemKey, which is consistent with
                // the template Run permission above.
                return ReportTemplateItemKey;
            }
            #endregion
        }
        #endregion
    }
}
