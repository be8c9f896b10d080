/*
 * Defines the report processing tasks and the two interfaces that let them be handled through one
 * contract. IProcessTask gathers the flags, keys and result fields that all five tasks here
 * expose. IProcessAndTransferTask extends it with file, contact, export and parameter settings.
 * Export, Run and RunMailing implement only the base contract, while ExportAndTransfer and
 * RunAndTransfer implement the extended one. Each class implements the interface Key explicitly by
 * forwarding it to the inherited StiTask Key, so both routes read and write one value.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel;

#region Stimulsoft.Server.Objects.StiReportTasks
namespace Stimulsoft.Server.Objects
{
	internal static class StiReportTasks
	{
        /// <summary>
        /// The implementing classes declare only the three Allow flags and the explicit Key.
        /// GetOwnerTask, NotificationKey, UserKey, ResultSuccess and ResultNotice are not declared
        /// in them, so those members are inherited from StiTask.
        /// </summary>
        internal interface IProcessTask
        {
            StiTask GetOwnerTask();
            
            Boolean AllowNotifications { get; set; }
            
            Boolean AllowSchedulerSignals { get; set; }
            
            Boolean AllowSignals { get; set; }
            
            String NotificationKey { get; set; }
            
            String UserKey { get; set; }
            
            String Key { get; set; }
            
            Boolean ResultSuccess { get; set; }
            
            StiNotice ResultNotice { get; set; }
        }

        /// <summary>
        /// IProcessAndTransferTask inherits IProcessTask, so any object held through it also
        /// exposes every IProcessTask member. Listing both interfaces on a class has the same
        /// effect as listing this one alone.
        /// </summary>
        internal interface IProcessAndTransferTask : StiReportTasks.IProcessTask
        {
            Boolean AllowActionComplete { get; set; }

            StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

            StiContactListEmailSet ContactListEmailSet { get; set; }

            StiExportSet ExportSet { get; set; }

            Nullable<DateTime> Expires { get; set; }

            String FileItemKey { get; set; }

            String FileItemName { get; set; }

            StiFileType FileType { get; set; }

            List<StiReportParameter> Parameters { get; set; }
        }

		internal class Export : StiTask, StiReportTasks.IProcessTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.ReportExport;
				}
			}

			/// <summary>
			/// DefaultValue attributes are only metadata, and the property initializers are what
			/// set the starting values. An attribute and its initializer have to be changed
			/// together to stay in step.
			/// </summary>
			[DefaultValue(false)]
            public Boolean AllowNotifications { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSchedulerSignals { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSignals { get; set; } = false;
			
			[DefaultValue(null)]
			public StiExportSet ExportSet { get; set; }

			[DefaultValue(null)]
			public String FileItemKey { get; set; }

			[DefaultValue(null)]
            public String FileItemVersionKey { get; set; }
			
			/// <summary>
			/// Minimum and Maximum appear on every task in this file as nullable Single values, so
			/// each can be left unset independently of the other.
			/// </summary>
			[DefaultValue(null)]
            public Single? Maximum { get; set; }

			[DefaultValue(null)]
            public Single? Minimum { get; set; }
			
			[DefaultValue(null)]
            public String ReportSnapshotItemKey { get; set; }
			
			[DefaultValue(null)]
			public String ReportSnapshotVersionKey { get; set; }

			/// <summary>
			/// With this explicit implementation, a caller holding the task as IProcessTask reads
			/// and writes the same Key stored in StiTask, so the interface and the base class never
			/// hold separate values.
			/// </summary>
			String StiReportTasks.IProcessTask.Key
			{
				get
				{
					return base.Key;
				}
				set
				{
					base.Key = value;
				}
			}
		}
		
		/// <summary>
		/// Beyond Export's fields, ExportAndTransfer adds contacts, attachment delivery, a
		/// destination, file name and type, an expiry and parameters. Its initializers make
		/// AllowActionComplete true, AttachmentDelivery Link, FileType Report and ItemVisibility
		/// true.
		/// </summary>
		internal class ExportAndTransfer : StiTask, StiReportTasks.IProcessTask, StiReportTasks.IProcessAndTransferTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.ReportExportAndTransfer;
				}
			}

			[DefaultValue(false)]
            public Boolean AllowNotifications { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSchedulerSignals { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSignals { get; set; } = false;

			[DefaultValue(true)]
			public Boolean AllowActionComplete { get; set; } = true;
			
			[DefaultValue(StiMessageAttachmentDelivery.Link)]
			public StiMessageAttachmentDelivery AttachmentDelivery { get; set; } = StiMessageAttachmentDelivery.Link;
			
			[DefaultValue(null)]
			public StiContactListEmailSet ContactListEmailSet { get; set; }
			
			[DefaultValue(null)]
			public String DestinationItemKey { get; set; }

			[DefaultValue(null)]
			public StiExportSet ExportSet { get; set; }
			
			[DefaultValue(null)]
			public Nullable<DateTime> Expires { get; set; }
			
			[DefaultValue(null)]
			public String FileItemKey { get; set; }
			
			[DefaultValue(null)]
			public String FileItemName { get; set; }
			
			/// <summary>
			/// FileType starts as Report here but as PagedDocument in RunAndTransfer, so leaving it
			/// unset gives a different value depending on which task is built.
			/// </summary>
			[DefaultValue(StiFileType.Report)]
			public StiFileType FileType { get; set; } = StiFileType.Report;
			
			[DefaultValue(null)]
			public Single? Maximum { get; set; }

			[DefaultValue(null)]
			public Single? Minimum { get; set; }
			
			/// <summary>
			/// OverwriteIfExists has no initializer, so it starts false, matching its DefaultValue,
			/// whereas RunAndTransfer starts it true.
			/// </summary>
			[DefaultValue(false)]
			public Boolean OverwriteIfExists { get; set; }
			
			[DefaultValue(null)]
			public List<StiReportParameter> Parameters { get; set; }

			[DefaultValue(null)]
			public String ReportSnapshotItemKey { get; set; }

			[DefaultValue(null)]
			public String ReportSnapshotVersionKey { get; set; }
			
			/// <summary>
			/// ItemVisibility starts true through its initializer in both transfer tasks.
			/// </summary>
			[DefaultValue(true)]
			public Boolean ItemVisibility { get; set; } = true;

			String StiReportTasks.IProcessTask.Key
			{
				get
				{
					return base.Key;
				}
				set
				{
					base.Key = value;
				}
			}
		}
		
		/// <summary>
		/// Run is the only task here with AllowFirstPage and SkipRequestParameters. Alongside the
		/// snapshot keys it also takes a template item key and a template version key.
		/// </summary>
		internal class Run : StiTask, StiReportTasks.IProcessTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.ReportRun;
				}
			}
			
			[DefaultValue(false)]
			public Boolean AllowFirstPage { get; set; }

			[DefaultValue(false)]
            public Boolean AllowNotifications { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSchedulerSignals { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSignals { get; set; } = false;

			[DefaultValue(null)]
			public StiExportSet ExportSet { get; set; }

			[DefaultValue(null)]
            public Single? Maximum { get; set; }

			[DefaultValue(null)]
            public Single? Minimum { get; set; }
			
			[DefaultValue(null)]
			public List<StiReportParameter> Parameters { get; set; }

			[DefaultValue(null)]
            public String ReportSnapshotItemKey { get; set; }

			[DefaultValue(null)]
            public String ReportSnapshotVersionKey { get; set; }

			[DefaultValue(null)]
			public String ReportTemplateItemKey { get; set; }

			[DefaultValue(null)]
			public String ReportTemplateVersionKey { get; set; }

			[DefaultValue(null)]
			public Boolean SkipRequestParameters { get; set; }

			String StiReportTasks.IProcessTask.Key
			{
				get
				{
					return base.Key;
				}
				set
				{
					base.Key = value;
				}
			}
		}

		/// <summary>
		/// RunAndTransfer mirrors ExportAndTransfer's delivery fields but names a report template
		/// item and version instead of a snapshot. It defaults FileType to PagedDocument and
		/// OverwriteIfExists to true.
		/// </summary>
		internal class RunAndTransfer : StiTask, StiReportTasks.IProcessTask, StiReportTasks.IProcessAndTransferTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.ReportRunAndTransfer;
				}
			}

			[DefaultValue(false)]
            public Boolean AllowNotifications { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSchedulerSignals { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSignals { get; set; } = false;

			[DefaultValue(true)]
			public Boolean AllowActionComplete { get; set; } = true;

			[DefaultValue(StiMessageAttachmentDelivery.Link)]
			public StiMessageAttachmentDelivery AttachmentDelivery { get; set; } = StiMessageAttachmentDelivery.Link;
			
			[DefaultValue(null)]
			public StiContactListEmailSet ContactListEmailSet { get; set; }
			
			[DefaultValue(null)]
			public String DestinationItemKey { get; set; }

			[DefaultValue(null)]
			public StiExportSet ExportSet { get; set; }
			
			[DefaultValue(null)]
			public Nullable<DateTime> Expires { get; set; }
			
			[DefaultValue(null)]
			public String FileItemKey { get; set; }

			[DefaultValue(null)]
			public String FileItemName { get; set; }

			[DefaultValue(StiFileType.PagedDocument)]
			public StiFileType FileType { get; set; } = StiFileType.PagedDocument;

			[DefaultValue(null)]
			public Single? Maximum { get; set; }

			[DefaultValue(null)]
			public Single? Minimum { get; set; }

			/// <summary>
			/// Because of this initializer, OverwriteIfExists is true on every new RunAndTransfer,
			/// so a sender that does not want an overwrite must set it to false explicitly.
			/// </summary>
			[DefaultValue(true)]
			public Boolean OverwriteIfExists { get; set; } = true;

			[DefaultValue(null)]
			public List<StiReportParameter> Parameters { get; set; }

			[DefaultValue(null)]
			public String ReportTemplateItemKey { get; set; }

			[DefaultValue(null)]
			public String ReportTemplateVersionKey { get; set; }

			[DefaultValue(true)]
			public Boolean ItemVisibility { get; set; } = true;

			String StiReportTasks.IProcessTask.Key
			{
				get
				{
					return base.Key;
				}
				set
				{
					base.Key = value;
				}
			}
		}

		/// <summary>
		/// Beyond the shared flags and bounds, RunMailing carries a mailing item key and
		/// AllowActionComplete. That flag starts true, as in the transfer tasks, even though
		/// RunMailing does not implement IProcessAndTransferTask, where the flag is declared.
		/// </summary>
		internal class RunMailing : StiTask, StiReportTasks.IProcessTask
		{
			public override StiTaskIdent Ident
			{
				get
				{
					return StiTaskIdent.ReportRunMailing;
				}
			}
			
			[DefaultValue(false)]
            public Boolean AllowNotifications { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSchedulerSignals { get; set; } = false;

			[DefaultValue(false)]
            public Boolean AllowSignals { get; set; } = false;

			[DefaultValue(true)]
			public Boolean AllowActionComplete { get; set; } = true;

			[DefaultValue(false)]
            public Single? Maximum { get; set; }

			[DefaultValue(false)]
            public Single? Minimum { get; set; }
		
            [DefaultValue(null)]
            public String MailingItemKey { get; set; }

			String StiReportTasks.IProcessTask.Key
			{
				get
				{
					return base.Key;
				}
				set
				{
					base.Key = value;
				}
			}
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiReportTasks
