/*
 * Defines five report task payload classes, each a StiTask subclass that reports its kind through
 * an overridden Ident value. Two nested interfaces give a common view of them: IProcessTask covers
 * the keys, signal flags and result fields that all five carry, and IProcessAndTransferTask adds
 * the delivery and file settings shared by the two transfer tasks. The classes hold no logic
 * beyond defaults set in their constructors. Key and result members are implemented explicitly by
 * forwarding to inherited members, while the remaining interface members are matched by public
 * auto-properties. Code holding a task through either interface therefore reads and writes the
 * same state as code holding the concrete class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
    /// <summary>
    /// Static and internal, so it only groups the nested types: it can't be instantiated and is
    /// visible only inside its own assembly.
    /// </summary>
    internal static class StiReportTasks
    {
        /// <summary>
        /// Each task class here implements this. Key, NotificationKey, UserKey, ResultSuccess and
        /// ResultNotice are implemented explicitly by forwarding to same-named inherited members,
        /// so writing through the interface changes the task's own state rather than a separate
        /// copy.
        /// </summary>
        internal interface IProcessTask
        {
            /// <summary>
            /// Every implementation returns base.GetOwnerTask(), so the result is whatever StiTask
            /// reports as the owner of that instance.
            /// </summary>
            StiTask GetOwnerTask();

            bool AllowNotifications { get; set; }
            bool AllowSchedulerSignals { get; set; }
            bool AllowSignals { get; set; }
            string Key { get; set; }
            string NotificationKey { get; set; }
            string UserKey { get; set; }

            /// <summary>
            /// Both result members have setters, so the outcome can be written back onto the task
            /// object through this interface.
            /// </summary>
            bool ResultSuccess { get; set; }
            Base.StiNotice ResultNotice { get; set; }
        }

        /// <summary>
        /// Adds what the two transfer task classes share: delivery settings, contact list, file
        /// key, name and type, expiry and report parameters. Only ExportAndTransfer and
        /// RunAndTransfer implement it. Run also has Parameters and ExportSet but implements only
        /// IProcessTask.
        /// </summary>
        internal interface IProcessAndTransferTask : IProcessTask
        {
            bool AllowActionComplete { get; set; }
            StiMessageAttachmentDelivery AttachmentDelivery { get; set; }
            StiContactListEmailSet ContactListEmailSet { get; set; }
            StiExportSet ExportSet { get; set; }
            /// <summary>
            /// Nullable, so a task can carry no expiry at all; neither transfer class assigns it in
            /// its constructor, so it starts null.
            /// </summary>
            DateTime? Expires { get; set; }
            string FileItemKey { get; set; }
            string FileItemName { get; set; }
            Base.StiFileType FileType { get; set; }
            /// <summary>
            /// Neither implementing class creates the list, so it is null until assigned and
            /// readers through the interface must allow for that.
            /// </summary>
            List<StiReportParameter> Parameters { get; set; }
        }

        /// <summary>
        /// Task whose Ident is StiTaskIdent.Export. Its constructor sets nothing, so every bool
        /// starts false and every key, ExportSet and range value starts null. Unlike the other
        /// classes it carries a file item key pair alongside the snapshot key pair, and it has no
        /// Parameters list.
        /// </summary>
        internal class Export : StiTask, IProcessTask
        {
            public Export()
            {
            }

            /// <summary>
            /// Fixed per class and overriding the StiTask member, so the task kind can be read from
            /// any StiTask reference.
            /// </summary>
            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.Export;
                }
            }

            /// <summary>
            /// Public auto-properties that satisfy the three Allow members of IProcessTask
            /// implicitly, so they need no forwarding in the region below.
            /// </summary>
            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            public StiExportSet ExportSet { get; set; }

            /// <summary>
            /// Each source is given as an item key paired with a version key, here for a file item
            /// and below for a report snapshot.
            /// </summary>
            public string FileItemKey { get; set; }
            public string FileItemVersionKey { get; set; }

            /// <summary>
            /// Nullable floats, so an unset bound (null) stays distinct from an explicit 0.
            /// </summary>
            public float? Maximum { get; set; }
            public float? Minimum { get; set; }

            public string ReportSnapshotItemKey { get; set; }
            public string ReportSnapshotVersionKey { get; set; }

            #region IProcessTask
            /// <summary>
            /// Explicit implementation keeps these forwarding members off the public surface of the
            /// class. Inside them, this.Key and the like bind to the inherited class members, not
            /// back to the interface members, so the accessors don't call themselves.
            /// </summary>
            StiTask IProcessTask.GetOwnerTask()
            {
                return base.GetOwnerTask();
            }
            string IProcessTask.Key
            {
                get
                {
                    return this.Key;
                }
                set
                {
                    this.Key = value;
                }
            }
            string IProcessTask.NotificationKey
            {
                get
                {
                    return this.NotificationKey;
                }
                set
                {
                    this.NotificationKey = value;
                }
            }
            string IProcessTask.UserKey
            {
                get
                {
                    return this.UserKey;
                }
                set
                {
                    this.UserKey = value;
                }
            }
            bool IProcessTask.ResultSuccess
            {
                get
                {
                    return this.ResultSuccess;
                }
                set
                {
                    this.ResultSuccess = value;
                }
            }
            Base.StiNotice IProcessTask.ResultNotice
            {
                get
                {
                    return this.ResultNotice;
                }
                set
                {
                    this.ResultNotice = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Task whose Ident is StiTaskIdent.ExportAndTransfer, implementing the wider transfer
        /// interface. The constructor sets four starting values, three of which match DefaultValue
        /// attributes below. OverwriteIfExists is left false here, whereas RunAndTransfer starts it
        /// true.
        /// </summary>
        internal class ExportAndTransfer : StiTask, IProcessAndTransferTask
        {
            public ExportAndTransfer()
            {
                // DefaultValueAttribute only records a value as metadata and doesn't assign it, so
                // these assignments are what make a new instance start with the declared defaults;
                // change attribute and assignment together.
                this.AllowActionComplete = true;
                // AttachmentDelivery has no DefaultValue attribute, so Message is established only
                // by this line.
                this.AttachmentDelivery = StiMessageAttachmentDelivery.Message;
                this.ItemVisibility = true;
                // Pdf here, versus ReportSnapshot in RunAndTransfer: the two transfer tasks start
                // with different file types.
                this.FileType = Base.StiFileType.Pdf;
            }

            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.ExportAndTransfer;
                }
            }

            [DefaultValue(true)]
            public bool AllowActionComplete { get; set; }

            public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            /// <summary>
            /// DefaultValue(null) matches the implicit null of an unset reference, which is why the
            /// constructor needs no assignment for it.
            /// </summary>
            [DefaultValue(null)]
            public StiContactListEmailSet ContactListEmailSet { get; set; }

            /// <summary>
            /// Not part of IProcessAndTransferTask, so it is reachable only through the concrete
            /// class. The same holds for ItemVisibility, Maximum, Minimum, OverwriteIfExists and
            /// the snapshot keys.
            /// </summary>
            public string DestinationItemKey { get; set; }
            
            public StiExportSet ExportSet { get; set; }

            public DateTime? Expires { get; set; }

            public string FileItemKey { get; set; }
            public string FileItemName { get; set; }

            [DefaultValue(Base.StiFileType.Pdf)]
            public Base.StiFileType FileType { get; set; }
            
            [DefaultValue(true)]
            public bool ItemVisibility { get; set; }

            public float? Maximum { get; set; }
            public float? Minimum { get; set; }

            /// <summary>
            /// No constructor assignment, so it starts false here, while RunAndTransfer starts the
            /// same property true.
            /// </summary>
            public bool OverwriteIfExists { get; set; }

            public List<StiReportParameter> Parameters { get; set; }

            public string ReportSnapshotItemKey { get; set; }
            public string ReportSnapshotVersionKey { get; set; }

            #region IProcessTask
            /// <summary>
            /// Same explicit forwarding as in Export. It is required here too because
            /// IProcessAndTransferTask inherits IProcessTask, so these members must still be
            /// supplied.
            /// </summary>
            StiTask IProcessTask.GetOwnerTask()
            {
                return base.GetOwnerTask();
            }
            string IProcessTask.Key
            {
                get
                {
                    return this.Key;
                }
                set
                {
                    this.Key = value;
                }
            }
            string IProcessTask.NotificationKey
            {
                get
                {
                    return this.NotificationKey;
                }
                set
                {
                    this.NotificationKey = value;
                }
            }
            string IProcessTask.UserKey
            {
                get
                {
                    return this.UserKey;
                }
                set
                {
                    this.UserKey = value;
                }
            }
            bool IProcessTask.ResultSuccess
            {
                get
                {
                    return this.ResultSuccess;
                }
                set
                {
                    this.ResultSuccess = value;
                }
            }
            Base.StiNotice IProcessTask.ResultNotice
            {
                get
                {
                    return this.ResultNotice;
                }
                set
                {
                    this.ResultNotice = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Task whose Ident is StiTaskIdent.Run, carrying both a template key pair and a snapshot
        /// key pair. Its empty constructor leaves every flag false, including AllowFirstPage and
        /// SkipRequestParameters, and Parameters, ExportSet and the range values null.
        /// </summary>
        internal class Run : StiTask, IProcessTask
        {
            public Run()
            {
            }

            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.Run;
                }
            }

            /// <summary>
            /// AllowFirstPage exists only on Run, and no interface exposes it;
            /// SkipRequestParameters below is likewise reachable only through the concrete class.
            /// </summary>
            public bool AllowFirstPage { get; set; }
            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            public StiExportSet ExportSet { get; set; }

            public float? Maximum { get; set; }
            public float? Minimum { get; set; }

            public List<StiReportParameter> Parameters { get; set; }
            
            public string ReportSnapshotItemKey { get; set; }
            public string ReportSnapshotVersionKey { get; set; }

            public string ReportTemplateItemKey { get; set; }
            public string ReportTemplateVersionKey { get; set; }

            public bool SkipRequestParameters { get; set; }

            #region IProcessTask
            /// <summary>
            /// Same forwarding pattern as the other task classes; each member reads or writes the
            /// inherited member of the same name.
            /// </summary>
            StiTask IProcessTask.GetOwnerTask()
            {
                return base.GetOwnerTask();
            }
            string IProcessTask.Key
            {
                get
                {
                    return this.Key;
                }
                set
                {
                    this.Key = value;
                }
            }
            string IProcessTask.NotificationKey
            {
                get
                {
                    return this.NotificationKey;
                }
                set
                {
                    this.NotificationKey = value;
                }
            }
            string IProcessTask.UserKey
            {
                get
                {
                    return this.UserKey;
                }
                set
                {
                    this.UserKey = value;
                }
            }
            bool IProcessTask.ResultSuccess
            {
                get
                {
                    return this.ResultSuccess;
                }
                set
                {
                    this.ResultSuccess = value;
                }
            }
            Base.StiNotice IProcessTask.ResultNotice
            {
                get
                {
                    return this.ResultNotice;
                }
                set
                {
                    this.ResultNotice = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Task whose Ident is StiTaskIdent.RunAndTransfer. Unlike ExportAndTransfer it holds
        /// template keys instead of snapshot keys, and it starts with FileType set to
        /// ReportSnapshot and OverwriteIfExists set to true.
        /// </summary>
        internal class RunAndTransfer : StiTask, IProcessAndTransferTask
        {
            public RunAndTransfer()
            {
                this.AllowActionComplete = true;
                this.AttachmentDelivery = StiMessageAttachmentDelivery.Message;
                this.FileType = Base.StiFileType.ReportSnapshot;
                this.ItemVisibility = true;
                // OverwriteIfExists carries no DefaultValue attribute, so this assignment alone
                // gives it a starting value of true.
                this.OverwriteIfExists = true;
            }

            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.RunAndTransfer;
                }
            }

            [DefaultValue(true)]
            public bool AllowActionComplete { get; set; }

            public StiMessageAttachmentDelivery AttachmentDelivery { get; set; }

            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            [DefaultValue(null)]
            public StiContactListEmailSet ContactListEmailSet { get; set; }
            
            public string DestinationItemKey { get; set; }
            
            public StiExportSet ExportSet { get; set; }

            public DateTime? Expires { get; set; }

            public string FileItemKey { get; set; }

            /// <summary>
            /// Attribute and constructor both give ReportSnapshot here, so a change to one needs
            /// the same change to the other.
            /// </summary>
            [DefaultValue(Base.StiFileType.ReportSnapshot)]
            public Base.StiFileType FileType { get; set; }

            public string FileItemName { get; set; }

            [DefaultValue(true)]
            public bool ItemVisibility { get; set; }

            public float? Maximum { get; set; }
            public float? Minimum { get; set; }

            public bool OverwriteIfExists { get; set; }

            public List<StiReportParameter> Parameters { get; set; }
            
            public string ReportTemplateItemKey { get; set; }
            public string ReportTemplateVersionKey { get; set; }

            #region IProcessTask
            /// <summary>
            /// Forwarding for the inherited IProcessTask members, the same as in ExportAndTransfer,
            /// the other class that implements IProcessAndTransferTask.
            /// </summary>
            StiTask IProcessTask.GetOwnerTask()
            {
                return base.GetOwnerTask();
            }
            string IProcessTask.Key
            {
                get
                {
                    return this.Key;
                }
                set
                {
                    this.Key = value;
                }
            }
            string IProcessTask.NotificationKey
            {
                get
                {
                    return this.NotificationKey;
                }
                set
                {
                    this.NotificationKey = value;
                }
            }
            string IProcessTask.UserKey
            {
                get
                {
                    return this.UserKey;
                }
                set
                {
                    this.UserKey = value;
                }
            }
            bool IProcessTask.ResultSuccess
            {
                get
                {
                    return this.ResultSuccess;
                }
                set
                {
                    this.ResultSuccess = value;
                }
            }
            Base.StiNotice IProcessTask.ResultNotice
            {
                get
                {
                    return this.ResultNotice;
                }
                set
                {
                    this.ResultNotice = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Task whose Ident is StiTaskIdent.RunMailing, referring to its mailing through
        /// MailingItemKey. It implements only IProcessTask, so its AllowActionComplete is reachable
        /// only through the concrete class even though the name matches the transfer interface
        /// member.
        /// </summary>
        internal class RunMailing : StiTask, IProcessTask
        {
            public RunMailing()
            {
                // Needed because the DefaultValue(true) attribute below doesn't assign anything;
                // without this line the property would start false.
                this.AllowActionComplete = true;
            }

            public override StiTaskIdent Ident
            {
                get
                {
                    return StiTaskIdent.RunMailing;
                }
            }

            [DefaultValue(true)]
            public bool AllowActionComplete { get; set; }

            public bool AllowNotifications { get; set; }
            public bool AllowSchedulerSignals { get; set; }
            public bool AllowSignals { get; set; }

            public float? Maximum { get; set; }
            public float? Minimum { get; set; }

            public string MailingItemKey { get; set; }

            #region IProcessTask
            /// <summary>
            /// Forwarding to inherited members, as in the other four task classes, so RunMailing
            /// can also be handled through IProcessTask.
            /// </summary>
            StiTask IProcessTask.GetOwnerTask()
            {
                return base.GetOwnerTask();
            }
            string IProcessTask.Key
            {
                get
                {
                    return this.Key;
                }
                set
                {
                    this.Key = value;
                }
            }
            string IProcessTask.NotificationKey
            {
                get
                {
                    return this.NotificationKey;
                }
                set
                {
                    this.NotificationKey = value;
                }
            }
            string IProcessTask.UserKey
            {
                get
                {
                    return this.UserKey;
                }
                set
                {
                    this.UserKey = value;
                }
            }
            bool IProcessTask.ResultSuccess
            {
                get
                {
                    return this.ResultSuccess;
                }
                set
                {
                    this.ResultSuccess = value;
                }
            }
            Base.StiNotice IProcessTask.ResultNotice
            {
                get
                {
                    return this.ResultNotice;
                }
                set
                {
                    this.ResultNotice = value;
                }
            }
            #endregion
        }
    }
}
