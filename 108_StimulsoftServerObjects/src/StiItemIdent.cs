/*
 * Identifies the kind of a stored item. Subclasses such as StiLinkItem return one of these values
 * from their Ident property.
 */
using System.Xml.Serialization;

namespace Stimulsoft.Server.Objects
{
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
        /// Has its own XML name, distinct from MailingListItem.
        /// </summary>
        [XmlEnum("MailingItem")]
        MailingItem,

        FileItem,

        EmailIntegrationItem,

        DashboardTemplateItem,

        DashboardSnapshotItem
    }
}
