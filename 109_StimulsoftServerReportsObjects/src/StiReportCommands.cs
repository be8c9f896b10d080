/*
 * Defines the command objects for report operations as nested classes of one static container.
 * Each concrete class overrides Ident to name its operation and Permissions to state the rights it
 * requires. Beyond that, each class only carries data: the keys, versions and options a caller
 * sets, plus Result-prefixed properties for outcomes. Classes that implement IStiSharedItemCommand
 * return one of their keys through GetSharedItemKey. The three search commands share their keys,
 * signal flag, result page index and permission through the abstract Find base, and differ only in
 * Ident and options type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
	internal static class StiReportCommands
	{
		/// <summary>
		/// Requires only the shared static UserOrHigher level rather than a per-item permission.
		/// Both input byte arrays and ResultReport stay null until assigned.
		/// </summary>
		internal class Import : StiCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.Import;

			public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

			[DefaultValue(StiReportFormat.Mrt)]
			public StiReportFormat ReportFormat { get; set; }
			
			[DefaultValue(StiReportSavingFormat.MrtOptimized)]
			public StiReportSavingFormat ReportSavingFormat { get; set; }

			public byte[] InputReport { get; set; }

			public byte[] InputMemo { get; set; }

			public byte[] ResultReport { get; set; }

			public string ResultUrl { get; set; }

			public List<string> ResultMessages { get; set; }
		}

		/// <summary>
		/// Unlike Run and Export it does not implement IStiSharedItemCommand, and it carries only a
		/// mailing key and the notification and signal flags.
		/// </summary>
		internal class RunMailing : StiProcessorCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.RunMailing;

			/// <summary>
			/// Builds a new permissions object on every read, so changing the returned instance
			/// never affects the command or later reads.
			/// </summary>
			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Execute};

			public bool AllowNotifications { get; set; }

			public bool AllowSignals { get; set; }

			public string MailingItemKey { get; set; }

			public bool NotificationVisibility { get; set; }

			public string NotificationKey { get; set; }
		}

		internal class Design : StiReportCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.Design;

			/// <summary>
			/// Design is the only command here that asks for Update rather than Execute on report
			/// templates.
			/// </summary>
			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Update};

			public string ReportTemplateItemKey { get; set; }

			public string VersionKey { get; set; }

			public byte[] ResultReport { get; set; }
		}

		internal class Download : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.Download;

			/// <summary>
			/// Shares the CommandProcessing level with Export and GetThumbnail instead of naming an
			/// item permission.
			/// </summary>
			public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

			public string ItemKey { get; set; }

			public string VersionKey { get; set; }

			public byte[] ResultResource { get; set; }

			/// <summary>
			/// Returns ItemKey alone, so two downloads of different versions of the same item
			/// report the same key.
			/// </summary>
			public string GetSharedItemKey() => ItemKey;
		}

		internal class Export : StiProcessorCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.Export;

			public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

			public bool AllowNotifications { get; set; }

			public bool AllowSignals { get; set; }

			public string DestinationItemKey { get; set; }

			public DateTime? Expires { get; set; }

			public StiExportSet ExportSet { get; set; }

			public string FileItemKey { get; set; }

			public string FileItemName { get; set; }

			[DefaultValue(StiFileType.Html5)]
			public StiFileType FileType { get; set; }

			[DefaultValue(true)]
			public bool ItemVisibility { get; set; }

			public bool NotificationVisibility { get; set; }

			public string NotificationKey { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public string VersionKey { get; set; }

			/// <summary>
			/// Returns the source snapshot's key, not DestinationItemKey or FileItemKey.
			/// </summary>
			public string GetSharedItemKey() => ReportSnapshotItemKey;

			/// <summary>
			/// DefaultValue attributes do not assign values. This constructor assigns the same
			/// defaults, so a fresh Export starts with ItemVisibility true and FileType Html5
			/// instead of false and whatever enum member has the value zero.
			/// </summary>
			public Export()
			{
				ItemVisibility = true;
				FileType = StiFileType.Html5;
			}
		}

		/// <summary>
		/// Abstract base for the three search commands, whose subclasses add only Ident and a typed
		/// Options property. It requires Execute on report snapshots and returns
		/// ReportSnapshotItemKey through GetSharedItemKey.
		/// </summary>
		internal abstract class Find : StiTaskCommand, IStiSharedItemCommand
		{
			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportSnapshots = StiPermissions.Execute};

			[DefaultValue(true)]
			public bool AllowSignals { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public string VersionKey { get; set; }

			/// <summary>
			/// Nullable, so an unset index (null) stays distinct from page index 0.
			/// </summary>
			public long? ResultPageIndex { get; set; }

			public string GetSharedItemKey() => ReportSnapshotItemKey;

			/// <summary>
			/// Setting AllowSignals here makes it true for FindBookmark, FindHyperlink and FindText
			/// as well, because their implicit constructors call this one.
			/// </summary>
			public Find()
			{
				AllowSignals = true;
			}
		}

		internal class FindBookmark : Find
		{
			public override StiCommandIdent Ident => StiCommandIdent.FindBookmark;

			public StiFindBookmarkOptions Options { get; set; }
		}

		internal class FindHyperlink : Find
		{
			public override StiCommandIdent Ident => StiCommandIdent.FindHyperlink;

			public StiFindHyperlinkOptions Options { get; set; }
		}

		internal class FindText : Find
		{
			public override StiCommandIdent Ident => StiCommandIdent.FindText;

			public StiFindTextOptions Options { get; set; }
		}

		internal class GetBookmark : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetBookmark;

			public override StiCommandPermissions Permissions =>
				new StiCommandPermissions {ItemReportSnapshots = StiPermissions.Execute};

			public string VersionKey { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public StiReportBookmark ResultBookmark { get; set; }

			public string GetSharedItemKey() => ReportSnapshotItemKey;
		}

		internal class GetInfo : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetInfo;

			public override StiCommandPermissions Permissions =>
				new StiCommandPermissions {ItemReportSnapshots = StiPermissions.Execute};

			public string VersionKey { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public StiReportMetric ResultMetric { get; set; }

			public StiReportManifest ResultManifest { get; set; }

			public string GetSharedItemKey() => ReportSnapshotItemKey;
		}

		internal class GetPage : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetPage;

			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportSnapshots = StiPermissions.Execute};

			/// <summary>
			/// A plain int, so it defaults to 0 rather than null, while the page counts and page
			/// indexes elsewhere use long?.
			/// </summary>
			public int PageIndex { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public string TaskKey { get; set; }

			public string VersionKey { get; set; }

			public StiReportPage ResultPage { get; set; }

			public string GetSharedItemKey() => ReportSnapshotItemKey;
		}

		internal class GetPagesCount : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetPagesCount;

			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportSnapshots = StiPermissions.Execute};

			public string VersionKey { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			/// <summary>
			/// Null means no count was assigned, which differs from a count of zero.
			/// </summary>
			public long? ResultCount { get; set; }

			public string GetSharedItemKey() => ReportSnapshotItemKey;
		}

		internal class GetParameterInfos : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetParameterInfos;

			public override StiCommandPermissions Permissions =>
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Execute};

			public string ReportTemplateItemKey { get; set; }

			public string VersionKey { get; set; }

			public List<StiReportParameterInfo> ResultParameters { get; set; }

			public bool ResultRequestParameters { get; set; }

			/// <summary>
			/// Returns the template key, matching the Execute permission on report templates that
			/// both parameter commands require.
			/// </summary>
			public string GetSharedItemKey() => ReportTemplateItemKey;
		}

		internal class GetParametersCount : StiReportCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetParametersCount;

			public override StiCommandPermissions Permissions =>
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Execute};

			public string VersionKey { get; set; }

			public string ReportTemplateItemKey { get; set; }

			public long? ResultCount { get; set; }

			public bool ResultRequestParameters { get; set; }

			public string GetSharedItemKey() => ReportTemplateItemKey;
		}

		internal class GetThumbnail : StiReportCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.GetThumbnail;

			/// <summary>
			/// Does not implement IStiSharedItemCommand, so although it has an ItemKey it returns
			/// no key through GetSharedItemKey.
			/// </summary>
			public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

			[DefaultValue(StiThumbnailType.Big)]
			public StiThumbnailType Type { get; set; }

			public string ItemKey { get; set; }

			public StiReportThumbnail ResultThumbnail { get; set; }

			/// <summary>
			/// Assigns Big so the actual initial value matches the DefaultValue attribute.
			/// </summary>
			public GetThumbnail()
			{
				Type = StiThumbnailType.Big;
			}
		}

		/// <summary>
		/// Carries Export's output options plus a template key, parameters and an optional contact
		/// list. Its FileType default is Mdc instead of Html5, and it does not implement
		/// IStiSharedItemCommand.
		/// </summary>
		internal class Run : StiProcessorCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.Run;

			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Execute};

			public bool AllowNotifications { get; set; }

			public bool AllowSignals { get; set; }

			[DefaultValue(null)]
			public StiContactListEmailSet ContactListEmailSet { get; set; }

			public string DestinationItemKey { get; set; }

			public StiExportSet ExportSet { get; set;}

			public DateTime? Expires { get; set; }

			public string FileItemKey { get; set; }

			public string FileItemName { get; set; }

			[DefaultValue(StiFileType.Mdc)]
			public StiFileType FileType { get; set; }

			[DefaultValue(true)]
			public bool ItemVisibility { get; set; }

			public bool NotificationVisibility { get; set; }

			public string NotificationKey { get; set; }

			public List<StiReportParameter> Parameters { get; set; }

			public string ReportTemplateItemKey { get; set; }

			public string VersionKey { get; set; }

			/// <summary>
			/// Works like Export's constructor but uses Mdc, keeping the actual initial values in
			/// step with the DefaultValue attributes.
			/// </summary>
			public Run()
			{
				ItemVisibility = true;
				FileType = StiFileType.Mdc;
			}
		}

		internal class View : StiProcessorCommand, IStiSharedItemCommand
		{
			public override StiCommandIdent Ident => StiCommandIdent.View;

			public override StiCommandPermissions Permissions => 
				new StiCommandPermissions {ItemReportTemplates = StiPermissions.Execute};

			public List<StiReportParameter> Parameters { get; set; }

			public string ReportSnapshotItemKey { get; set; }

			public string ReportTemplateItemKey { get; set; }

			public string VersionKey { get; set; }

			public string ResultCachedSnapshotKey { get; set; }

			public string ResultItemVersionKey { get; set; }

			public byte[] ResultFirstPage { get; set; }

			/// <summary>
			/// Returns the template key even when ReportSnapshotItemKey is set, so every View
			/// returns ReportTemplateItemKey.
			/// </summary>
			public string GetSharedItemKey() => ReportTemplateItemKey;
		}
	}
}
