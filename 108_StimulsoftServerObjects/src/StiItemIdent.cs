using System.Xml.Serialization;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Kind of repository item, returned by each subclass's Ident and stored as a table field.
    /// </summary>
    public enum StiItemIdent
    {
        Folder,

        SchedulerItem,

        LinkItem,

        DataSourceItem,

        BusinessObjectItem,

        DataConnectionItem,

        ReportTemplateItem,

        ReportSnapshotItem,

        MailingListItem,

        /// <summary>
        /// Shares the XML name of MailingListItem, so XML output does not tell the two apart.
        /// </summary>
        [XmlEnum("MailingListItem")]
        MailingItem,

        FileItem,

        EmailIntegrationItem,

        DashboardTemplateItem,

        DashboardSnapshotItem
    }
}
